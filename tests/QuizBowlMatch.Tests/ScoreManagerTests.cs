/*
 * Exercises ScoreManager through its public calls, each test on a new instance. The first argument
 * is a team index, then a question index, and for bonuses a part index. The tests pin down how a
 * team total is summed, that a repeated entry for the same slot replaces rather than adds, what
 * removing or clearing a question undoes, when teams count as tied, and how often OnScoreChanged
 * fires.
 */
using QuizBowlMatch.Model;
using Xunit;

namespace QuizBowlMatch.Tests
{
    public class ScoreManagerTests
    {
        [Fact]
        public void TeamTotalAddsStartAdjustmentsTossUpsBonusesAndAwards()
        {
            ScoreManager sm = new ScoreManager();
            sm.SetInitScore(0, 50);
            sm.SetModScore(0, -5);
            // SetModScore adds to the team's adjustment rather than replacing it: -5 then 2 gives
            // -3, so the expected total is 50 - 3 + 10 + 15 + 20 = 92.
            sm.SetModScore(0, 2);
            sm.AddPlayerQuestion(0, 0, "Ann", 10);
            sm.AddBonus(0, 0, 0, 10);
            sm.AddBonus(0, 0, 1, 5);
            sm.AddTeamBonus(0, 1, 20);

            Assert.Equal(50 - 5 + 2 + 10 + 10 + 5 + 20, sm.GetTeamScore(0));
            Assert.Equal(0, sm.GetTeamScore(1));
        }

        [Fact]
        public void TossUpAnswersCountForPlayerAndTeam()
        {
            ScoreManager sm = new ScoreManager();
            sm.AddPlayerQuestion(1, 0, "Ann", 10);
            sm.AddPlayerQuestion(1, 1, "Ann", -5);
            sm.AddPlayerQuestion(1, 2, "Bob", -10);
            // A second entry for the same question replaces the first.
            sm.AddPlayerQuestion(1, 2, "Bob", 20);

            // Ann's two answers sum, 10 - 5 = 5. Bob keeps only his replacement 20, so the team
            // has 5 + 20 = 25.
            Assert.Equal(5, sm.GetPlayerScore(1, "Ann"));
            Assert.Equal(20, sm.GetPlayerScore(1, "Bob"));
            Assert.Equal(25, sm.GetTeamScore(1));
            Assert.Equal(0, sm.GetPlayerScore(0, "Ann"));
        }

        [Fact]
        public void RemoveQuestionUndoesThatQuestionOnly()
        {
            ScoreManager sm = new ScoreManager();
            sm.AddPlayerQuestion(0, 0, "Ann", 10);
            sm.AddPlayerQuestion(0, 1, "Ann", 10);
            sm.AddBonus(0, 1, 0, 10);
            sm.AddTeamBonus(0, 1, 20);
            sm.AddTeamNegative(0, 1, -5);
            sm.AddTeamNegative(0, 0, -5);
            sm.AddQuestionPlayed(1);

            // Removing question 1 drops Ann's second 10, the bonus, the team award and that
            // question's negative. The team is left with 10 - 5 = 5 from question 0.
            sm.RemoveQuestion(1);

            Assert.Equal(10, sm.GetPlayerScore(0, "Ann"));
            Assert.Equal(5, sm.GetTeamScore(0));
            Assert.False(sm.IsTeamBonusQuestion(0, 1));
            Assert.Equal(0, sm.GetNumQuestions());
        }

        [Fact]
        public void BonusPartsAndTeamAwardsReplaceAndClear()
        {
            ScoreManager sm = new ScoreManager();
            sm.AddBonus(0, 3, 0, 10);
            sm.AddBonus(0, 3, 1, 10);
            // Setting part 1 to 0 replaces its 10, so the team has 10 + 10 = 20. Bonuses on
            // question index 4 make the question count 5.
            sm.AddBonus(0, 3, 1, 0);
            sm.AddBonus(0, 4, 0, 10);
            Assert.Equal(20, sm.GetTeamScore(0));
            Assert.Equal(2, sm.GetMaxBonusParts());
            Assert.Equal(5, sm.GetNumQuestions());

            // Both parts of question 3 go, leaving question 4's 10.
            sm.ClearBonus(3);
            Assert.Equal(10, sm.GetTeamScore(0));

            sm.AddTeamBonus(2, 7, 15);
            // The second award replaces the first, so the team has 25, not 40.
            sm.AddTeamBonus(2, 7, 25);
            Assert.Equal(25, sm.GetTeamScore(2));
            Assert.True(sm.IsTeamBonusQuestion(2, 7));
            Assert.Equal(25, sm.GetTeamBonusQuestionScore(2, 7));
        }

        [Fact]
        public void IsTiedOnlyWhenAllTeamsShareTheScore()
        {
            ScoreManager sm = new ScoreManager();
            sm.AddPlayerQuestion(0, 0, "Ann", 10);
            sm.AddPlayerQuestion(1, 1, "Bob", 10);
            // Teams 0 and 1 both have 10 and count as tied. A bonus for team 1 makes it 20 against
            // 10 and breaks the tie.
            Assert.True(sm.IsTied());

            sm.AddBonus(1, 1, 0, 10);
            Assert.False(sm.IsTied());
        }

        [Fact]
        public void OnScoreChangedFiresWhenAScoreIsRecorded()
        {
            ScoreManager sm = new ScoreManager();
            int calls = 0;
            sm.OnScoreChanged += () => calls++;

            sm.AddPlayerQuestion(0, 0, "Ann", 10);
            sm.AddBonus(0, 0, 0, 10);
            sm.AddTeamBonus(1, 1, 5);
            sm.SetInitScore(1, 5);
            sm.SetModScore(1, -5);
            Assert.Equal(5, calls);

            // Correcting an entry already recorded is a change too.
            sm.AddBonus(0, 0, 0, 5);
            sm.AddTeamBonus(1, 1, 10);
            sm.AddTeamNegative(1, 2, -5);
            sm.AddTeamNegative(1, 2, -10);
            // Each of the four calls fires once, whether it adds an entry or replaces one: 5 + 4 =
            // 9.
            Assert.Equal(9, calls);
        }
    }
}
