/*
 * Shows the current question number in the operator's text box and label, chosen by the selected
 * question type and the game state's played flags. The Bonus type also writes a "Bonus Part N"
 * caption to this window and to PublicWindow.gInstance, and every other type clears that caption
 * on both. Changing the question type calls CalcQuestionId and then this refresh.
 */
using System.Windows;
using System.Windows.Controls;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public void RefreshQuestionNumber()
        {
            // Returning early here covers the case with no type selected, because each branch
            // below calls ToString on SelectedValue.
            if (QuestionType.SelectedValue == null)
            {
                return;
            }

            int typedNumber = -1;
            int shownNumber = -1;

            if (TxtQuestionNum != null)
            {
                int.TryParse(TxtQuestionNum.Text, out typedNumber);
            }

            if (QuestionType.SelectedValue.ToString() == "Toss-Up")
            {
                // While none of the toss-up, bonus or team flags is set, the number is questionId
                // + 1, so questionId 4 shows "5". Once any flag is set, it is ScoreManager's
                // question count + 1.
                if (!this.mGameState.hasPlayedTossup && !this.mGameState.hasPlayedBonus && !this.mGameState.hasPlayedTeam)
                {
                    TxtQuestionNum.Text = (this.mGameState.questionId + 1).ToString();
                    LblQuestionNum.Content = (this.mGameState.questionId + 1).ToString();
                }
                else
                {
                    TxtQuestionNum.Text = (QuizBowlMatch.Model.ScoreManager.Instance.GetNumQuestions() + 1).ToString();
                    LblQuestionNum.Content = (QuizBowlMatch.Model.ScoreManager.Instance.GetNumQuestions() + 1).ToString();
                }
            }
            if (QuestionType.SelectedValue.ToString() == "Bonus")
            {

                if (!this.mGameState.hasPlayedTossup && !this.mGameState.hasPlayedBonus && !this.mGameState.hasPlayedTeam)
                {
                    TxtQuestionNum.Text = (this.mGameState.questionId + 1).ToString();
                    LblQuestionNum.Content = (this.mGameState.questionId + 1).ToString();
                }
                else
                {
                    TxtQuestionNum.Text = (QuizBowlMatch.Model.ScoreManager.Instance.GetNumQuestions() + 1).ToString();
                    LblQuestionNum.Content = (QuizBowlMatch.Model.ScoreManager.Instance.GetNumQuestions() + 1).ToString();
                }
                // bonusPartId counts from zero, so part 0 shows "Bonus Part 1". The same text goes
                // to the public window so both displays agree.
                LblBonusPart.Content = "Bonus Part " + (this.mGameState.bonusPartId + 1).ToString();
                QuizBowlMatch.Views.PublicWindow.gInstance.LblBonusPart.Content = "Bonus Part " + (this.mGameState.bonusPartId + 1).ToString();
            }
            else
            {
                // Toss-Up and Team both reach this else branch, so the bonus caption is blank for
                // every non-Bonus type.
                LblBonusPart.Content = "";
                QuizBowlMatch.Views.PublicWindow.gInstance.LblBonusPart.Content = "";
            }
            if (QuestionType.SelectedValue.ToString() == "Team")
            {
                if (!this.mGameState.hasPlayedTossup && !this.mGameState.hasPlayedBonus && !this.mGameState.hasPlayedTeam)
                {
                    TxtQuestionNum.Text = (this.mGameState.questionId + 1).ToString();
                    LblQuestionNum.Content = (this.mGameState.questionId + 1).ToString();
                }
                else
                {
                    TxtQuestionNum.Text = (QuizBowlMatch.Model.ScoreManager.Instance.GetNumQuestions() + 1).ToString();
                    LblQuestionNum.Content = (QuizBowlMatch.Model.ScoreManager.Instance.GetNumQuestions() + 1).ToString();
                }
            }

            // This runs after the type branches, so the text box and label end up showing
            // questionId + 1 whichever branch ran above.
            if (TxtQuestionNum != null)
            {
                TxtQuestionNum.Text = (this.mGameState.questionId + 1).ToString();
            }

            if (LblQuestionNum != null)
            {
                LblQuestionNum.Content = (this.mGameState.questionId + 1).ToString();
            }

            if (TxtQuestionNum != null)
            {
                int.TryParse(TxtQuestionNum.Text, out shownNumber);
            }

        }


        private void OnQuestionTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // CalcQuestionId runs before the refresh, so anything it changes in the game state is
            // in place when the numbers are written.
            CalcQuestionId();
            RefreshQuestionNumber();
        }
    }
}
