using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Asks which team plays the bonus: one button per team in play, labelled from
    /// AppData.TeamsData. A click sets mTeamId to that team's index; closing the window leaves it
    /// -1.
    /// </summary>
    public partial class EnterTeamBonusSelection : Window
    {
        public int mTeamId = -1;

        public EnterTeamBonusSelection()
        {
            InitializeComponent();
            AppData data = AppLogic.gInstance.Data;
            Button[] buttons = { BtnTeam1, BtnTeam2, BtnTeam3, BtnTeam4, BtnTeam5, BtnTeam6, BtnTeam7, BtnTeam8, BtnTeam9, BtnTeam10 };
            // As in EnterStartingTeamScores, every button starts collapsed and the first
            // GetNumTeams() are shown, so button k stands for team index k-1.
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].Visibility = Visibility.Collapsed;
                if (AppLogic.gInstance.GetNumTeams() > i)
                {
                    buttons[i].Content = data.TeamsData[i].Name;
                    buttons[i].Tag = i;
                    buttons[i].Visibility = Visibility.Visible;
                }
            }
        }

        private void BtnTeam_Click(object sender, RoutedEventArgs e)
        {
            mTeamId = (int)((Button)sender).Tag;
            this.DialogResult = true;
        }
    }
}
