using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Collects each team's points for a team question, in the rows of EnterStartingTeamScores:
    /// row k is team index k-1 and only the first GetNumTeams() rows show. OK records every
    /// visible row whose text parses through ScoreManager.AddTeamBonus under mQuestionId, then
    /// refreshes every team's score; Cancel records nothing.
    /// </summary>
    public partial class EnterTeamQuestionScore : Window
    {
        private int mQuestionId;
        private TextBox[] mPoints;

        public EnterTeamQuestionScore(int questionId)
        {
            InitializeComponent();
            mQuestionId = questionId;
            AppData data = AppLogic.gInstance.Data;
            StackPanel[] stacks = { StackTeam1, StackTeam2, StackTeam3, StackTeam4, StackTeam5, StackTeam6, StackTeam7, StackTeam8, StackTeam9, StackTeam10 };
            Label[] names = { Team1Name, Team2Name, Team3Name, Team4Name, Team5Name, Team6Name, Team7Name, Team8Name, Team9Name, Team10Name };
            mPoints = new TextBox[] { Team1Points, Team2Points, Team3Points, Team4Points, Team5Points, Team6Points, Team7Points, Team8Points, Team9Points, Team10Points };
            for (int i = 0; i < stacks.Length; i++)
            {
                stacks[i].Visibility = Visibility.Collapsed;
                if (AppLogic.gInstance.GetNumTeams() > i)
                {
                    names[i].Content = data.TeamsData[i].Name;
                    stacks[i].Visibility = Visibility.Visible;
                }
            }
            if (AppLogic.gInstance.GetNumTeams() > 0)
            {
                Team1Points.Focus();
                Team1Points.SelectAll();
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            int points;
            AppData data = AppLogic.gInstance.Data;
            for (int i = 0; i < mPoints.Length; i++)
            {
                if ((AppLogic.gInstance.GetNumTeams() > i) && int.TryParse(mPoints[i].Text, out points))
                {
                    ScoreManager.Instance.AddTeamBonus(i, mQuestionId, points);
                }
            }
            foreach (TeamData team in data.TeamsData)
            {
                team.RefreshTeamScore();
            }
            this.DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        /// <summary>
        /// Tabbing into a field selects its text, as in EnterStartingTeamScores.
        /// </summary>
        private void OnGotKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            TextBox box = sender as TextBox;
            if (((box != null) && !box.IsReadOnly) && e.KeyboardDevice.IsKeyDown(Key.Tab))
            {
                box.SelectAll();
            }
        }

        private void TeamPoints_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = !AppLogic.IsTextAllowed(e.Text);
        }
    }
}
