/*
 * Collects a point adjustment for each team in play and passes it to the score manager. The
 * constructor hides all ten fixed rows, then labels and reveals the first GetNumTeams() of them
 * from AppData.TeamsData in order, so row k always maps to team index k-1. On OK, each visible row
 * whose text parses as an int is passed to ScoreManager.SetModScore under that same index. Every
 * team's score is refreshed only after all adjustments are stored. Typed characters are filtered
 * through AppLogic.IsTextAllowed2, and tabbing into a field selects its contents.
 */
namespace QuizBowlMatch.Views
{
    using QuizBowlMatch.Model;
    using QuizBowlMatch.ViewModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class EnterScoreAdjustments : Window
    {
        public EnterScoreAdjustments()
        {
            this.InitializeComponent();
            AppData data = AppLogic.gInstance.Data;
            // Every row starts collapsed so that only rows unlocked by the team count below are
            // shown; with 3 teams, rows 1 to 3 become visible and rows 4 to 10 stay collapsed and
            // take no space.
            StackTeam1.Visibility = Visibility.Collapsed;
            StackTeam2.Visibility = Visibility.Collapsed;
            StackTeam3.Visibility = Visibility.Collapsed;
            StackTeam4.Visibility = Visibility.Collapsed;
            StackTeam5.Visibility = Visibility.Collapsed;
            StackTeam6.Visibility = Visibility.Collapsed;
            StackTeam7.Visibility = Visibility.Collapsed;
            StackTeam8.Visibility = Visibility.Collapsed;
            StackTeam9.Visibility = Visibility.Collapsed;
            StackTeam10.Visibility = Visibility.Collapsed;
            // The checks are cumulative, not exclusive, so a count of 5 passes the first five
            // tests; a count above 10 still shows only ten rows.
            if (AppLogic.gInstance.GetNumTeams() > 0)
            {
                Team1Name.Content = data.TeamsData[0].Name;
                StackTeam1.Visibility = Visibility.Visible;
                // Only the first row gets focus and a full selection, so typing can begin at the
                // first team's field.
                Team1Points.Focus();
                Team1Points.SelectAll();
            }
            if (AppLogic.gInstance.GetNumTeams() > 1)
            {
                Team2Name.Content = data.TeamsData[1].Name;
                StackTeam2.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 2)
            {
                Team3Name.Content = data.TeamsData[2].Name;
                StackTeam3.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 3)
            {
                Team4Name.Content = data.TeamsData[3].Name;
                StackTeam4.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 4)
            {
                Team5Name.Content = data.TeamsData[4].Name;
                StackTeam5.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 5)
            {
                Team6Name.Content = data.TeamsData[5].Name;
                StackTeam6.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 6)
            {
                Team7Name.Content = data.TeamsData[6].Name;
                StackTeam7.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 7)
            {
                Team8Name.Content = data.TeamsData[7].Name;
                StackTeam8.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 8)
            {
                Team9Name.Content = data.TeamsData[8].Name;
                StackTeam9.Visibility = Visibility.Visible;
            }
            if (AppLogic.gInstance.GetNumTeams() > 9)
            {
                Team10Name.Content = data.TeamsData[9].Name;
                StackTeam10.Visibility = Visibility.Visible;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            int points;
            ScoreManager instance = ScoreManager.Instance;
            AppData data = AppLogic.gInstance.Data;
            // The team-count guard keeps hidden rows from being read, and TryParse fails on empty,
            // non-numeric or out-of-range text; in either case SetModScore is not called for that
            // team. With 2 teams and Team2Points empty, only index 0 is passed on.
            if ((AppLogic.gInstance.GetNumTeams() > 0) && int.TryParse(Team1Points.Text, out points))
            {
                instance.SetModScore(0, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 1) && int.TryParse(Team2Points.Text, out points))
            {
                instance.SetModScore(1, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 2) && int.TryParse(Team3Points.Text, out points))
            {
                instance.SetModScore(2, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 3) && int.TryParse(Team4Points.Text, out points))
            {
                instance.SetModScore(3, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 4) && int.TryParse(Team5Points.Text, out points))
            {
                instance.SetModScore(4, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 5) && int.TryParse(Team6Points.Text, out points))
            {
                instance.SetModScore(5, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 6) && int.TryParse(Team7Points.Text, out points))
            {
                instance.SetModScore(6, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 7) && int.TryParse(Team8Points.Text, out points))
            {
                instance.SetModScore(7, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 8) && int.TryParse(Team9Points.Text, out points))
            {
                instance.SetModScore(8, points);
            }
            if ((AppLogic.gInstance.GetNumTeams() > 9) && int.TryParse(Team10Points.Text, out points))
            {
                instance.SetModScore(9, points);
            }
            // Runs after every SetModScore call so each total is recomputed with the new
            // adjustments; it covers every entry in TeamsData, not only the visible rows.
            foreach (TeamData team in data.TeamsData)
            {
                team.RefreshTeamScore();
            }
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // No SetModScore or refresh calls are made on this path, so the typed values have no
            // effect.
            this.DialogResult = false;
        }

        /// <summary>
        /// Selects the whole field only when focus arrives while Tab is held, so tabbing replaces
        /// the old value while a mouse click leaves the caret where it lands; read-only boxes are
        /// skipped.
        /// </summary>
        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (((box != null) && !box.IsReadOnly) && e.KeyboardDevice.IsKeyDown(Key.Tab))
            {
                box.SelectAll();
            }
        }

        /// <summary>
        /// Runs before the TextBox receives the typed text; when IsTextAllowed2 rejects it, Handled
        /// is set and the character is dropped.
        /// </summary>
        private void TeamPoints_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AppLogic.IsTextAllowed2(e.Text);
        }
    }
}
