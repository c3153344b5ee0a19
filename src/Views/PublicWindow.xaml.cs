/*
 * The audience window. It mirrors the operator's game panel: the match labels, the round, answer and
 * ring-in clocks, the contestant cards and the team cards, which MainWindow, AppLogic and MainMenu
 * write to through gInstance. Closing it only hides it until MainMenu clears mCanCancel.
 */
using System.ComponentModel;
using System.Windows;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for PublicWindow.xaml
    /// </summary>
    public partial class PublicWindow : Window
    {
        public static PublicWindow gInstance;
        public static bool mCanCancel = true;

        public PublicWindow()
        {
            InitializeComponent();
            gInstance = this;
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // MainMenu shows the window again later, which a closed window cannot do.
            if (mCanCancel)
            {
                e.Cancel = true;
                Hide();
            }
        }

        public void UpdateTitle()
        {
            Title = MainWindow.gInstance.Title;
        }

        public void Winner()
        {
            RingInIndicator.Visibility = Visibility.Visible;
        }

        public void ResetWinner()
        {
            RingInIndicator.Visibility = Visibility.Hidden;
        }

        internal void SetTeam1DataContext(TeamData data)
        {
            Team1p.DataContext = data;
        }

        internal void SetTeam2DataContext(TeamData data)
        {
            Team2p.DataContext = data;
        }
    }
}
