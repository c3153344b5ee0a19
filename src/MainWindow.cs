/*
 * Runs the host's control panel for a quiz match: its handlers start and end toss-up, bonus and
 * team questions, drive the ring-in, deliberation, answer and round timers, run timeouts and the
 * ring-in test, and open score editing and the end of the match. Each handler changes the shared
 * mGameState, the settings in mData, ScoreManager and mAppLogic.State, then calls
 * UpdateGameLayout. UpdateGameLayout first hides the controls through HideLayout, then shows the
 * set for the current state. So the state must be set before that call, and every Layout method
 * only needs to turn things on. Most timer and label changes are copied to the matching controls
 * on PublicWindow.gInstance so the audience display shows the same thing.
 * UpdateStartStopTimerLabel reads whether the ring-in timer is running, so it is called after each
 * pause or resume.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using QuizBowlMatch.Views;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Model;
using QuizBowlMatch.Controls;

namespace QuizBowlMatch
{
    public partial class MainWindow : Window
    {
        #region Main Game Interface
        
        /// <summary>
        /// Sets the caption and colour of the start/stop button from two inputs: whether the
        /// ring-in timer is running, and the game state. A team question, or a bonus whose
        /// deliberation setting is index 0 (the same test LayoutBonus uses to show the deliberation
        /// clock), gets the deliberation wording. Any other state, including a timeout, gets the
        /// ring-in wording. While the timer runs, the bonus case also requires bonusPartId 0. While
        /// it is stopped, any bonus part with deliberation on reads "Start Deliberation-In Timer".
        /// </summary>
        void UpdateStartStopTimerLabel()
        {
            if (GameTimerRingIn.IsRunning())
            {
                if(AppLogic.gInstance.mState == AppLogic.GameState.ST_BONUS && mData.BonusquestiondelibDelibIndex == 0 && mGameState.bonusPartId == 0)
                    BtnStartTimerLabel.Content = "Pause Deliberation-In Timer";
                else if (AppLogic.gInstance.mState == AppLogic.GameState.ST_TEAM)
                    BtnStartTimerLabel.Content = "Pause Deliberation-In Timer";
                else
                    BtnStartTimerLabel.Content = "Pause Ring-In Timer";
                // Red means the button will pause a running clock. Green, in the other branch,
                // means it will start or resume one.
                BtnStartTimer.Style = this.Resources["MyButtonStyleRed"] as Style;
            }
            else
            {
                if (AppLogic.gInstance.mState == AppLogic.GameState.ST_BONUS && mData.BonusquestiondelibDelibIndex == 0)
                    BtnStartTimerLabel.Content = "Start Deliberation-In Timer";
                else if (AppLogic.gInstance.mState == AppLogic.GameState.ST_TEAM)
                    BtnStartTimerLabel.Content = "Start Deliberation-In Timer";
                else
                    BtnStartTimerLabel.Content = "Start Ring-In Timer";
                BtnStartTimer.Style = this.Resources["MyButtonStyleGreen"] as Style;
            }
        }

        /// <summary>
        /// Toggles the ring-in/deliberation clock. keepRingInTimerRunning records whether the
        /// operator wants it running. The rest of the handler only adjusts the deliberation buttons
        /// for team and bonus questions.
        /// </summary>
        private void BtnStartTimer_Click(object sender, RoutedEventArgs e)
        {
            if (GameTimerRingIn.IsRunning())
            {
                mGameState.keepRingInTimerRunning = false;
                GameTimerRingIn.PauseTimer();
            }
            else
            {
                mGameState.keepRingInTimerRunning = true;
                GameTimerRingIn.ResumeTimer();
            }
            // The caption is updated after the toggle because it is computed from IsRunning.
            UpdateStartStopTimerLabel();

            // In a team question, index 0 of TeamquestionEnableEndDelibIndex offers the End
            // Deliberation button once the clock has been touched.
            if (mAppLogic.State == AppLogic.GameState.ST_TEAM && mData.TeamquestionEnableEndDelibIndex == 0)
            {
                BtnEndDelib.Visibility = System.Windows.Visibility.Visible;
            }
            if (mAppLogic.State == AppLogic.GameState.ST_BONUS)
            {
                if (mData.BonusquestiondelibEnableEndDelibIndex == 0)
                {
                    BtnEndDelib.Visibility = System.Windows.Visibility.Visible;
                }
                // Index 1 hides Right and Wrong while deliberation is under way, so a bonus can be
                // judged only after BtnEndDelib_Click shows them again. Any other index keeps them
                // visible throughout.
                if (mData.BonusquestiondelibAnswerDuringDelibIndex == 1)
                {
                    BtnRight.Visibility = System.Windows.Visibility.Hidden;
                    BtnWrong.Visibility = System.Windows.Visibility.Hidden;
                }
                else
                {
                    BtnRight.Visibility = System.Windows.Visibility.Visible;
                    BtnWrong.Visibility = System.Windows.Visibility.Visible;
                }
            }
            // This flag is set on every click, whether the clock was just paused or resumed.
            mGameState.deliberationStarted = true;
        }

        /// <summary>
        /// Toggles three answer clocks together: the operator's, the public window's and the one in
        /// the controlling team's panel. winningTeam 0 to 9 maps to Team1 to Team10. With -1, or
        /// any other value, no team panel toggles, and only the two main clocks change.
        /// </summary>
        private void BtnStartAnswerTimer_Click(object sender, RoutedEventArgs e)
        {
            GameAnswerTimer.ToggleAnswerTimer();
            Views.PublicWindow.gInstance.PubGameAnswerTimer.ToggleAnswerTimer();

            switch (mGameState.winningTeam)
            {
                case 0:
                    Team1.ToggleAnswerTimer();
                    break;
                case 1:
                    Team2.ToggleAnswerTimer();
                    break;
                case 2:
                    Team3.ToggleAnswerTimer();
                    break;
                case 3:
                    Team4.ToggleAnswerTimer();
                    break;
                case 4:
                    Team5.ToggleAnswerTimer();
                    break;
                case 5:
                    Team6.ToggleAnswerTimer();
                    break;
                case 6:
                    Team7.ToggleAnswerTimer();
                    break;
                case 7:
                    Team8.ToggleAnswerTimer();
                    break;
                case 8:
                    Team9.ToggleAnswerTimer();
                    break;
                case 9:
                    Team10.ToggleAnswerTimer();
                    break;
            }
        }

        /// <summary>
        /// Ends deliberation: it stops and collapses the clock on both windows and reveals the next
        /// step. That step is Enter Scores for a team question, or Right and Wrong for a bonus.
        /// </summary>
        private void BtnEndDelib_Click(object sender, RoutedEventArgs e)
        {
            GameTimerRingIn.PauseTimer();

            if (mAppLogic.State == AppLogic.GameState.ST_TEAM)
            {
                BtnEnterScores.Visibility = System.Windows.Visibility.Visible;
            }
            else if(mAppLogic.State == AppLogic.GameState.ST_BONUS)
            {
                BtnRight.Visibility = System.Windows.Visibility.Visible;
                BtnWrong.Visibility = System.Windows.Visibility.Visible;

                // The time-up sound plays only when a sender is passed, as with a real button
                // click, and when the sound setting is index 0. Calls made from code with a null
                // sender end deliberation silently.
                if (sender != null && mData.BonusquestiondelibPlayDelibExpSoundIndex == 0)
                {
                    PlaySoundNew("Sounds/DeliberationTimeUp.wav");
                }
            }
            
            BtnEndDelib.Visibility = System.Windows.Visibility.Hidden;
            BtnStartTimer.Visibility = System.Windows.Visibility.Hidden;
            GameTimerRingIn.PauseTimer();
            GameTimerRingIn.Visibility = System.Windows.Visibility.Collapsed;
            Views.PublicWindow.gInstance.PubGameTimerRingIn.PauseTimer();
            Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = System.Windows.Visibility.Collapsed;
            // With the clock paused, this resets the caption to its green Start wording.
            UpdateStartStopTimerLabel();
        }

        /// <summary>
        /// Starts the question type picked in QuestionType; with nothing selected it does nothing.
        /// The hasPlayed flags record which types have been played in the current question number.
        /// Picking a type that has already been played in that number clears all three flags first,
        /// because CalcQuestionId has then moved questionId on to a new number.
        /// </summary>
        private void BtnPlayQ_Click(object sender, RoutedEventArgs e)
        {
            if (QuestionType.SelectedValue == null)
            {
                return;
            }

            BtnSelectRound.Visibility = System.Windows.Visibility.Hidden;
            BtnEndMatch.Visibility = System.Windows.Visibility.Hidden;
            mGameState.hasStarted = true;
            mAppLogic.Data.ShowPublicIp = true;

            // These per-question bonus values are reset for every type: no controlling bonus team,
            // first chance, and no correct answer yet.
            mGameState.controllingBonusTeam = -1;
            mGameState.bonusChance = 0;
            mGameState.curAnswerRight = false;
            mAppLogic.ResetWinner();
            GameTimer.ResumeTimer();

            if (QuestionType.SelectedValue.ToString() == "Toss-Up")
            {
                // Example: after a toss-up, hasPlayedTossup is true and CalcQuestionId has set
                // questionId to the count of recorded questions. Playing another toss-up clears
                // the flags here and then sets hasPlayedTossup again for the new number.
                if (mGameState.hasPlayedTossup)
                {
                    mGameState.hasPlayedTossup = false;
                    mGameState.hasPlayedBonus = false;
                    mGameState.hasPlayedTeam = false;
                    mGameState.userQuestion = false;
                }
                mGameState.hasPlayedTossup = true;
                mGameState.isPlayingTossUp = true;

                // reset toss up playing variables
                mGameState.winningTeam = -1;
                // The question id is removed and then recorded as played. Then each player's
                // starting score is entered for it.
                ScoreManager.Instance.RemoveQuestion(mGameState.questionId);
                ScoreManager.Instance.AddQuestionPlayed(mGameState.questionId);
                // add players and their beginning scores
                foreach (TeamData t in mData.TeamsData)
                {
                    // Only teams whose TeamId is below GetNumTeams take part. Entries in TeamsData
                    // with higher ids are skipped.
                    if(t.TeamId < AppLogic.gInstance.GetNumTeams())
                    {
                        foreach (PersonsData p in t.Players)
                        {
                            ScoreManager.Instance.AddPlayerBeginQuestion(t.TeamId, mGameState.questionId, p.Name);
                        }
                    }
                }

                // BtnEndQ_Click reads lastPlayedTossup to decide whether a bonus should be
                // preselected next.
                mGameState.lastPlayedTossup = true;
            }

            if (QuestionType.SelectedValue.ToString() == "Bonus")
            {
                // questionsLost is cleared at the start of each bonus.
                mGameState.questionsLost.Clear();
                
                // If a bonus was already played in this number, the flags start a new number.
                // Otherwise the bonus shares the toss-up's number: its earlier bonus entries are
                // cleared in ScoreManager, and every team's score is refreshed.
                if (mGameState.hasPlayedBonus)
                {
                    mGameState.hasPlayedTossup = false;
                    mGameState.hasPlayedBonus = false;
                    mGameState.hasPlayedTeam = false;
                    mGameState.userQuestion = false;
                }
                else
                {
                    ScoreManager.Instance.ClearBonus(mGameState.questionId);

                    foreach (TeamData t in mData.TeamsData)
                    {
                        t.RefreshTeamScore();
                    }
                }
                mGameState.hasPlayedBonus = true;


                ScoreManager.Instance.AddQuestionPlayed(mGameState.questionId);

                // BonusControlIndex 2 rotates control among the teams. For example, with 4 teams
                // and lastBonusTeam 3, it becomes 4, wraps to 0, and team 0 controls. A negative
                // lastBonusTeam is not advanced, so it is copied as is.
                if (mData.BonusControlIndex == 2)
                {
                    if (mGameState.lastBonusTeam >= 0)
                    {
                        mGameState.lastBonusTeam++;
                        if (mGameState.lastBonusTeam >= mAppLogic.GetNumTeams())
                        {
                            mGameState.lastBonusTeam = 0;
                        }
                    }
                    mGameState.winningTeam = mGameState.lastBonusTeam;
                }

                // The operator is asked for the controlling team when no team is known yet, or
                // always when BonusControlIndex is 1. Under any other index, the toss-up winner
                // already in winningTeam keeps control. If the dialog is cancelled, winningTeam
                // keeps its previous value.
                if (mGameState.winningTeam == -1 || mData.BonusControlIndex == 1)
                {
                    EnterTeamBonusSelection dlg = new EnterTeamBonusSelection();
                    if (dlg.ShowDialog() == true)
                    {
                        mGameState.winningTeam = dlg.mTeamId;
                        mGameState.lastBonusTeam = dlg.mTeamId;
                    }
                }
                mGameState.lastPlayedTossup = false;

                // The team's InBonusQuestion flag is set only when a controlling team is known.
                if (mData.UseTeams && mGameState.winningTeam != -1)
                {
                    mAppLogic.GetTeamData(mGameState.winningTeam).InBonusQuestion = true;
                }

                // Passing false loads the controlling team's answer time without starting the
                // answer clock.
                UpdateAnswerTimerForBonus(false);
            }

            if (QuestionType.SelectedValue.ToString() == "Team")
            {
                if (mGameState.hasPlayedTeam)
                {
                    mGameState.hasPlayedTossup = false;
                    mGameState.hasPlayedBonus = false;
                    mGameState.hasPlayedTeam = false;
                    mGameState.userQuestion = false;
                }
                mGameState.hasPlayedTeam = true;
                ScoreManager.Instance.AddQuestionPlayed(mGameState.questionId);

                // The dialog runs modally before the state changes. LayoutTeam relies on it having
                // already put the deliberation time on the clock.
                EnterDelibTimeWindow timeEntry = new EnterDelibTimeWindow();
                timeEntry.ShowDialog();
            }

            // The state is set only after the per-type work, because UpdateGameLayout builds the
            // layout from it. Any selection other than Bonus or Team becomes a toss-up.
            if (QuestionType.SelectedValue.ToString() == "Bonus")
            {
                mAppLogic.State = AppLogic.GameState.ST_BONUS;
            }
            else if (QuestionType.SelectedValue.ToString() == "Team")
            {
                mAppLogic.State = AppLogic.GameState.ST_TEAM;
            }
            else
            {
                mAppLogic.State = AppLogic.GameState.ST_TOSSUP_IDLE;
            }
            UpdateGameLayout();

            // In toss-up mode, index 1 of the non-timed reading setting starts the ring-in clock
            // straight away. This happens after UpdateGameLayout, whose LayoutTossUpIdle resets
            // the clock to the full ring-in time, so the run starts from that value.
            if (
                QuestionType.SelectedValue.ToString() == "Toss-Up" &&
                mData.TossuptimerNonTimedReadingModeIndex == 1
                )
            {
                mGameState.keepRingInTimerRunning = true;
                GameTimerRingIn.ResumeTimer();
            }

            UpdateStartStopTimerLabel();
        }

        /// <summary>
        /// Picks the question number for the selected type from n, the count ScoreManager returns.
        /// If that type was already played in the current number, the next number n is used. If
        /// another type was played in it, the selection joins that number, max(0, n − 1). If
        /// nothing was played, n is used. Example: with n = 5 after a toss-up, choosing Bonus gives
        /// 4, so the bonus shares the toss-up's number; choosing Toss-Up gives 5. The Max guard
        /// keeps the id at 0 when n is 0.
        /// </summary>
        void CalcQuestionId()
        {
            bool hasPlayedCurrent = false;
            if(QuestionType.SelectedValue == null)
            {
                return;
            }
            if(QuestionType.SelectedValue.ToString() == "Toss-Up" && mGameState.hasPlayedTossup)
            {
                hasPlayedCurrent = true;
            }
            if (QuestionType.SelectedValue.ToString() == "Bonus" && mGameState.hasPlayedBonus)
            {
                hasPlayedCurrent = true;
            }
            if (QuestionType.SelectedValue.ToString() == "Team" && mGameState.hasPlayedTeam)
            {
                hasPlayedCurrent = true;
            }
            if (hasPlayedCurrent)
            {
                mGameState.questionId = ScoreManager.Instance.GetNumQuestions();
            }
            else
            {
                if (mGameState.hasPlayedTeam || mGameState.hasPlayedBonus || mGameState.hasPlayedTossup)
                {
                    mGameState.questionId = Math.Max(0, ScoreManager.Instance.GetNumQuestions() - 1);
                }
                else
                {
                    mGameState.questionId = ScoreManager.Instance.GetNumQuestions();
                }
            }
        }

        /// <summary>
        /// Loads the bonus answer time for the controlling team in winningTeam. fromRebound true
        /// means the clock may also be started at once. It is started only when fromRebound is true
        /// and BonusquestiontimerTimeImmIndex is 0.
        /// </summary>
        void UpdateAnswerTimerForBonus(bool fromRebound)
        {
            // In team mode, both answer-time displays are hidden first. They reappear below only
            // when bonus answers are timed.
            if (mData.UseTeams)
            {
                mAppLogic.GetTeamData(mGameState.winningTeam).ShowAnswerTimer = System.Windows.Visibility.Hidden;
                mAppLogic.Data.ShowAnswerTimer = System.Windows.Visibility.Hidden;
            }

            int delSec = mData.BonusquestiontimerControllingTeamValue;

            // Any bonusChance above 0 is a later chance, which uses the other-team time. Example:
            // with a controlling time of 20 and an other-team time of 10, bonusChance 1 loads 10.
            if (mGameState.bonusChance > 0)
            {
                delSec = mData.BonusquestiontimerOtherTeamValue;
            }

            if (mData.BonusquestiontimerTimedAnswerIndex == 0)
            {
                if (mData.UseTeams)
                {
                    mAppLogic.GetTeamData(mGameState.winningTeam).ShowAnswerTimer = System.Windows.Visibility.Visible;
                    mAppLogic.Data.ShowAnswerTimer = System.Windows.Visibility.Visible;
                    mAppLogic.GetTeamData(mGameState.winningTeam).AnswerTime = delSec.ToString();
                }
                GameAnswerTimer.SetAnswerTime(delSec);
                Views.PublicWindow.gInstance.PubGameAnswerTimer.SetAnswerTime(delSec);
                if(fromRebound == true && mData.BonusquestiontimerTimeImmIndex == 0)
                {
                    GameAnswerTimer.StartAnswerTimer();
                    Views.PublicWindow.gInstance.PubGameAnswerTimer.StartAnswerTimer();
                }
                // The same 0 to 9 mapping to Team1 to Team10 as in BtnStartAnswerTimer_Click. Each
                // panel gets the time and, on an immediate rebound, is started.
                switch (mGameState.winningTeam)
                {
                    case 0:
                        Team1.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team1.StartAnswerTimer();
                        }
                        break;
                    case 1:
                        Team2.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team2.StartAnswerTimer();
                        }
                        break;
                    case 2:
                        Team3.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team3.StartAnswerTimer();
                        }
                        break;
                    case 3:
                        Team4.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team4.StartAnswerTimer();
                        }
                        break;
                    case 4:
                        Team5.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team5.StartAnswerTimer();
                        }
                        break;
                    case 5:
                        Team6.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team6.StartAnswerTimer();
                        }
                        break;
                    case 6:
                        Team7.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team7.StartAnswerTimer();
                        }
                        break;
                    case 7:
                        Team8.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team8.StartAnswerTimer();
                        }
                        break;
                    case 8:
                        Team9.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team9.StartAnswerTimer();
                        }
                        break;
                    case 9:
                        Team10.SetAnswerTime(delSec);
                        if (fromRebound && mData.BonusquestiontimerTimeImmIndex == 0)
                        {
                            Team10.StartAnswerTimer();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Closes the current question. It removes an unanswered toss-up's record when so
        /// configured, preselects the next question type, stops the round clock unless kept
        /// running, clears the per-question state, and recomputes the question number.
        /// </summary>
        private void BtnEndQ_Click(object sender, RoutedEventArgs e)
        {
            // deliberationStarted is cleared here along with the ring-in keep flag.
            mGameState.keepRingInTimerRunning = false; // turn off manual keep ring in timer running
            mGameState.deliberationStarted = false;

            // score manager, revert
            if(!mData.EndQAdvancesQuestion && mGameState.isPlayingTossUp && mGameState.winningTeam == -1)
            {
                // A toss-up that no team won is removed from ScoreManager when
                // EndQAdvancesQuestion is off. The next question can then reuse its number.
                ScoreManager.Instance.RemoveQuestion(mGameState.questionId);
            }
            mGameState.isPlayingTossUp = false;

            BtnEndMatch.Visibility = System.Windows.Visibility.Visible;
            // Round selection is offered only when MRNumRoundsIndex is not 0.
            if(mData.MRNumRoundsIndex == 0)
            {
                BtnSelectRound.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                BtnSelectRound.Visibility = System.Windows.Visibility.Visible;
            }
            BtnUndo.Visibility = System.Windows.Visibility.Collapsed;
            if(mGameState.lastPlayedTossup)
            {
                // After a toss-up answered correctly, Bonus is preselected when bonuses are active
                // and BonusQuestionFollowTossupIndex is 0. After a bonus or team question, Toss-Up
                // is preselected if toss-ups are used.
                if(mData.ActivateBonusQuestions && mGameState.curAnswerRight  && mData.BonusQuestionFollowTossupIndex == 0)
                {
                    QuestionType.SelectedValue = "Bonus";
                }
            }
            else
            {
                if (mData.UseTossUpQuestions)
                {
                    QuestionType.SelectedValue = "Toss-Up";
                }
            }

            // keepRoundTimerRunning spares the round clock for one question only, because it is
            // cleared right after.
            if(!mGameState.keepRoundTimerRunning)
            {
                GameTimer.PauseTimer();
            }
            mGameState.keepRoundTimerRunning = false;
            // The ring-in count, computation flag and bonus part are reset for the next question.
            // The ring-in queue is emptied.
            mGameState.ringinsPerQuestion = 0;
            mGameState.computationOn = false;
            mGameState.bonusPartId = 0;
            ResetRinginQueue();

            mAppLogic.State = AppLogic.GameState.ST_MAIN_IDLE;
            OnReset(null, null);
            if (mGameState.userQuestion)
            {
                mGameState.userQuestion = false;
            }

            // This runs after the preselection above, so the number is computed for the type that
            // will be offered next.
            CalcQuestionId();
            RefreshQuestionNumber();
        }

        /// <summary>
        /// Pauses the round clock while buzzers are tested.
        /// </summary>
        private void BtnRingInTest_Click(object sender, RoutedEventArgs e)
        {
            GameTimer.PauseTimer();
            mAppLogic.State = AppLogic.GameState.ST_RINGIN_TEST;
            UpdateGameLayout();
        }

        /// <summary>
        /// Clears any test buzz through OnReset and returns to the idle panel.
        /// </summary>
        private void BtnEndRingInTest_Click(object sender, RoutedEventArgs e)
        {
            OnReset(null, null);
            mAppLogic.State = AppLogic.GameState.ST_MAIN_IDLE;
            UpdateGameLayout();
        }

        /// <summary>
        /// Ends a timeout: back to idle, and the timeout clock is paused.
        /// </summary>
        private void BtnEndTimeout_Click_1(object sender, RoutedEventArgs e)
        {
            mAppLogic.State = AppLogic.GameState.ST_MAIN_IDLE;
            UpdateGameLayout();
            GameTimerRingIn.PauseTimer();
            // LayoutIdle shows End Match, but before any question is recorded the button is hidden
            // again.
            if (ScoreManager.Instance.GetNumQuestions() <= 0)
            {
                BtnEndMatch.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Same as ending a timeout, but it leaves the timeout clock as it is. Being public, it can
        /// be called from outside this window.
        /// </summary>
        public void AbortTimeout()
        {
            mAppLogic.State = AppLogic.GameState.ST_MAIN_IDLE;
            UpdateGameLayout();
            if (ScoreManager.Instance.GetNumQuestions() <= 0)
            {
                BtnEndMatch.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// The state and layout change first, which shows End Timeout and the start button, and the
        /// round clock is paused. If the selection dialog is cancelled, the window stays in the
        /// timeout state with no clock set.
        /// </summary>
        private void BtnTimeout_Click_1(object sender, RoutedEventArgs e)
        {
            mAppLogic.State = AppLogic.GameState.ST_TIMEOUT;
            UpdateGameLayout();

            GameTimer.PauseTimer();
            BtnEditScores.Visibility = System.Windows.Visibility.Hidden;
            BtnEndTimeout.Visibility = System.Windows.Visibility.Visible;

            TimeOutSelection sel = new TimeOutSelection();
            if(sel.ShowDialog() == true)
            {
                Views.PublicWindow.gInstance.PubGameTimerRingIn.SetHeader("Timeout Timer");
                GameTimerRingIn.SetHeader("Timeout Timer");
                LblQuestion.Visibility = System.Windows.Visibility.Visible;
                LblBonusPart.Visibility = System.Windows.Visibility.Visible;
                Views.PublicWindow.gInstance.LblBonusPart.Visibility = System.Windows.Visibility.Visible;
                // mTimeOutId 0 to 4 selects Timeout1 to Timeout5 for both the label and the
                // seconds. Any other value leaves the label and clock as they were.
                switch (sel.mTimeOutId)
                {
                    case 0:
                        LblQuestion.Content = mData.Timeout1Name;
                        GameTimerRingIn.ResetTimer(mData.Timeout1Seconds);
                        break;
                    case 1:
                        LblQuestion.Content = mData.Timeout2Name;
                        GameTimerRingIn.ResetTimer(mData.Timeout2Seconds);
                        break;
                    case 2:
                        LblQuestion.Content = mData.Timeout3Name;
                        GameTimerRingIn.ResetTimer(mData.Timeout3Seconds);
                        break;
                    case 3:
                        LblQuestion.Content = mData.Timeout4Name;
                        GameTimerRingIn.ResetTimer(mData.Timeout4Seconds);
                        break;
                    case 4:
                        LblQuestion.Content = mData.Timeout5Name;
                        GameTimerRingIn.ResetTimer(mData.Timeout5Seconds);
                        break;
                }
                // The label is copied to the public window after the switch, so it shows whichever
                // name was chosen.
                Views.PublicWindow.gInstance.LblQuestion.Content = LblQuestion.Content;
                GameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
                Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
                GameTimerRingIn.ResumeTimer();
                // The state is ST_TIMEOUT and the clock is running, so the button reads "Pause
                // Ring-In Timer" in red.
                UpdateStartStopTimerLabel();
            }
        }

        /// <summary>
        /// Pauses the round clock. Unless the match is over, it first exports the results through
        /// MainMenu. It then offers manual adjustments (ret 1) or opening the results spreadsheet.
        /// </summary>
        private void BtnEditScores_Click(object sender, RoutedEventArgs e)
        {
            GameTimer.PauseTimer();
            if (mAppLogic.State != AppLogic.GameState.ST_MATCH_OVER)
            {
                //add temporary results output
                var menu = MainMenu.Instance;
                menu.OnExport(null, null);
            }
            EditScores dlg = new EditScores();
            if (dlg.ShowDialog() == true)
            {
                if (dlg.ret == 1) // manual editing
                {
                    QuizBowlMatch.Views.EnterScoreAdjustments score = new QuizBowlMatch.Views.EnterScoreAdjustments();
                    score.ShowDialog();
                }
                else //visit spreadsheet
                {
                    QuizBowlMatch.Views.SpreadsheetScoreEditConfirm confirm = new QuizBowlMatch.Views.SpreadsheetScoreEditConfirm();
                    if (confirm.ShowDialog() == true)
                    {
                        // The file is AppPath + "Results/" + mResultsFilename. If it does not
                        // exist, nothing opens. UseShellExecute lets the operating system open the
                        // .xlsx in its associated program.
                        if (new System.IO.FileInfo(AppLogic.gInstance.GetAppPath() + "Results/" + AppLogic.mResultsFilename).Exists)
                        {
                            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(AppLogic.gInstance.GetAppPath() + "Results/" + AppLogic.mResultsFilename) { UseShellExecute = true });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The dialog's result is ignored; the question-type list is always rebuilt from the
        /// current settings.
        /// </summary>
        private void BtnSelectRound_Click(object sender, RoutedEventArgs e)
        {
            MultiRoundSelection rs = new MultiRoundSelection();
            rs.ShowDialog();

            // Types are listed in the order Toss-Up, Bonus, Team, and only those enabled are
            // added. The first one is selected.
            QuestionType.Items.Clear();
            if (mData.UseTossUpQuestions)
            {
                QuestionType.Items.Add("Toss-Up");
            }
            if (mData.ActivateBonusQuestions)
            {
                QuestionType.Items.Add("Bonus");
            }
            if(mData.TeamquestionActivateQuestion)
            {
                QuestionType.Items.Add("Team");
            }

            QuestionType.SelectedIndex = 0;

            // Clearing the played flags makes CalcQuestionId return the count of recorded
            // questions, so the new round starts on a fresh number.
            mGameState.hasPlayedTossup = false;
            mGameState.hasPlayedBonus = false;
            mGameState.hasPlayedTeam = false;
            CalcQuestionId();
            RefreshQuestionNumber();
        }

        private void BtnEndMatch_Click(object sender, RoutedEventArgs e)
        {
            ConfirmWindow dlg = new ConfirmWindow("Do you really want to end this match?");
            if (dlg.ShowDialog() == true)
            {
                // On a tie, the match continues when BreakTies is accepted with any result other
                // than 2. A result of 2, or a cancelled dialog, goes on to end the match.
                if (ScoreManager.Instance.IsTied())
                {
                    BreakTies bt = new BreakTies();
                    if (bt.ShowDialog() == true && bt.mResult != 2)
                    {
                        return;
                    }
                }

                mGameState.hasStarted = false;
                BtnSelectRound.Visibility = System.Windows.Visibility.Hidden;
                GameTimer.PauseTimer();

                LblSelectedHalf.Content = "MATCH OVER";
                Views.PublicWindow.gInstance.LblSelectedHalf.Content = "";
                Views.PublicWindow.gInstance.LblRound.Content = "MATCH OVER";

                // The name is stamped year-month-day-hour-minute-second. BtnEditScores_Click opens
                // the results file under this same name.
                AppLogic.mResultsFilename = "Results-" + string.Format("{0:yyyy-MM-dd-HH-mm-ss}", DateTime.Now) + ".xlsx";

                // ST_MATCH_OVER is set before exporting. A later Edit Scores click therefore skips
                // its own export.
                mAppLogic.State = AppLogic.GameState.ST_MATCH_OVER;
                UpdateGameLayout();
                // The export and the clear share one try. If the export throws, the scores are not
                // cleared, and only the message is shown.
                try
                {
                    var menu = MainMenu.Instance;
                    menu.OnExport(null, null);
                    
                    ScoreManager.Instance.Clear();
                }
                catch (Exception exp) { System.Windows.MessageBox.Show("Could not export the spreadsheet. " + exp.Message.ToString()); }                
            }
        }
        #endregion

        #region State Machine
        /// <summary>
        /// Returns the panel to a base layout that every Layout method then adds to. Most controls
        /// are hidden; the round clock is shown or collapsed according to RoundTimerDropDownIndex.
        /// </summary>
        private void HideLayout()
        {
            LblQuestionNum.Visibility = System.Windows.Visibility.Visible;

            // Index 0 shows the round clock on both windows. Any other index collapses it and also
            // pauses it, so a hidden clock does not keep counting.
            if (mData.RoundTimerDropDownIndex == 0)
            {
                GameTimer.Visibility = System.Windows.Visibility.Visible;
                Views.PublicWindow.gInstance.PubGameTimer.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                GameTimer.Visibility = System.Windows.Visibility.Collapsed;
                GameTimer.PauseTimer();
                Views.PublicWindow.gInstance.PubGameTimer.Visibility = System.Windows.Visibility.Collapsed;
            }

            // The ring-in clock and its two buttons are hidden only when bonusPartId is 0 or less.
            // During later bonus parts they keep whatever visibility they had.
            if (mGameState.bonusPartId <= 0)
            {
                GameTimerRingIn.Visibility = System.Windows.Visibility.Hidden;
                Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = System.Windows.Visibility.Hidden;

                BtnStartTimer.Visibility = System.Windows.Visibility.Hidden;
                BtnEndDelib.Visibility = System.Windows.Visibility.Hidden;
            }
            GameTimer.TurnOffButtons();

            LblSelectedHalf.Visibility = System.Windows.Visibility.Visible;
            Views.PublicWindow.gInstance.LblSelectedHalf.Visibility = System.Windows.Visibility.Visible;
            QuestionType.Visibility = System.Windows.Visibility.Hidden;
            LblQuestionName.Visibility = System.Windows.Visibility.Hidden;
            LblQuestionNum.Visibility = System.Windows.Visibility.Hidden;
            Views.PublicWindow.gInstance.LblQuestion.Visibility = System.Windows.Visibility.Hidden;
            LblQuestion.Visibility = System.Windows.Visibility.Hidden;
            LblBonusPart.Visibility = System.Windows.Visibility.Hidden;
            Views.PublicWindow.gInstance.LblBonusPart.Visibility = System.Windows.Visibility.Hidden;
            ChkEarly.Visibility = System.Windows.Visibility.Hidden;
            BtnReset.Visibility = System.Windows.Visibility.Hidden;
            BtnPower.Visibility = System.Windows.Visibility.Hidden;
            BtnRight.Visibility = System.Windows.Visibility.Hidden;
            BtnWrong.Visibility = System.Windows.Visibility.Hidden;
            BtnUndo.Visibility = System.Windows.Visibility.Collapsed;
            BtnNeg.Visibility = System.Windows.Visibility.Hidden;
            BtnEnterScores.Visibility = System.Windows.Visibility.Hidden;
            BtnComputation.Visibility = System.Windows.Visibility.Hidden;
            BtnStartAnswerTimer.Visibility = System.Windows.Visibility.Hidden;
            BtnPlayQ.Visibility = System.Windows.Visibility.Hidden;
            BtnEndQ.Visibility = System.Windows.Visibility.Hidden;

            BtnRingInTest.Visibility = System.Windows.Visibility.Hidden;
            BtnEndRingInTest.Visibility = System.Windows.Visibility.Hidden;

            BtnTimeout.Visibility = System.Windows.Visibility.Hidden;
            BtnEditScores.Visibility = System.Windows.Visibility.Hidden;
            BtnEndMatch.Visibility = System.Windows.Visibility.Hidden;

            BtnEndTimeout.Visibility = System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Every transition goes through here: HideLayout, then the layout for mAppLogic.State. A
        /// state with no case is left at the base layout.
        /// </summary>
        public void UpdateGameLayout()
        {
            HideLayout();
            switch (mAppLogic.State)
            {
                case AppLogic.GameState.ST_MAIN_IDLE:
                    LayoutIdle();
                    break;
                case AppLogic.GameState.ST_RINGIN_TEST:
                    LayoutRingInTest();
                    break;
                case AppLogic.GameState.ST_RINGIN_TEST_BUZZED:
                    LayoutRingInTestBuzzed();
                    break;
                case AppLogic.GameState.ST_TOSSUP_IDLE:
                    LayoutTossUpIdle();
                    break;
                case AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED:
                    LayoutTossUpIdleBuzzed();
                    break;
                case AppLogic.GameState.ST_BONUS:
                    // false here means a fresh bonus: the deliberation clock is reset to the full
                    // time.
                    LayoutBonus(false);
                    break;
                case AppLogic.GameState.ST_BONUS_CORRECT:
                    LayoutBonusCorrect();
                    break;
                case AppLogic.GameState.ST_TEAM:
                    LayoutTeam();
                    break;
                case AppLogic.GameState.ST_TIMEOUT:
                    LayoutTimeout();
                    break;
                case AppLogic.GameState.ST_INDIVIDUAL:
                    LayoutIndividual();
                    break;
                case AppLogic.GameState.ST_LITE_TEAM:
                    LayoutLiteTeam();
                    break;
                case AppLogic.GameState.ST_LITE_INDIVIDUAL:
                    LayoutLiteIndividual();
                    break;
                case AppLogic.GameState.ST_MATCH_OVER:
                    LayoutMatchOver();
                    break;
            }
        }

        #region Main Idle
        /// <summary>
        /// The idle panel: pick a question type and play it, run a ring-in test, take a timeout if
        /// UseTimeouts is on, edit scores or end the match.
        /// </summary>
        private void LayoutIdle()
        {
            QuestionType.Visibility = System.Windows.Visibility.Visible;
            LblQuestionName.Visibility = System.Windows.Visibility.Visible;
            LblQuestionNum.Visibility = System.Windows.Visibility.Visible;
            BtnPlayQ.Visibility = System.Windows.Visibility.Visible;
            BtnRingInTest.Visibility = System.Windows.Visibility.Visible;
            if (mData.UseTimeouts)
            {
                BtnTimeout.Visibility = System.Windows.Visibility.Visible;
            }
            BtnEditScores.Visibility = System.Windows.Visibility.Visible;
            BtnEndMatch.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region Ring-In Test


        private void LayoutRingInTest()
        {
            BtnEndRingInTest.Visibility = System.Windows.Visibility.Visible;
        }

        private void LayoutRingInTestBuzzed()
        {
            // After a buzz in the test, Reset is offered to clear it.
            BtnEndRingInTest.Visibility = System.Windows.Visibility.Visible;
            BtnReset.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region Toss-Up
        /// <summary>
        /// Shows the ring-in clock on both windows, set to the full ring-in time. Nobody has rung
        /// in yet, so no scoring button is shown.
        /// </summary>
        private void LayoutTossUpIdle()
        {
            BtnEndQ.Visibility = System.Windows.Visibility.Visible;
            BtnStartTimer.Visibility = System.Windows.Visibility.Visible;
            GameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
            Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
            // Index 0 of the computation-time setting shows the Computation button.
            if (mData.TossuptimerComputationTimeIndex == 0)
            {
                BtnComputation.Visibility = System.Windows.Visibility.Visible;
            }
            BtnUndo.Visibility = System.Windows.Visibility.Visible;

            GameTimerRingIn.SetHeader("Ring-In Timer");
            Views.PublicWindow.gInstance.PubGameTimerRingIn.SetHeader("Ring-In Timer");
            GameTimerRingIn.ResetTimer(mData.TossuptimerRingInValue);
        }

        /// <summary>
        /// Someone has rung in: the scoring buttons are shown, and the clock keeps the time it
        /// was paused at.
        /// </summary>
        private void LayoutTossUpIdleBuzzed()
        {
            // The Power, Neg and answer-timer buttons appear only when their settings are at index
            // 0.
            BtnRight.Visibility = System.Windows.Visibility.Visible;
            BtnWrong.Visibility = System.Windows.Visibility.Visible;
            BtnReset.Visibility = System.Windows.Visibility.Visible;
            GameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
            Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
            BtnStartTimer.Visibility = System.Windows.Visibility.Visible;
            ChkEarly.Visibility = System.Windows.Visibility.Visible;
            if (mData.EarlyBonusIndex == 0)
            {
                BtnPower.Visibility = System.Windows.Visibility.Visible;
            }
            if (mData.WronganswerEarlyAnswerPenIndex == 0)
            {
                BtnNeg.Visibility = System.Windows.Visibility.Visible;
            }
            if (mData.TossuptimerTimedAnswerIndex == 0)
            {
                BtnStartAnswerTimer.Visibility = System.Windows.Visibility.Visible;
            }
            if (mData.TossuptimerComputationTimeIndex == 0)
            {
                BtnComputation.Visibility = System.Windows.Visibility.Visible;
            }
            BtnUndo.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region Bonus
        /// <summary>
        /// afterMiss is true right after a missed part in team mode: the buttons are shown again
        /// and a running deliberation keeps its time.
        /// </summary>
        private void LayoutBonus(bool afterMiss)
        {
            BtnRight.Visibility = System.Windows.Visibility.Visible;
            BtnWrong.Visibility = System.Windows.Visibility.Visible;
            BtnEndQ.Visibility = System.Windows.Visibility.Visible;
            LblBonusPart.Visibility = System.Windows.Visibility.Visible;
            Views.PublicWindow.gInstance.LblBonusPart.Visibility = System.Windows.Visibility.Visible;
            if (mData.BonusquestiontimerTimedAnswerIndex == 0)
            {
                BtnStartAnswerTimer.Visibility = System.Windows.Visibility.Visible;
            }
            BtnComputation.Visibility = System.Windows.Visibility.Visible;
            BtnUndo.Visibility = System.Windows.Visibility.Visible;

            if (mData.BonusquestiondelibDelibIndex == 0 && mGameState.bonusPartId == 0)
            {
                BtnStartTimer.Visibility = System.Windows.Visibility.Visible;
                GameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
                Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
                GameTimerRingIn.SetHeader("Deliberation Timer");
                Views.PublicWindow.gInstance.PubGameTimerRingIn.SetHeader("Deliberation Timer");
                // Only a fresh bonus resets the clock to BonusquestiondelibDelibValue.
                if (!afterMiss)
                {
                    GameTimerRingIn.ResetTimer(mData.BonusquestiondelibDelibValue);
                }
            }
        }

        /// <summary>
        /// A correctly answered bonus leaves only End Question.
        /// </summary>
        private void LayoutBonusCorrect()
        {
            BtnEndQ.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region Team
        /// <summary>
        /// The deliberation time was put on the clock by EnterDelibTimeWindow.
        /// </summary>
        private void LayoutTeam()
        {
            BtnStartTimer.Visibility = System.Windows.Visibility.Visible;
            GameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
            Views.PublicWindow.gInstance.PubGameTimerRingIn.Visibility = System.Windows.Visibility.Visible;
            BtnEndQ.Visibility = System.Windows.Visibility.Visible;

            // Team questions reuse the ring-in clock under a deliberation header. It is not reset
            // here, so the entered time stays.
            GameTimerRingIn.SetHeader("Deliberation Timer");
            Views.PublicWindow.gInstance.PubGameTimerRingIn.SetHeader("Deliberation Timer");
        }
        #endregion

        #region Timeout
        /// <summary>
        /// The caller sets the timeout's header, time and clock visibility.
        /// </summary>
        private void LayoutTimeout()
        {
            BtnEndTimeout.Visibility = System.Windows.Visibility.Visible;
            BtnStartTimer.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region Individual
        /// <summary>
        /// Individual and both lite states show only Reset.
        /// </summary>
        private void LayoutIndividual()
        {
            BtnReset.Visibility = System.Windows.Visibility.Visible;
        }

        private void LayoutLiteTeam()
        {
            BtnReset.Visibility = System.Windows.Visibility.Visible;
        }

        private void LayoutLiteIndividual()
        {
            BtnReset.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #region Match Over
        /// <summary>
        /// After the match, only Edit Scores is offered. Its handler skips the export because the
        /// state is ST_MATCH_OVER.
        /// </summary>
        private void LayoutMatchOver()
        {
            BtnEditScores.Visibility = System.Windows.Visibility.Visible;
        }
        #endregion

        #endregion

    }
}
