using System.Windows;
using System.Windows.Input;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Asks for the team question's deliberation time, starting from the ring-in clock's time. OK
    /// loads the typed seconds onto the ring-in clock, which stays paused; Cancel changes nothing.
    /// </summary>
    public partial class EnterDelibTimeWindow : Window
    {
        public EnterDelibTimeWindow()
        {
            InitializeComponent();

            DelibTime.Text = MainWindow.gInstance.GameTimerRingIn.GetTime().ToString();
            DelibTime.Focus();
            DelibTime.SelectAll();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            int seconds;
            if (int.TryParse(DelibTime.Text, out seconds))
            {
                MainWindow.gInstance.GameTimerRingIn.ResetTimer(seconds);
            }
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void DelibTime_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AppLogic.IsTextAllowed(e.Text);
        }
    }
}
