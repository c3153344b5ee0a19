/*
 * Shows one starting-score field for each team in play, labelled from AppData.TeamsData. The
 * constructor collapses all ten fixed rows, then reveals the first GetNumTeams() of them, so row k
 * corresponds to team index k-1. Typed characters pass through AppLogic.IsTextAllowed, and tabbing
 * into a field selects its text. OK and Cancel only set DialogResult, and the entered text stays
 * in the controls.
 */
namespace QuizBowlMatch.Views
{
    using QuizBowlMatch.Model;
    using QuizBowlMatch.ViewModel;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class EnterStartingTeamScores : Window
    {
        private int mQuestionId;

        /// <summary>
        /// The whole field is selected only when Tab is held as focus arrives, so keyboard
        /// navigation overwrites the field while a click only places the caret; read-only boxes are
        /// left alone.
        /// </summary>
        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (((box != null) && !box.IsReadOnly) && e.KeyboardDevice.IsKeyDown(Key.Tab))
            {
                box.SelectAll();
            }
        }

        public EnterStartingTeamScores()
        {
            this.InitializeComponent();
            // DataContext is the shared AppData instance, so any XAML bindings on this window
            // resolve against the same data the rows are labelled from.
            base.DataContext = AppLogic.gInstance.Data;
            AppData data = AppLogic.gInstance.Data;
            // Every row starts collapsed, and the cumulative checks below reveal rows in order;
            // with 4 teams, rows 1 to 4 show and rows 5 to 10 stay hidden.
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
            if (AppLogic.gInstance.GetNumTeams() > 0)
            {
                Team1Name.Content = data.TeamsData[0].Name;
                StackTeam1.Visibility = Visibility.Visible;
                // Only the first row receives focus and a full selection, so typing starts at the
                // first team.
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
            // Closes the dialog with a true result; this method reads none of the text boxes.
            this.DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void TeamPoints_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Uses IsTextAllowed, a different check from the adjustments dialog's IsTextAllowed2;
            // a rejected character is marked handled and never reaches the box.
            e.Handled = !AppLogic.IsTextAllowed(e.Text);
        }
    }
}
