/*
 * Runs the moderator's side of a match: it commits typed settings when focus moves, reacts to
 * timer ticks and expiries, and turns the right, wrong, neg, power and undo buttons into score
 * entries and state changes. Scores go through ScoreManager.Instance, after which every TeamData
 * in mData.TeamsData re-reads its score. Shared per-question state lives in mGameState
 * (winningTeam, questionId, bonusPartId, questionsLost, controllingBonusTeam, potentialPoints),
 * and settings come from mData. A question is finished by setting keepRoundTimerRunning and
 * calling BtnEndQ_Click; when FastModeIndex is 0, BtnPlayQ_Click follows at once. Bonus parts
 * advance bonusPartId up to CalcNumBonusParts(), and missed parts queued in questionsLost are
 * replayed later by AdvanceLostBonusQuestion.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Text.RegularExpressions;
using QuizBowlMatch.Views;
using QuizBowlMatch.Utilities;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Model;
using QuizBowlMatch.Controls;
using QuizBowlMatch.Serialization;

namespace QuizBowlMatch
{
    /// <summary>
    /// Slam-In Match Manager
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region utilities
        public void ConvertDataToInterface()
        {
        }
        public void ConvertDataFromInterface()
        {

        }

        void PrevTextInput(object sender, TextCompositionEventArgs e)
        {
        }
        /// <summary>
        /// Returns true only when the text holds no character other than digits, '.' and '-'. For
        /// example "-1.5" passes and "12a" fails, and an empty string passes because nothing in it
        /// can match.
        /// </summary>
        private static bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9.-]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }
        #endregion

        #region events
        /// <summary>
        /// Prefixes "00:" so that minutes:seconds text is read as hours:minutes:seconds. For
        /// example "2:30" becomes "00:2:30" and gives 150; text that does not parse gives 0.
        /// </summary>
        int ClockToSec(String time)
        {
            if (TimeSpan.TryParse("00:" + time,
                System.Globalization.CultureInfo.InvariantCulture,
                out TimeSpan parsedTime))
            {
                // The cast drops any fractional part of a second.
                return (int)parsedTime.TotalSeconds;
            }
            else
            {
                return 0;
            }

        }
        /// <summary>
        /// Pushes the edited round length to the clock ticker, the moderator's timer and the
        /// audience display's timer so all three show the same value; text that does not parse sets
        /// all of them to 0.
        /// </summary>
        private void TxtClock_LostFocus(object sender, RoutedEventArgs e)
        {
            int seconds = ClockToSec(TxtClock.Text);
            mClockTicker.SetTotalTime(seconds);
            GameTimer.RefreshTime(seconds);
            Views.PublicWindow.gInstance.PubGameTimer.RefreshTime(seconds);
        }

        /// <summary>
        /// Clicking anywhere except a given control tells that control it lost focus so its pending
        /// edit is committed. A click on the individual-count box itself leaves its validation for
        /// later.
        /// </summary>
        private void Window_MouseDown_1(object sender, MouseButtonEventArgs e)
        {
            if (e.Source != GameTimer)
            {
                GameTimer.WeLostFocus();
            }
            if (e.Source != Team1 && e.Source != Team2)
            {
                Team1.WeLostFocus();
                Team2.WeLostFocus();
            }
            if (e.Source != TxtIndividualCount)
            {
                WeLostFocus();
            }
        }

        /// <summary>
        /// Ticks only count while the timer runs. A TeamquestionSoundIntervalIndex of 0 turns the
        /// alert off, and the check also keeps the modulo away from zero. With an interval of 5,
        /// the alert sounds whenever sec is a multiple of 5. The sound is muted only when a winner
        /// is already selected and TossuptimerPausedRingInTimerIndex is 1.
        /// </summary>
        private void RingInTick(int sec, bool running)
        {
            if (!running) return;
            if (mData.TeamquestionSoundIntervalIndex > 0)
                if (sec % mData.TeamquestionSoundIntervalIndex == 0)
                    if (!AppLogic.mWinnerSelected || mData.TossuptimerPausedRingInTimerIndex != 1)
                        PlaySoundNew("Sounds/AlertSound.wav");
        }
        /// <summary>
        /// The same expiry callback serves team deliberation, bonus deliberation, timeouts and
        /// toss-up ring-in, told apart by mAppLogic.mState. Each special state returns early, so
        /// the toss-up handling at the bottom runs only for the other states.
        /// </summary>
        private void RingInExpired()
        {

            if (mAppLogic.mState == AppLogic.GameState.ST_TEAM)
            {
                if (mData.TeamquestionPlayDelibSoundIndex == 0)
                    PlaySoundNew("Sounds/DeliberationTimeUp.wav");
                // When team deliberation ends, the moderator's only remaining action is entering
                // scores, so the deliberation and timer buttons are hidden.
                BtnEnterScores.Visibility = Visibility.Visible;
                BtnEndDelib.Visibility = Visibility.Hidden;
                BtnStartTimer.Visibility = Visibility.Hidden;
                GameTimerRingIn.Visibility = Visibility.Hidden;
                return;
            }
            if (mAppLogic.mState == AppLogic.GameState.ST_BONUS)
            {
                if (mData.BonusquestiondelibPlayDelibExpSoundIndex == 0)
                    PlaySoundNew("Sounds/DeliberationTimeUp.wav");
                // Bonus deliberation ending shows the right/wrong buttons, and the deliberation is
                // closed through BtnEndDelib_Click, which is called with null arguments.
                BtnRight.Visibility = Visibility.Visible;
                BtnWrong.Visibility = Visibility.Visible;
                BtnStartTimer.Visibility = Visibility.Hidden;
                BtnEndDelib_Click(null, null);
                return;
            }
            if (mAppLogic.mState == AppLogic.GameState.ST_TIMEOUT)
            {
                // Ends the timeout through the same handler the moderator's button uses.
                PlaySoundNew("Sounds/TimeOutTimeUp.wav");
                BtnEndTimeout_Click_1(null, null);
                return;
            }

            // The ring-in time-up sound follows the same winner-selected mute rule as the tick
            // alert.
            if (mData.TossuptimerPlayRingInTimeSoundIndex == 0)
                if (!AppLogic.mWinnerSelected || mData.TossuptimerPausedRingInTimerIndex != 1)
                    PlaySoundNew("Sounds/RingInTimeUp.wav");
            // If someone has already rung in (winningTeam 0 or more), expiry leaves the question
            // open for their answer.
            if (mGameState.winningTeam >= 0)
                return;

            // Play the actual toss-up question round is over
            mGameState.keepRoundTimerRunning = true;
            mGameState.isPlayingTossUp = false;
            BtnEndQ_Click(null, null);
        }
        private void TimeExpired()
        {
            // The sound is played before any dialog is shown.
            PlaySoundSync("Sounds/RoundTimeUp.wav");

            // Only when TimerExpiredDropDownIndex is 0 is the moderator asked; any other value
            // only plays the sound. AppLogic.mTimeExpired stays true unless the moderator chooses
            // to keep playing.
            if (mData.TimerExpiredDropDownIndex == 0)
            {
                AppLogic.mTimeExpired = true;
                ConfirmWindow passWin = new ConfirmWindow("Time has expired, do you wish to keep playing?");
                var rv = passWin.ShowDialog();
                if (rv == true)
                {
                    AppLogic.mTimeExpired = false;
                }
                else
                {
                    // Declining leaves mTimeExpired set and highlights the reset button in red as
                    // the next step.
                    BtnReset.Background = Brushes.Red;
                    BtnReset.Style = Resources["MyButtonStyleRed"] as Style;
                    LblStatus.Content = "Click the RESET button or press the Spacebar to clear the system for ring-in.";
                }
            }
        }

        private void IndividualPlayers_LostFocus(object sender, RoutedEventArgs e)
        {
            WeLostFocus();
        }
        /// <summary>
        /// Accepts a player count from 2 to 40. Anything else, including empty or non-numeric text,
        /// becomes 40 and the box is rewritten: "12" stays 12, while "1" or "abc" becomes 40.
        /// </summary>
        public void WeLostFocus() //This is called from IndividualSetup & here when window is deactivated
        {

            if (int.TryParse(TxtIndividualCount.Text, out int players) //try to parse string to int
                && players >= 2 && players <= 40)
            {
                mData.NumPlayersIndividual = players;
            }
            else
            {
                mData.NumPlayersIndividual = 40;
                TxtIndividualCount.Text = "40";
            }

        }

        /// <summary>
        /// Switching away from the window commits every pending edit, just as clicking elsewhere
        /// does.
        /// </summary>
        private void Window_Deactivated(object sender, EventArgs e) //triggered when int selected and active window switched
        {
            GameTimer.WeLostFocus();
            Team1.WeLostFocus();
            Team2.WeLostFocus();
            WeLostFocus();
        }

        /// <summary>
        /// The dialog's result is not acted on here.
        /// </summary>
        private void BtnTimeout_Click(object sender, RoutedEventArgs e)
        {
            TimeOutSetup passWin = new TimeOutSetup();
            var rv = passWin.ShowDialog();
            if (rv == true)
            {

            }
        }
        /// <summary>
        /// Like the other settings buttons that follow, this opens a modal dialog; ShowDialog
        /// blocks until the dialog closes and rv is not used.
        /// </summary>
        private void BtnRightAnswerPoints_Click(object sender, RoutedEventArgs e)
        {
            TossUpRightAnswerPoints passWin = new TossUpRightAnswerPoints();
            var rv = passWin.ShowDialog();
        }
        private void BtnWrongAnswerPoints_Click(object sender, RoutedEventArgs e)
        {
            TossUpWrongAnswerPoints passWin = new TossUpWrongAnswerPoints();
            var rv = passWin.ShowDialog();
        }
        private void BtnTimerSettings_Click(object sender, RoutedEventArgs e)
        {
            TossUpQuestionTimerSettings passWin = new TossUpQuestionTimerSettings();
            var rv = passWin.ShowDialog();
        }
        private void BtnRingInIdentOpt_Click(object sender, RoutedEventArgs e)
        {
            RingInIdentificationOptions passWin = new RingInIdentificationOptions();
            var rv = passWin.ShowDialog();
        }

        private void BtnPointValues_Click(object sender, RoutedEventArgs e)
        {
            BonusPointValues passWin = new BonusPointValues();
            var rv = passWin.ShowDialog();
        }
        private void BtnReboundBounceBack_Click(object sender, RoutedEventArgs e)
        {
            ReboundingBounceback passWin = new ReboundingBounceback();
            var rv = passWin.ShowDialog();
        }

        private void BtnTimeSettings_Click(object sender, RoutedEventArgs e)
        {
            BonusQuestionTimerSettings passWin = new BonusQuestionTimerSettings();
            var rv = passWin.ShowDialog();
        }
        /// <summary>
        /// A power (early correct answer) adds EarlyBonusPoints on top of the pending value before
        /// it is recorded. For example, a pending 10 with an early bonus of 5 records 15 for
        /// winningPlayer.
        /// </summary>
        private void BtnPower_Click(object sender, RoutedEventArgs e)
        {
            //Buzzed In
            if (mData.TossuptimerPausedRingInTimerIndex == 0)
            {
                GameTimerRingIn.PauseTimer();
                UpdateStartStopTimerLabel();
            }
            mGameState.potentialPoints += mData.EarlyBonusPoints;

            ScoreManager.Instance.AddPlayerQuestion(mGameState.winningTeam,
                                                    mGameState.questionId,
                                                    mGameState.winningPlayer,
                                                    mGameState.potentialPoints);

            mGameState.curAnswerRight = true;

            // Every team refreshes, not just the winner, so all score displays match ScoreManager.
            foreach (TeamData teamData in mData.TeamsData)
            {
                teamData.RefreshTeamScore();
            }

            // The flag is set before each BtnEndQ_Click call in this file, so it is already in
            // place when the question ends.
            mGameState.keepRoundTimerRunning = true;
            BtnEndQ_Click(null, null);


            //auto play next question
            if (mAppLogic.Data.FastModeIndex == 0)
            {
                BtnPlayQ_Click(null, null);
            }

        }
        /// <summary>
        /// Replays missed bonus parts first in, first out for mGameState.winningTeam. Each call
        /// plays the next part; once the list is empty it clears playingLostQuestions, marks the
        /// bonus played and ends the question. For example, questionsLost [1, 2] plays part 1, then
        /// part 2, then ends.
        /// </summary>
        private void AdvanceLostBonusQuestion()
        {
            if (mGameState.questionsLost.Count > 0)
            {
                // Taking index 0 keeps the replay order the same as the order in which parts were
                // missed.
                mGameState.bonusPartId = mGameState.questionsLost[0];
                mGameState.questionsLost.RemoveAt(0);
                UpdateAnswerTimerForBonus(false);
                OnReset(null, null);
                TeamData curTeamData = mAppLogic.GetTeamData(mGameState.winningTeam);
                curTeamData.InBonusQuestion = true;
                RefreshQuestionNumber();
                return;
            }
            // Part id 0 is restored so the next bonus starts from its first part.
            mGameState.bonusPartId = 0;
            mGameState.playingLostQuestions = false;
            mGameState.keepRoundTimerRunning = true;
            mGameState.hasPlayedBonus = true;

            OnReset(null, null);

            BtnEndQ_Click(null, null);


            //auto play next question
            if (mAppLogic.Data.FastModeIndex == 0)
            {
                BtnPlayQ_Click(null, null);
            }
        }

        /// <summary>
        /// One button serves two modes: in the toss-up states it records the ring-in winner's
        /// answer, and in ST_BONUS it scores the current bonus part.
        /// </summary>
        private void BtnRight_Click(object sender, RoutedEventArgs e)
        {
            if (mAppLogic.mState == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED ||
                mAppLogic.mState == AppLogic.GameState.ST_TOSSUP_IDLE)
            {
                //buzzed in
                if (mData.TossuptimerPausedRingInTimerIndex == 0)
                {
                    GameTimerRingIn.PauseTimer();
                    UpdateStartStopTimerLabel();
                }

                // The early penalty applies only when EarlyPenaltyIndex is 0 and the early box is
                // ticked. For example, 10 - 5 records 5.
                if (mData.EarlyPenaltyIndex == 0)
                {
                    if (ChkEarly.IsChecked == true)
                    {
                        mGameState.potentialPoints -= mData.EarlyPenaltyPoints;
                    }
                }

                ScoreManager.Instance.AddPlayerQuestion(mGameState.winningTeam,
                                                        mGameState.questionId,
                                                        mGameState.winningPlayer,
                                                        mGameState.potentialPoints);

                mGameState.curAnswerRight = true;

                foreach (TeamData teamData in mData.TeamsData)
                {
                    teamData.RefreshTeamScore();
                }

                // The answer was correct, so nobody else waiting in the ring-in queue gets a turn.
                if (AppData.gInstance.UseAllRingIn)
                {
                    ResetRinginQueue();
                }

                mGameState.keepRoundTimerRunning = true;
                BtnEndQ_Click(null, null);


                //auto play next question
                if (mAppLogic.Data.FastModeIndex == 0)
                {
                    BtnPlayQ_Click(null, null);
                }
                return;
            }

                //bonus question
                if (mAppLogic.mState == AppLogic.GameState.ST_BONUS)
            {
                // The points come from the current part, and no penalty carries over into it.
                mGameState.potentialPoints = CalcBonusPartPoints();
                mGameState.potentialPenalty = 0;
                // AddBonus used in FinalAnswer too
                ScoreManager.Instance.AddBonus(mGameState.winningTeam,
                                               mGameState.questionId,
                                               mGameState.bonusPartId,
                                               mGameState.potentialPoints);

                foreach (TeamData teamData in mData.TeamsData)
                {
                    teamData.RefreshTeamScore();
                }

                // During replay of missed parts, a right answer moves straight to the next missed
                // part without touching bonusPartId.
                if (mGameState.playingLostQuestions)
                {
                    //goto next lost question
                    AdvanceLostBonusQuestion();
                    return;
                }

                if (mGameState.controllingBonusTeam != -1)
                    mGameState.winningTeam = mGameState.controllingBonusTeam;// Switch back to the team with control of the bonus
                // Control is cleared after use, so the next miss can hand it out again.
                mGameState.controllingBonusTeam = -1;

                // The next part starts with a fresh count of attempts.
                mGameState.bonusPartId++;
                mGameState.bonusChance = 0;

                //bonus end
                if (mGameState.bonusPartId >= CalcNumBonusParts())
                {
                    // A sweep bonus is given only when BonuspartQuestSweepIndex is 0 and no part
                    // was missed. The last part (bonusPartId - 1) is recorded again with the sweep
                    // value added; for example, 10 + 5 records 15.
                    if (mData.BonuspartQuestSweepIndex == 0 && mGameState.questionsLost.Count == 0)
                    {
                        ScoreManager.Instance.AddBonus(mGameState.winningTeam, mGameState.questionId,
                            mGameState.bonusPartId - 1,
                            mGameState.potentialPoints + mData.BonuspartQuestSweepValue);

                        foreach (TeamData teamData in mData.TeamsData)
                            teamData.RefreshTeamScore();
                    }
                    //rebounding bounce back (activated after all teams go)
                    if (mData.ReboundingbouncebackEnableIndex == 0 && mData.ReboundingbouncebackImmediateIndex == 1 && mGameState.questionsLost.Count > 0)
                    {
                        mAppLogic.GetTeamData(mGameState.winningTeam).AllowedToRingIn = false;
                        //if anyone else can buzz in, play immediate bonus round
                        int winningTeam = 0;
                        for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                        {
                            if (mAppLogic.GetTeamData(i).AllowedToRingIn)
                            {
                                winningTeam = i;
                                break;
                            }
                        }

                        mGameState.playingLostQuestions = true;
                        mGameState.winningTeam = winningTeam;
                        // Deliberation is closed before the first missed part is loaded.
                        BtnEndDelib_Click(null, null);
                        AdvanceLostBonusQuestion();
                        return;
                    }

                    // All parts are played and nothing is left to rebound, so the bonus is
                    // finished.
                    mGameState.bonusPartId = 0;
                    mGameState.keepRoundTimerRunning = true;
                    mGameState.hasPlayedBonus = true;

                    OnReset(null, null);

                    BtnEndQ_Click(null, null);

                    //auto play next question
                    if (mAppLogic.Data.FastModeIndex == 0)
                    {
                        BtnPlayQ_Click(null, null);
                    }
                    return;
                }
                else
                {
                    //next bonus question
                    mGameState.hasPlayedBonus = false;

                    //load question
                    mAppLogic.State = AppLogic.GameState.ST_BONUS;
                    // Re-entering ST_BONUS and resetting loads the next part for the same team.
                    OnReset(null, null);

                    if (mData.UseTeams)
                    {
                        TeamData curTeamData = mAppLogic.GetTeamData(mGameState.winningTeam);
                        curTeamData.InBonusQuestion = true;
                    }
                    UpdateAnswerTimerForBonus(false);
                    RefreshQuestionNumber();
                }
            }
        }
        /// <summary>
        /// Clears the winner and every score entry for this question, hides all answer timers, then
        /// ends the question and starts play again with the played flags cleared.
        /// </summary>
        private void BtnUndo_Click(object sender, RoutedEventArgs e)
        {
            //winner gets no points
            mGameState.winningTeam = -1;
            mGameState.winningPlayer = "";

            //let the winner answer again
            mGameState.hasPlayedBonus = false;
            mGameState.hasPlayedTossup = false;

            // Removing the question's entries before the refresh loop makes every team's total
            // drop back to what it was before this question.
            ScoreManager.Instance.RemoveQuestion(mGameState.questionId);
            foreach (TeamData teamData in mData.TeamsData)
            {
                teamData.ShowAnswerTimer = Visibility.Hidden;
                mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;
                teamData.RefreshTeamScore();
            }
            BtnEndQ_Click(null, null);
            BtnPlayQ_Click(null, null);
        }
        /// <summary>
        /// Handles a wrong toss-up answer and a wrong bonus part in separate branches. Both can
        /// fall through to the shared ring-in timer handling at the end unless a branch returns
        /// first.
        /// </summary>
        private void BtnWrong_Click(object sender, RoutedEventArgs e)
        {
            bool useTeamAnswerTimer = false;

            //incorrect buzzin.
            if (mAppLogic.mState == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED ||
                mAppLogic.mState == AppLogic.GameState.ST_TOSSUP_IDLE)
            {
                // Stay in Click In mode
                // Reset data variables
                ResetExceptForTeams();

                // Extra ring-in time is added only for an early buzz, and only when
                // TossuptimerAddTimeAfterIndex is 0.
                if (mData.TossuptimerAddTimeAfterIndex == 0)
                {
                    if (ChkEarly.IsChecked == true)
                    {
                        GameTimerRingIn.AddTime(mData.TossuptimerAddTimeAfterValue);
                    }
                }

                // Wrong Answer Penalty
                if (!isNeg)
                {

                    // InvokePenaltyOnIndex 0 penalizes every wrong ring-in, and 1 penalizes only
                    // the first ring-in of the question. With 1, a second wrong ring-in costs
                    // nothing.
                    if (mData.WronganswerInvokePenaltyOnIndex == 0 || (mData.WronganswerInvokePenaltyOnIndex == 1 && mGameState.ringinsPerQuestion == 0))
                    {
                        // With WronganswerPenaltyIndex 0 the penalty becomes 0, so the entry that
                        // follows takes or gives nothing.
                        if (mData.WronganswerPenaltyIndex == 0)
                        {
                            mGameState.potentialPenalty = 0;
                        }
                        if (mData.WronganswerEarlyPenaltyActionIndex == 0) // Lose Points
                        {
                            ScoreManager.Instance.AddPlayerQuestion(mGameState.winningTeam, mGameState.questionId, mGameState.winningPlayer, -mGameState.potentialPenalty);
                        }
                        else // Give Points
                        {
                            // In give mode every team except the one that answered receives
                            // potentialPenalty. With three teams and team 1 wrong, teams 0 and 2
                            // each get it.
                            for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                            {
                                if (mGameState.winningTeam != i)
                                {
                                    // Give starting points to other teams
                                    ScoreManager.Instance.AddTeamBonus(i, mGameState.questionId, mGameState.potentialPenalty);
                                }
                            }

                        }
                    }
                }

                isNeg = false;

                foreach (TeamData teamData in mData.TeamsData)
                {
                    teamData.ShowAnswerTimer = Visibility.Hidden;
                    mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;
                    teamData.RefreshTeamScore();
                }


                // The only way to get neg points on rebound is by answering initial
                // Always reset everything
                if (mData.RinginidentRingInLimitIndex == 1)
                {
                    mGameState.keepRoundTimerRunning = true;
                    BtnEndQ_Click(null, null);

                    //auto play next question
                    if (mAppLogic.Data.FastModeIndex == 0)
                    {
                        BtnPlayQ_Click(null, null);
                    }
                    return;
                }
                else
                {
                    // Determine if we should continue
                    bool canContinue = false;
                    // The team or person who answered is locked out, and the question carries on
                    // only if someone else may still ring in.
                    if (mData.UseTeams)
                    {
                        mAppLogic.GetTeamData(mGameState.winningTeam).AllowedToRingIn = false;
                        for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                        {
                            if (mAppLogic.GetTeamData(i).AllowedToRingIn)
                            {
                                canContinue = true;
                            }
                        }
                    }
                    else
                    {
                        mAppLogic.GetPersonsData(mGameState.winningTeam).AllowedToRingIn = false;
                        for (int i = 0; i < mData.NumPlayersIndividual; i++)
                        {
                            if (mAppLogic.GetPersonsData(i).AllowedToRingIn)
                            {
                                canContinue = true;
                            }
                        }
                    }

                    if (!canContinue)
                    {
                        // Keep it synced
                        mGameState.keepRoundTimerRunning = true;
                        BtnEndQ_Click(null, null);

                        //auto play next question
                        if (mAppLogic.Data.FastModeIndex == 0)
                        {
                            BtnPlayQ_Click(null, null);
                        }
                        mGameState.winningTeam = -1;
                        return;
                    }

                    // Have to do this just in case the person who got it wrong got it wrong again
                    // Keeps them from being able to adjust points
                    mGameState.winningTeam = -1;

                    // This needs to advance to the next rung
                    int remCount = mGameState.teamsInQueue.Count;
                    if (AppData.gInstance.UseAllRingIn && remCount > 0)
                    {
                        TeamQueue curTeamQueue = mGameState.teamsInQueue[0];
                        for (int i = 0; i < mAppLogic.GetNumTeams(); i++) // Rotate through every Team to find who had the 1 element
                        {
                            if (mAppLogic.GetTeamData(i).QueuePos == 1)
                            {
                                mGameState.winningTeam = curTeamQueue.teamId;
                                mGameState.ringinTeam = curTeamQueue.teamId; // This is here to make it look like it has... so I didn't have to rewrite everything
                                AppLogic.mWinnerSelected = true;

                                // Set it to the displayed teams
                                AppLogic.gInstance.State = AppLogic.gInstance.State;

                                mAppLogic.GetTeamData(curTeamQueue.teamId).Players[curTeamQueue.playerId].Status = "Winner" + curTeamQueue.teamId.ToString();

                                SetWinner(curTeamQueue.teamId, curTeamQueue.playerName, curTeamQueue.playerId);

                                if (mAppLogic.GetTeamData(i).Players[curTeamQueue.playerId].mNetworkUser != null)
                                {
                                    mAppLogic.GetTeamData(i).Players[curTeamQueue.playerId].mNetworkUser.SendWinner(mAppLogic.GetTeamData(i).Players[curTeamQueue.playerId].mNetworkUser);
                                }
                                DecRinginQueue();
                                break;
                            }
                        }
                    }

                    // Counts ring-ins on this question; the first-ring-in penalty rules here and
                    // in BtnNeg_Click read this count.
                    mGameState.ringinsPerQuestion++;
                }
            }
            //incorrect bonus answer.
            if (mAppLogic.mState == AppLogic.GameState.ST_BONUS)
            {
                // A wrong bonus part is recorded as 0 so the part shows as played.
                mGameState.potentialPoints = 0;// pretend this got this part wrong
                mGameState.potentialPenalty = 0;
                // This updates UI
                ScoreManager.Instance.AddBonus(mGameState.winningTeam,
                                                mGameState.questionId,
                                                mGameState.bonusPartId,
                                                mGameState.potentialPoints);

                // A miss during replay of missed parts also moves on to the next one.
                if (mGameState.playingLostQuestions)
                {
                    //goto next lost question
                    AdvanceLostBonusQuestion();
                    return;
                }
                // check to see if next team can answer?
                if (mData.UseTeams)
                {
                    mAppLogic.GetTeamData(mGameState.winningTeam).AllowedToRingIn = false;
                }
                else
                {
                    mAppLogic.GetPersonsData(mGameState.winningTeam).AllowedToRingIn = false;
                }

                // Tracks how many attempts the current part has had.
                mGameState.bonusChance++;

                // nextTeam is the first team or person still allowed to answer, or -1 when
                // nobody is left.
                int nextTeam = -1;
                if (mData.UseTeams)
                {
                    for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                    {
                        if (mAppLogic.GetTeamData(i).AllowedToRingIn)
                        {
                            nextTeam = i;
                            break;
                        }
                    }
                    LayoutBonus(true);
                }
                else
                {
                    for (int i = 0; i < mData.NumPlayersIndividual; i++)
                    {
                        if (mAppLogic.GetPersonsData(i).AllowedToRingIn)
                        {
                            nextTeam = i;
                            break;
                        }
                    }
                }

                if (mData.UseTeams)
                {
                    mAppLogic.GetTeamData(mGameState.winningTeam).ShowAnswerTimer = Visibility.Hidden;
                    mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;
                }

                // no team is controling?
                if (mGameState.controllingBonusTeam == -1 &&
                    mData.ReboundingbouncebackEnableIndex == 0 && mData.ReboundingbouncebackImmediateIndex == 0)
                {
                    //give control to last team
                    mGameState.controllingBonusTeam = mGameState.winningTeam;
                    //winning team has to go back to top
                    if (mData.UseTeams)
                    {
                        mGameState.winningTeam = nextTeam;
                    }
                    mGameState.questionsLost.Add(mGameState.bonusPartId);

                    // the team with control which gets the rest of the points if the bonus question doesn't finish
                    useTeamAnswerTimer = true;

                    //increase timer for team with control
                    UpdateAnswerTimerForBonus(useTeamAnswerTimer); // Team
                }
                else
                {

                    //all other teams got it wrong, so bonus is over, but allow the lost question bounce back
                    if (mData.ReboundingbouncebackEnableIndex == 0 && mData.ReboundingbouncebackImmediateIndex == 0)
                    {
                        // Go back to the team with control over the bonus points
                        nextTeam = mGameState.controllingBonusTeam;
                        mGameState.controllingBonusTeam = -1;
                        if (mData.UseTeams)
                        {
                            mGameState.winningTeam = nextTeam;
                        }
                        for (int i = 0; i < mAppLogic.GetNumTeams(); i++)
                        {
                            mAppLogic.GetTeamData(i).AllowedToRingIn = true;
                        }

                        //everyone else got it wrong, so setup a special timer for one team.
                        useTeamAnswerTimer = false;
                        UpdateAnswerTimerForBonus(false);
                    }

                    mGameState.questionsLost.Add(mGameState.bonusPartId);
                    mGameState.bonusPartId++;

                    mGameState.bonusChance = 0;

                    // After the final part, the deferred rebound mode hands the missed parts to
                    // the first allowed team other than the current one. Otherwise the bonus is
                    // finished.
                    if (mGameState.bonusPartId >= CalcNumBonusParts())
                    {
                        //rebounding bounce back (activated after all teams go)
                        if (mData.ReboundingbouncebackEnableIndex == 0 && mData.ReboundingbouncebackImmediateIndex == 1 && mGameState.questionsLost.Count > 0)
                        {
                            mAppLogic.GetTeamData(mGameState.winningTeam).AllowedToRingIn = false;
                            //if anyone else can buzz in, play immediate bonus round
                            int winningTeam = 0;
                            for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                            {
                                if (mAppLogic.GetTeamData(i).AllowedToRingIn)
                                {
                                    winningTeam = i;
                                    break;
                                }
                            }
                            mGameState.playingLostQuestions = true;
                            mGameState.winningTeam = winningTeam;
                            BtnEndDelib_Click(null, null);
                            AdvanceLostBonusQuestion();
                            return;
                        }

                        //bonus over
                        mGameState.bonusPartId = 0;
                        mGameState.keepRoundTimerRunning = true;
                        mGameState.hasPlayedBonus = true;

                        BtnEndQ_Click(null, null);

                        //auto play next question
                        if (mAppLogic.Data.FastModeIndex == 0)
                        {
                            BtnPlayQ_Click(null, null);
                        }
                        return;
                    }
                }

                // Calc the potential bonus for this next part
                mGameState.potentialPoints = CalcBonusPartPoints();
                mGameState.potentialPenalty = 0;

                // Anyone left to answer?
                if (nextTeam == -1)
                {
                    // Nobody left to answer
                    mGameState.bonusPartId = 0;
                    mGameState.keepRoundTimerRunning = true;
                    mGameState.hasPlayedBonus = true;
                    BtnEndQ_Click(null, null);

                    //auto play next question
                    if (mAppLogic.Data.FastModeIndex == 0)
                    {
                        BtnPlayQ_Click(null, null);
                    }
                    return;
                }
                else
                {
                    mGameState.hasPlayedBonus = false;

                    //load question
                    if (mGameState.deliberationStarted && mData.BonusquestiondelibAnswerDuringDelibIndex == 0)
                    {
                        // Keep the deliberation from getting closed
                        mAppLogic.GetTeamData(mGameState.winningTeam).AllowedToRingIn = true;
                        RefreshQuestionNumber();
                        return;
                    }
                    else
                    {
                        mAppLogic.State = AppLogic.GameState.ST_BONUS;
                        OnReset(null, null);

                        if (mData.UseTeams)
                        {
                            TeamData curTeamData = mAppLogic.GetTeamData(mGameState.winningTeam);
                            curTeamData.InBonusQuestion = true;
                        }

                        RefreshQuestionNumber();

                        // Passing true gives the team that took the rebound the team answer timer;
                        // otherwise the normal bonus timer applies.
                        UpdateAnswerTimerForBonus(useTeamAnswerTimer);
                    }
                }
            }

            //main game stuff
            // The timer should have stopped and it should have saved off the time.
            int curTime = GameTimerRingIn.GetTime();

            // Color scheme
            UpdateGameLayout();

            // Preserve Min Time
            if (mData.TossuptimerPreserveMinRingInIndex == 0)
                if (curTime < mData.TossuptimerPreserveMinRingInValue)
                    curTime = mData.TossuptimerPreserveMinRingInValue;

            GameTimerRingIn.ResetTimer(curTime);
            UpdateStartStopTimerLabel();

            // Did they ring in early?
            if (mAppLogic.mState == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED ||
                mAppLogic.mState == AppLogic.GameState.ST_TOSSUP_IDLE)
            {

                // For toss-ups, TossuptimerResetIncorrectIndex 0 replaces the preserved time with
                // TossuptimerResetIncorrectValue.
                if (mData.TossuptimerResetIncorrectIndex == 0)
                {
                    //Determine if we are NOT keeping the old time
                    if (mData.TossuptimerResetIncorrectTypeIndex == 0)
                        GameTimerRingIn.ResetTimer(mData.TossuptimerResetIncorrectValue);
                    else
                        GameTimerRingIn.ResetTimer(mData.TossuptimerResetIncorrectValue);
                    UpdateStartStopTimerLabel();
                }

                // The timer resumes on its own only when keepRingInTimerRunning is set; otherwise
                // it waits for the moderator.
                if (mGameState.keepRingInTimerRunning)
                {
                    GameTimerRingIn.ResumeTimer();
                    UpdateStartStopTimerLabel();
                }
            }
        }

        /// <summary>
        /// Charges the neg penalty of WrongnaswerEarlyPoints, then runs the normal wrong-answer
        /// handling with isNeg set so that penalty is not charged a second time. EarlyPenOnIndex 0
        /// charges only on the question's first ring-in, and any other value charges every time.
        /// ActionIndex 0 takes the points from the player, and otherwise each other team gets them.
        /// </summary>
        private void BtnNeg_Click(object sender, RoutedEventArgs e)
        {
            if (mData.WronganswerEarlyPenOnIndex == 0)
            {
                if (mGameState.ringinsPerQuestion == 0)
                {
                    if (mData.WronganswerEarlyPenActionIndex == 0)
                    {
                         ScoreManager.Instance.AddPlayerQuestion(mGameState.winningTeam, mGameState.questionId, mGameState.winningPlayer, -mData.WrongnaswerEarlyPoints);
                    }
                    else // Give Points
                    {
                        // With three teams, a neg by team 1 gives the points to teams 0 and 2.
                        for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                        {
                            if (mGameState.winningTeam != i)
                            {
                                // Give starting points to other teams
                                ScoreManager.Instance.AddTeamBonus(i, mGameState.questionId, mData.WrongnaswerEarlyPoints);
                            }
                        }
                    }
                }
            }
            else if (mData.WronganswerEarlyPenActionIndex == 0) // Lose Points
            {
                ScoreManager.Instance.AddPlayerQuestion(mGameState.winningTeam, mGameState.questionId, mGameState.winningPlayer, -mData.WrongnaswerEarlyPoints);
            }
            else // Give Points
            {
                for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                {
                    if (mGameState.winningTeam != i)
                    {
                        // Give starting points to other teams
                        ScoreManager.Instance.AddTeamBonus(i, mGameState.questionId, mData.WrongnaswerEarlyPoints);
                    }
                }
            }

            isNeg = true;
            BtnWrong_Click(sender, e);
        }

        /// <summary>
        /// The question ends only when the score dialog returns true; cancelling leaves the team
        /// question open.
        /// </summary>
        private void BtnEnterScores_Click(object sender, RoutedEventArgs e)
        {
            EnterTeamQuestionScore passWin = new EnterTeamQuestionScore(mGameState.questionId);
            var rv = passWin.ShowDialog();
            if (rv == true)
            {
                // Move on to success
                mGameState.keepRoundTimerRunning = true;
                BtnEndQ_Click(null, null);
            }
        }

        /// <summary>
        /// In the toss-up states the button toggles computation time: switching on saves the
        /// ring-in clock's total time and restarts the timer at the computation value, and
        /// switching off restores the saved time. In ST_BONUS it sets the controlling team's answer
        /// time instead, and in other states it does nothing.
        /// </summary>
        private void BtnComputation_Click(object sender, RoutedEventArgs e)
        {
            if (mAppLogic.State == AppLogic.GameState.ST_TOSSUP_IDLE ||
                mAppLogic.State == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED)
            {

                // Toggle the highlight color
                mGameState.computationOn = !mGameState.computationOn;
                if (mGameState.computationOn)
                {
                    // The saved value is what the second press restores.
                    mGameState.curComptationTime = mAppLogic.GetRingInClock().GetTotalTime();
                    GameTimerRingIn.Visibility = Visibility.Visible;
                    GameTimerRingIn.ResetTimer(mData.TossuptimerComputationTimeValue);
                    // The audience display's timer is switched along with the moderator's so both
                    // show the same header.
                    Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = Visibility.Visible;
                    Views.PublicWindow.gInstance.PubGameTimerRingIn.SetHeader("Computation");
                    GameTimerRingIn.SetHeader("Computation");
                }
                else
                {
                    GameTimerRingIn.Visibility = Visibility.Visible;
                    GameTimerRingIn.ResetTimer(mGameState.curComptationTime);
                    Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = Visibility.Visible;
                    Views.PublicWindow.gInstance.PubGameTimerRingIn.SetHeader("Ring-In Timer");
                    GameTimerRingIn.SetHeader("Ring-In Timer");
                }
                UpdateStartStopTimerLabel();
            }
            else if (mAppLogic.State == AppLogic.GameState.ST_BONUS)
            {
                mAppLogic.GetTeamData(mGameState.winningTeam).ShowAnswerTimer = Visibility.Visible;
                mAppLogic.Data.ShowAnswerTimer = Visibility.Visible;

                TeamData winningTeam = mAppLogic.GetTeamData(mGameState.winningTeam);
                // The same value goes to the team's data, both answer timers and that team's
                // on-screen control.
                winningTeam.AnswerTime = mData.BonusquestiontimerCompTimeContTeamIndex.ToString();

                GameAnswerTimer.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                Views.PublicWindow.gInstance.PubGameAnswerTimer.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);

                // winningTeam values 0 to 9 map to Team1 to Team10; any other value updates no
                // team control.
                switch (mGameState.winningTeam)
                {
                    case 0:
                        Team1.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 1:
                        Team2.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 2:
                        Team3.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 3:
                        Team4.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 4:
                        Team5.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 5:
                        Team6.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 6:
                        Team7.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 7:
                        Team8.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 8:
                        Team9.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                    case 9:
                        Team10.SetAnswerTime(mData.BonusquestiontimerCompTimeContTeamIndex);
                        break;
                }
            }


        }


        #endregion

        #region ring-in queue
        /// <summary>
        /// Gives each team its 1-based place in teamsInQueue, 0 when it is not queued, so QueuePos
        /// and the queue always agree.
        /// </summary>
        private void RenumberRinginQueue()
        {
            foreach (TeamData teamData in mData.TeamsData)
            {
                teamData.QueuePos = mGameState.teamsInQueue.FindIndex(q => q.teamId == teamData.TeamId) + 1;
            }
        }

        private void ResetRinginQueue()
        {
            mGameState.teamsInQueue.Clear();
            RenumberRinginQueue();
        }

        /// <summary>
        /// Queues a late ring-in only while its team may still win this toss-up: not the team that
        /// is answering, not a team that may no longer ring in, not a team already queued.
        /// </summary>
        public void QueueRingin(int team, string playerName, int playerId)
        {
            if (team == mGameState.winningTeam || mAppLogic.GetTeamData(team)?.AllowedToRingIn == false ||
                mGameState.teamsInQueue.Exists(q => q.teamId == team))
            {
                return;
            }
            mGameState.teamsInQueue.Add(new TeamQueue(team, playerName, playerId));
            RenumberRinginQueue();
        }

        /// <summary>
        /// Drops the front of the queue, whose team has just become the winner.
        /// </summary>
        private void DecRinginQueue()
        {
            mGameState.teamsInQueue.RemoveAt(0);
            RenumberRinginQueue();
        }

        public void RemovePlayerInQueue(int playerId, int team)
        {
            mGameState.teamsInQueue.RemoveAll(q => q.teamId == team && q.playerId == playerId);
            RenumberRinginQueue();
        }
        #endregion

        #region bonus
        /// <summary>
        /// Every bonus part is worth the same points.
        /// </summary>
        private int CalcBonusPartPoints()
        {
            return mData.BonuspartPointsValue;
        }

        private int CalcNumBonusParts()
        {
            return mData.BonuspartNumPartsValue;
        }
        #endregion

        #region setup
        private void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Match Settings (*.qbs)|*.qbs";
            dlg.InitialDirectory = mAppLogic.GetAppPath() + "Settings";
            dlg.DefaultExt = ".qbs";

            if (dlg.ShowDialog() == true)
            {
                mAppLogic.LoadSettingsData(dlg.FileName);
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "Match Settings (*.qbs)|*.qbs";
            dlg.InitialDirectory = mAppLogic.GetAppPath() + "Settings";
            dlg.DefaultExt = ".qbs";

            if (dlg.ShowDialog() == true)
            {
                mAppLogic.SaveSettingsData(dlg.FileName);
            }
        }

        private void BtnStartScores_Click(object sender, RoutedEventArgs e)
        {
            new EnterStartingTeamScores().ShowDialog();
        }

        private void BtnTeams_Click(object sender, RoutedEventArgs e)
        {
            var w = new RosterSetupWindow();
            w.ShowTeams();
            w.ShowDialog();
        }

        private void BtnIndividual_Click(object sender, RoutedEventArgs e)
        {
            var w = new RosterSetupWindow();
            w.ShowIndividuals();
            w.ShowDialog();
        }

        /// <summary>
        /// Raising BannerPath through UpdateLogo refreshes the banner image.
        /// </summary>
        private void BtnLoadBanner_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Images (*.png;*.jpg;*.jpeg;*.bmp;*.gif)|*.png;*.jpg;*.jpeg;*.bmp;*.gif";

            if (dlg.ShowDialog() == true)
            {
                mData.BannerPath = dlg.FileName;
                mData.UpdateLogo();
            }
        }
        #endregion

        #region game
        /// <summary>
        /// Shows the public or the local IP address on both windows, as mShowingPub says.
        /// </summary>
        private void UpdateIpLabels()
        {
            if (mShowingPub)
            {
                LblIp.Content = "Public IP: " + mAppLogic.GetPublicIPAddress();
                QuizBowlMatch.Views.PublicWindow.gInstance.PubLblIp.Content = "Public IP: " + mAppLogic.GetPublicIPAddress();
            } else
            {
                LblIp.Content = "IP Address: " + mAppLogic.GetIPAddress();
                QuizBowlMatch.Views.PublicWindow.gInstance.PubLblIp.Content = "IP Address: " + mAppLogic.GetIPAddress();
            }
        }

        private void LblIp_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            mShowingPub = !mShowingPub;
            UpdateIpLabels();
        }

        private void LblQuestionNum_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            TxtQuestionNum.Visibility = System.Windows.Visibility.Visible;
            TxtQuestionNum.Focus();
            TxtQuestionNum.SelectAll();
        }

        private void TxtQuestion_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                CommitQuestionNumber();
            }
        }

        private void TxtQuestion_LostFocus(object sender, RoutedEventArgs e)
        {
            CommitQuestionNumber();
        }

        /// <summary>
        /// A typed number of 1 or more becomes the current question; other text leaves it.
        /// </summary>
        private void CommitQuestionNumber()
        {
            if (int.TryParse(TxtQuestionNum.Text, out int n) && n >= 1)
            {
                mGameState.questionId = n - 1;
                mGameState.userQuestion = true;
            }
            TxtQuestionNum.Visibility = System.Windows.Visibility.Collapsed;
            RefreshQuestionNumber();
        }
        #endregion
    }
}
