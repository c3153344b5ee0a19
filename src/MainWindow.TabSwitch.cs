/*
 * Handles selection changes on the main window's tab control, treating Tab2 as the play area and
 * Tab1 as the tab the confirmation text calls Setup. Moving to Tab1 asks for confirmation when
 * play has started or a timeout is running, puts the game logic back into its main idle state and
 * saves data; declining re-selects Tab2 instead. Moving to Tab2 rebuilds the play screen from the
 * settings in mData: question types, team or individual panels in this window and the mirrored
 * panels in PublicWindow.gInstance, starting scores, the game-state mode, and the round clock.
 * When Tab2 ends up unselected, mClockTicker is paused, and each pass that reaches the end
 * re-assigns AppLogic.gInstance.State to itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using Xceed.Wpf.Toolkit;

using ClosedXML;
using ClosedXML.Excel;

using QuizBowlMatch;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Views;
using TextBox = System.Windows.Controls.TextBox;
using Label = System.Windows.Controls.Label;
using ComboBox = System.Windows.Controls.ComboBox;
using Button = System.Windows.Controls.Button;
using Brushes = System.Windows.Media.Brushes;
using Point = System.Windows.Point;
using ContextMenu = System.Windows.Controls.ContextMenu;
using MenuItem = System.Windows.Controls.MenuItem;
using SaveFileDialog = Microsoft.Win32.SaveFileDialog;
using CheckBox = System.Windows.Controls.CheckBox;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        /// <summary>
        /// The Tab1 test and the Tab2 test are two separate ifs, not an if/else. After an accepted
        /// Tab1 branch, control falls through to the Tab2 test, which is now false, so the trailing
        /// else pauses the round clock as well. Any early return, whether from the guards, a
        /// declined dialog or the timeout check, skips both the clock pause and the final State
        /// re-assignment.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectionChanged can fire while the XAML is still loading and the tab control picks
            // its first item, before the named fields are connected. Returning while Tab2 is null
            // keeps every later line from dereferencing unconnected controls.
            if (Tab2 == null)
                return;

            // SelectionChanged is a bubbling routed event, so a selection change in any nested
            // selector inside the tabs also arrives here. Only events raised by the tab control
            // itself pass this check. Without it, a change such as setting a list's SelectedIndex
            // inside a tab would rerun the whole tab-switch logic.
            if (e.Source != sender)
                return;

            // mDidPlay latches to true the first time the play tab is shown, and nothing in this
            // handler clears it. Its only use here is to decide whether leaving for Tab1 needs a
            // confirmation, so a user who has never opened Tab2 can move around setup without
            // being asked.
            if( Tab2.IsSelected )
                mDidPlay = true;

            // Leaving play for Tab1 always ends with the game logic in ST_MAIN_IDLE and a SaveData
            // call, unless the user declines one of the dialogs below.
            if (Tab1.IsSelected)
            {
                // A running timeout is checked first and gets its own wording, because going to
                // setup would cancel it. The non-timeout path further down only asks when mDidPlay
                // is set.
                if (mAppLogic.State == AppLogic.GameState.ST_TIMEOUT)
                {
                    ConfirmWindow cw = new ConfirmWindow("Leaving play area during a timeout will cancel the timeout.  Is that ok?");
                    // ShowDialog returns a nullable bool, and only an explicit false counts as
                    // declining here. A true or null result carries on to cancel the timeout.
                    if (cw.ShowDialog() == false)
                    {
                        // Declining puts the user back on the play tab. If that re-selection
                        // raises SelectionChanged in turn, the nested call sees Tab2 selected with
                        // the state still ST_TIMEOUT and returns at the timeout check in the Tab2
                        // branch, so the play screen is not rebuilt and the timeout keeps running.
                        Tab2.IsSelected = true;
                        return;
                    }
                    // This goes through the State property, so whatever its setter does runs for
                    // the move out of the timeout. The data is then saved below, as on the
                    // non-timeout path.
                    mAppLogic.State = AppLogic.GameState.ST_MAIN_IDLE;
                }
                else
                {
                    // Any exception thrown while building or showing the confirmation is
                    // swallowed. The handler still sets ST_MAIN_IDLE and saves, exactly as if the
                    // user had confirmed.
                    try
                    {
                        // With no earlier visit to the play tab there is nothing active to end, so
                        // the move back to setup happens without a prompt.
                        if (mDidPlay)
                        {
                            ConfirmWindow cw = new ConfirmWindow("Return to Setup, ending any active question and stopping any active timer(s)?");
                            if (cw.ShowDialog() == false)
                            {
                                // Declining returns to the play tab. Unlike the timeout case, the
                                // state here is not ST_TIMEOUT. If re-selecting Tab2 raises
                                // SelectionChanged again, the nested call runs the full Tab2
                                // setup, including OnReset and the score and layout rebuild,
                                // before this call returns.
                                Tab2.IsSelected = true;
                                return;
                            }
                        }
                    }
                    catch { }
                    // This is reached when the user confirms, when no prompt was needed because
                    // mDidPlay is false, and when the dialog code threw. In each case the game
                    // leaves play mode through the State property.
                    mAppLogic.State = AppLogic.GameState.ST_MAIN_IDLE;
                }

                // Both Tab1 paths join here, so every accepted move to Tab1 persists data at the
                // moment play is left.
                mAppLogic.SaveData();
            }

            // The remainder rebuilds the play screen from the current settings. It runs on every
            // entry to Tab2, so changes made on the setup tab take effect on the next switch to
            // play.
            if (Tab2.IsSelected)
            {
                // Coming back to Tab2 while a timeout is active changes nothing. The return also
                // skips OnReset, the score reset, the clock check and the final State
                // re-assignment, so the timeout is left exactly as it was.
                if (mAppLogic.State == AppLogic.GameState.ST_TIMEOUT)
                    return;
                // With MRNumRoundsIndex at 0 the round-selection button is collapsed. Any other
                // index shows it.
                if (mData.MRNumRoundsIndex == 0)
                    BtnSelectRound.Visibility = Visibility.Collapsed;
                else
                    BtnSelectRound.Visibility = Visibility.Visible;

                // The question-type list is rebuilt from three flags in a fixed order: Toss-Up,
                // Bonus, Team. For example, with toss-ups off and both bonus and team questions
                // on, the list becomes Bonus, Team, and the line below selects Bonus.
                QuestionType.Items.Clear();
                if (mData.UseTossUpQuestions)
                    QuestionType.Items.Add("Toss-Up");
                if (mData.ActivateBonusQuestions)
                    QuestionType.Items.Add("Bonus");
                if (mData.TeamquestionActivateQuestion)
                    QuestionType.Items.Add("Team");
                // This selects the first type the settings allow, so the selection is always the
                // earliest enabled type in that fixed order, not the type selected before the
                // switch.
                QuestionType.SelectedIndex = 0;


                // This calls the reset handler directly with null sender and args, so OnReset runs
                // on each entry to the play tab.
                OnReset(null, null);


                // Duplicate slammer ids only produce a modal warning. The setup carries on after
                // the user closes it, with the duplicates still in place.
                if( mAppLogic.CheckForSlammerDupes() )
                {
                    WarnOk cw = new WarnOk("Duplicate Slammer Ids found in use.");
                    cw.ShowDialog();
                }

                // Scores are recalculated here for the teams in AppData.gInstance.TeamsData. The
                // same refresh runs again near the end over mData.TeamsData, after the starting
                // scores have been applied, and that pass also clears the queue positions.
                foreach (TeamData d in AppData.gInstance.TeamsData)
                {
                    d.RefreshTeamScore();
                }

                // RoundType 1 sets show2HalfRounds and RoundType 2 sets show3PointRounds. Any
                // other value touches neither. This switch only ever sets these flags to true and
                // never clears one left over from an earlier pass.
                switch (mData.RoundType)
                {
                    case 1:
                        mGameState.show2HalfRounds = true;
                        break;
                    case 2:
                        mGameState.show3PointRounds = true;
                        break;
                }


                // The selected-half label is blanked in this window and in the public window, so
                // both screens start the play session without a half shown.
                LblSelectedHalf.Content = "";
                PublicWindow.gInstance.LblSelectedHalf.Content = "";
                

                // This writes the mState member directly instead of the State property, so the
                // State setter's work is not run here. The layout is updated for idle first; the
                // State self-assignment at the end of the handler then runs the setter once with
                // whatever state this branch settles on.
                mAppLogic.mState = AppLogic.GameState.ST_MAIN_IDLE;
                UpdateGameLayout();

                // The ring-in timer is reset, and the start/stop label is refreshed right after so
                // its text matches the reset timer.
                GameTimerRingIn.ResetTimer(-1);
                UpdateStartStopTimerLabel();

                // Any teams queued from an earlier session are dropped, so queue order starts
                // empty on every entry to play. QueuePos values are zeroed later to match.
                mGameState.teamsInQueue.Clear();

                // When not Pro, the winner is marked as selected and State is re-assigned to its
                // own value so its setter runs with that flag set. SetWinner is then called with
                // zero and empty arguments.
                if (AppLogic.IsPro == false)
                {
                    AppLogic.mWinnerSelected = true;
                    AppLogic.gInstance.State = AppLogic.gInstance.State;
                    SetWinner(0, "", 0, false);
                }

                // pw is a shorthand for the public window, whose panels mirror the ones in this
                // window and are set up in step with them below.
                PublicWindow pw = PublicWindow.gInstance;
                if (mData.UseTeams) //standard team battle
                {
                        // All forty individual panels are collapsed in both windows, together with
                        // their enclosing sections, so nothing from an earlier individual-mode
                        // session stays on screen in team mode.
                        IndividualSection.Visibility = Visibility.Collapsed;
                        PublicWindow.gInstance.IndividualSection.Visibility = Visibility.Collapsed;
                        Individual1.Visibility = Visibility.Collapsed;
                        Individual2.Visibility = Visibility.Collapsed;
                        Individual3.Visibility = Visibility.Collapsed;
                        Individual4.Visibility = Visibility.Collapsed;
                        Individual5.Visibility = Visibility.Collapsed;
                        Individual6.Visibility = Visibility.Collapsed;
                        Individual7.Visibility = Visibility.Collapsed;
                        Individual8.Visibility = Visibility.Collapsed;
                        Individual9.Visibility = Visibility.Collapsed;
                        Individual10.Visibility = Visibility.Collapsed;
                        Individual11.Visibility = Visibility.Collapsed;
                        Individual12.Visibility = Visibility.Collapsed;
                        Individual13.Visibility = Visibility.Collapsed;
                        Individual14.Visibility = Visibility.Collapsed;
                        Individual15.Visibility = Visibility.Collapsed;
                        Individual16.Visibility = Visibility.Collapsed;
                        Individual17.Visibility = Visibility.Collapsed;
                        Individual18.Visibility = Visibility.Collapsed;
                        Individual19.Visibility = Visibility.Collapsed;
                        Individual20.Visibility = Visibility.Collapsed;
                        Individual21.Visibility = Visibility.Collapsed;
                        Individual22.Visibility = Visibility.Collapsed;
                        Individual23.Visibility = Visibility.Collapsed;
                        Individual24.Visibility = Visibility.Collapsed;
                        Individual25.Visibility = Visibility.Collapsed;
                        Individual26.Visibility = Visibility.Collapsed;
                        Individual27.Visibility = Visibility.Collapsed;
                        Individual28.Visibility = Visibility.Collapsed;
                        Individual29.Visibility = Visibility.Collapsed;
                        Individual30.Visibility = Visibility.Collapsed;
                        Individual31.Visibility = Visibility.Collapsed;
                        Individual32.Visibility = Visibility.Collapsed;
                        Individual33.Visibility = Visibility.Collapsed;
                        Individual34.Visibility = Visibility.Collapsed;
                        Individual35.Visibility = Visibility.Collapsed;
                        Individual36.Visibility = Visibility.Collapsed;
                        Individual37.Visibility = Visibility.Collapsed;
                        Individual38.Visibility = Visibility.Collapsed;
                        Individual39.Visibility = Visibility.Collapsed;
                        Individual40.Visibility = Visibility.Collapsed;

                        // The public window gets the same forty collapses as this window. This
                        // keeps the two displays in agreement after a switch from individual mode.
                        pw.Individual1.Visibility = Visibility.Collapsed;
                        pw.Individual2.Visibility = Visibility.Collapsed;
                        pw.Individual3.Visibility = Visibility.Collapsed;
                        pw.Individual4.Visibility = Visibility.Collapsed;
                        pw.Individual5.Visibility = Visibility.Collapsed;
                        pw.Individual6.Visibility = Visibility.Collapsed;
                        pw.Individual7.Visibility = Visibility.Collapsed;
                        pw.Individual8.Visibility = Visibility.Collapsed;
                        pw.Individual9.Visibility = Visibility.Collapsed;
                        pw.Individual10.Visibility = Visibility.Collapsed;
                        pw.Individual11.Visibility = Visibility.Collapsed;
                        pw.Individual12.Visibility = Visibility.Collapsed;
                        pw.Individual13.Visibility = Visibility.Collapsed;
                        pw.Individual14.Visibility = Visibility.Collapsed;
                        pw.Individual15.Visibility = Visibility.Collapsed;
                        pw.Individual16.Visibility = Visibility.Collapsed;
                        pw.Individual17.Visibility = Visibility.Collapsed;
                        pw.Individual18.Visibility = Visibility.Collapsed;
                        pw.Individual19.Visibility = Visibility.Collapsed;
                        pw.Individual20.Visibility = Visibility.Collapsed;
                        pw.Individual21.Visibility = Visibility.Collapsed;
                        pw.Individual22.Visibility = Visibility.Collapsed;
                        pw.Individual23.Visibility = Visibility.Collapsed;
                        pw.Individual24.Visibility = Visibility.Collapsed;
                        pw.Individual25.Visibility = Visibility.Collapsed;
                        pw.Individual26.Visibility = Visibility.Collapsed;
                        pw.Individual27.Visibility = Visibility.Collapsed;
                        pw.Individual28.Visibility = Visibility.Collapsed;
                        pw.Individual29.Visibility = Visibility.Collapsed;
                        pw.Individual30.Visibility = Visibility.Collapsed;
                        pw.Individual31.Visibility = Visibility.Collapsed;
                        pw.Individual32.Visibility = Visibility.Collapsed;
                        pw.Individual33.Visibility = Visibility.Collapsed;
                        pw.Individual34.Visibility = Visibility.Collapsed;
                        pw.Individual35.Visibility = Visibility.Collapsed;
                        pw.Individual36.Visibility = Visibility.Collapsed;
                        pw.Individual37.Visibility = Visibility.Collapsed;
                        pw.Individual38.Visibility = Visibility.Collapsed;
                        pw.Individual39.Visibility = Visibility.Collapsed;
                        pw.Individual40.Visibility = Visibility.Collapsed;

                        // Teams 0 and 1 are always reset to the configured starting score. Teams 2
                        // and up are reset only when the team count below includes them.
                        mAppLogic.GetTeamData(0).TeamScore = mData.StartingScore;
                        mAppLogic.GetTeamData(1).TeamScore = mData.StartingScore;

                        // Answer timers start hidden for each team and for the shared Data object.
                        // Hiding them on entry means a timer left showing from an earlier session
                        // does not carry over.
                        mAppLogic.GetTeamData(0).ShowAnswerTimer = Visibility.Hidden;
                        mAppLogic.GetTeamData(1).ShowAnswerTimer = Visibility.Hidden;
                        mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                        // Each team panel in this window is bound to its TeamData, so score and
                        // timer changes made through mAppLogic show up through the panel's
                        // bindings.
                        Team1.DataContext = mAppLogic.GetTeamData(0);
                        Team2.DataContext = mAppLogic.GetTeamData(1);

                        // The public window's first two team panels are bound through setter
                        // methods. Teams 3 to 10 below are bound by setting DataContext on
                        // pw.TeamNp directly.
                        pw.SetTeam1DataContext( mAppLogic.GetTeamData(0) );
                        pw.SetTeam2DataContext( mAppLogic.GetTeamData(1) );

                        // ScoreManager gets each team's initial score from the matching
                        // TeamNInitScore field on AppData.gInstance, separately from the TeamScore
                        // set from StartingScore above.
                        ScoreManager.Instance.SetInitScore(0, AppData.gInstance.Team1InitScore);
                        ScoreManager.Instance.SetInitScore(1, AppData.gInstance.Team2InitScore);

                        // NumTeamsDropDownIndex k means 2 + k teams. The block guarded by "> k -
                        // 1" configures team index k + 1. For example, index 3 passes the > 0, > 1
                        // and > 2 tests and sets up team indexes 2, 3 and 4, giving five teams.
                        // Index 8 passes all eight tests and gives ten. Teams beyond the count
                        // keep their old data and bindings but are hidden below.
                        if (mData.NumTeamsDropDownIndex > 0)
                        {
                            // Each added team gets the same treatment as the first two: starting
                            // score, hidden answer timer, binding in both windows, and an initial
                            // score in ScoreManager.
                            mAppLogic.GetTeamData(2).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(2).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team3.DataContext = mAppLogic.GetTeamData(2);
                            pw.Team3p.DataContext = mAppLogic.GetTeamData(2);
                            ScoreManager.Instance.SetInitScore(2, AppData.gInstance.Team3InitScore);
                        }
                        if (mData.NumTeamsDropDownIndex > 1)
                        {
                            mAppLogic.GetTeamData(3).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(3).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team4.DataContext = mAppLogic.GetTeamData(3);
                            pw.Team4p.DataContext = mAppLogic.GetTeamData(3);
                            ScoreManager.Instance.SetInitScore(3, AppData.gInstance.Team4InitScore);
                        }
                        if (mData.NumTeamsDropDownIndex > 2)
                        {
                            mAppLogic.GetTeamData(4).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(4).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team5.DataContext = mAppLogic.GetTeamData(4);
                            pw.Team5p.DataContext = mAppLogic.GetTeamData(4);
                            ScoreManager.Instance.SetInitScore(4, AppData.gInstance.Team5InitScore);
                        }
                        if (mData.NumTeamsDropDownIndex > 3)
                        {
                            mAppLogic.GetTeamData(5).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(5).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team6.DataContext = mAppLogic.GetTeamData(5);
                            pw.Team6p.DataContext = mAppLogic.GetTeamData(5);
                            ScoreManager.Instance.SetInitScore(5, AppData.gInstance.Team6InitScore);
                        }
                        if (mData.NumTeamsDropDownIndex > 4)
                        {
                            mAppLogic.GetTeamData(6).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(6).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team7.DataContext = mAppLogic.GetTeamData(6);
                            pw.Team7p.DataContext = mAppLogic.GetTeamData(6);
                            ScoreManager.Instance.SetInitScore(6, AppData.gInstance.Team7InitScore);
                        }
                        if (mData.NumTeamsDropDownIndex > 5)
                        {
                            mAppLogic.GetTeamData(7).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(7).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team8.DataContext = mAppLogic.GetTeamData(7);
                            pw.Team8p.DataContext = mAppLogic.GetTeamData(7);
                            ScoreManager.Instance.SetInitScore(7, AppData.gInstance.Team8InitScore);
                        }
                        if (mData.NumTeamsDropDownIndex > 6)
                        {
                            mAppLogic.GetTeamData(8).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(8).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team9.DataContext = mAppLogic.GetTeamData(8);
                            pw.Team9p.DataContext = mAppLogic.GetTeamData(8);
                            ScoreManager.Instance.SetInitScore(8, AppData.gInstance.Team9InitScore);
                        }
                        if (mData.NumTeamsDropDownIndex > 7)
                        {
                            mAppLogic.GetTeamData(9).TeamScore = mData.StartingScore;
                            mAppLogic.GetTeamData(9).ShowAnswerTimer = Visibility.Hidden;
                            mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;

                            Team10.DataContext = mAppLogic.GetTeamData(9);
                            pw.Team10p.DataContext = mAppLogic.GetTeamData(9);
                            ScoreManager.Instance.SetInitScore(9, AppData.gInstance.Team10InitScore);
                        }





                        // Visibility is first reset to the two-team default and then widened by
                        // the same thresholds as the data setup. This order makes a lower team
                        // count than last time hide the extra panels.
                        Team1.Visibility = Visibility.Visible;
                        Team2.Visibility = Visibility.Visible;
                        Team3.Visibility = Visibility.Collapsed;
                        Team4.Visibility = Visibility.Collapsed;
                        Team5.Visibility = Visibility.Collapsed;
                        Team6.Visibility = Visibility.Collapsed;
                        Team7.Visibility = Visibility.Collapsed;
                        Team8.Visibility = Visibility.Collapsed;
                        Team9.Visibility = Visibility.Collapsed;
                        Team10.Visibility = Visibility.Collapsed;

                        // In the public window, unused team panels are Hidden rather than
                        // Collapsed, so they keep their layout space there, while in this window
                        // Collapsed removes them from the layout entirely.
                        pw.Team1p.Visibility = Visibility.Visible;
                        pw.Team2p.Visibility = Visibility.Visible;
                        pw.Team3p.Visibility = Visibility.Hidden;
                        pw.Team4p.Visibility = Visibility.Hidden;
                        pw.Team5p.Visibility = Visibility.Hidden;
                        pw.Team6p.Visibility = Visibility.Hidden;
                        pw.Team7p.Visibility = Visibility.Hidden;
                        pw.Team8p.Visibility = Visibility.Hidden;
                        pw.Team9p.Visibility = Visibility.Hidden;
                        pw.Team10p.Visibility = Visibility.Hidden;

                        // These thresholds match the data setup above, so a panel is shown only if
                        // its TeamData was reset and bound in this pass. For example, index 1
                        // shows Team3 and Team4 in both windows.
                        if (mData.NumTeamsDropDownIndex > 0)
                        {
                            Team3.Visibility = Visibility.Visible;
                            pw.Team3p.Visibility = Visibility.Visible;
                        }
                        if (mData.NumTeamsDropDownIndex > 1)
                        {
                            Team4.Visibility = Visibility.Visible;
                            pw.Team4p.Visibility = Visibility.Visible;
                        }
                        if (mData.NumTeamsDropDownIndex > 2)
                        {
                            Team5.Visibility = Visibility.Visible;
                            pw.Team5p.Visibility = Visibility.Visible;
                        }
                        if (mData.NumTeamsDropDownIndex > 3)
                        {
                            Team6.Visibility = Visibility.Visible;
                            pw.Team6p.Visibility = Visibility.Visible;
                        }
                        if (mData.NumTeamsDropDownIndex > 4)
                        {
                            Team7.Visibility = Visibility.Visible;
                            pw.Team7p.Visibility = Visibility.Visible;
                        }
                        if (mData.NumTeamsDropDownIndex > 5)
                        {
                            Team8.Visibility = Visibility.Visible;
                            pw.Team8p.Visibility = Visibility.Visible;
                        }
                        if (mData.NumTeamsDropDownIndex > 6)
                        {
                            Team9.Visibility = Visibility.Visible;
                            pw.Team9p.Visibility = Visibility.Visible;
                        }
                        if (mData.NumTeamsDropDownIndex > 7)
                        {
                            Team10.Visibility = Visibility.Visible;
                            pw.Team10p.Visibility = Visibility.Visible;
                        }

                        // WeLostFocus runs on all ten panels in both windows, including the hidden
                        // ones, so none of them keeps a focused look from earlier use.
                        Team1.WeLostFocus();
                        Team2.WeLostFocus();
                        Team3.WeLostFocus();
                        Team4.WeLostFocus();
                        Team5.WeLostFocus();
                        Team6.WeLostFocus();
                        Team7.WeLostFocus();
                        Team8.WeLostFocus();
                        Team9.WeLostFocus();
                        Team10.WeLostFocus();

                        pw.Team1p.WeLostFocus();
                        pw.Team2p.WeLostFocus();
                        pw.Team3p.WeLostFocus();
                        pw.Team4p.WeLostFocus();
                        pw.Team5p.WeLostFocus();
                        pw.Team6p.WeLostFocus();
                        pw.Team7p.WeLostFocus();
                        pw.Team8p.WeLostFocus();
                        pw.Team9p.WeLostFocus();
                        pw.Team10p.WeLostFocus();

                        // Each panel is refreshed after its data context, visibility and focus
                        // state are set, so what it draws reflects the values just assigned.
                        Team1.Refresh();
                        Team2.Refresh();
                        Team3.Refresh();
                        Team4.Refresh();
                        Team5.Refresh();
                        Team6.Refresh();
                        Team7.Refresh();
                        Team8.Refresh();
                        Team9.Refresh();
                        Team10.Refresh();

                        pw.Team1p.Refresh();
                        pw.Team2p.Refresh();
                        pw.Team3p.Refresh();
                        pw.Team4p.Refresh();
                        pw.Team5p.Refresh();
                        pw.Team6p.Refresh();
                        pw.Team7p.Refresh();
                        pw.Team8p.Refresh();
                        pw.Team9p.Refresh();
                        pw.Team10p.Refresh();

                        // Each public-window team panel is marked as public, which keeps the two
                        // sets of otherwise identical panels apart.
                        pw.Team1p.IsPublic(true);
                        pw.Team2p.IsPublic(true);
                        pw.Team3p.IsPublic(true);
                        pw.Team4p.IsPublic(true);
                        pw.Team5p.IsPublic(true);
                        pw.Team6p.IsPublic(true);
                        pw.Team7p.IsPublic(true);
                        pw.Team8p.IsPublic(true);
                        pw.Team9p.IsPublic(true);
                        pw.Team10p.IsPublic(true);
                      
                        // Positions are recalculated only after every team's score and visibility
                        // are final.
                        RefreshPositions();

                        // The lite team mode replaces the idle state written earlier, and the
                        // layout is updated a second time to match the new state.
                        if (AppLogic.IsPro == false)
                        {
                            mAppLogic.mState = AppLogic.GameState.ST_LITE_TEAM;
                            UpdateGameLayout();
                        }
                }
                else    // individual
                {
                        // In individual mode, focus handling runs on the window itself instead of
                        // on the team panels, which are collapsed right after.
                        WeLostFocus();
                        IndividualSection.Visibility = Visibility.Visible;
                        PublicWindow.gInstance.IndividualSection.Visibility = Visibility.Visible;
                        // The team panels are Collapsed in both windows here, unlike team mode,
                        // where unused public panels are only Hidden.
                        Team1.Visibility = Visibility.Collapsed;
                        Team2.Visibility = Visibility.Collapsed;
                        Team3.Visibility = Visibility.Collapsed;
                        Team4.Visibility = Visibility.Collapsed;
                        Team5.Visibility = Visibility.Collapsed;
                        Team6.Visibility = Visibility.Collapsed;
                        Team7.Visibility = Visibility.Collapsed;
                        Team8.Visibility = Visibility.Collapsed;
                        Team9.Visibility = Visibility.Collapsed;
                        Team10.Visibility = Visibility.Collapsed;

                        pw.Team1p.Visibility = Visibility.Collapsed;
                        pw.Team2p.Visibility = Visibility.Collapsed;
                        pw.Team3p.Visibility = Visibility.Collapsed;
                        pw.Team4p.Visibility = Visibility.Collapsed;
                        pw.Team5p.Visibility = Visibility.Collapsed;
                        pw.Team6p.Visibility = Visibility.Collapsed;
                        pw.Team7p.Visibility = Visibility.Collapsed;
                        pw.Team8p.Visibility = Visibility.Collapsed;
                        pw.Team9p.Visibility = Visibility.Collapsed;
                        pw.Team10p.Visibility = Visibility.Collapsed;

                        // All forty individual panels are collapsed before any are shown. If the
                        // player count has dropped since the last visit, the panels above the new
                        // count stay hidden instead of lingering.
                        Individual1.Visibility = Visibility.Collapsed;
                        Individual2.Visibility = Visibility.Collapsed;
                        Individual3.Visibility = Visibility.Collapsed;
                        Individual4.Visibility = Visibility.Collapsed;
                        Individual5.Visibility = Visibility.Collapsed;
                        Individual6.Visibility = Visibility.Collapsed;
                        Individual7.Visibility = Visibility.Collapsed;
                        Individual8.Visibility = Visibility.Collapsed;
                        Individual9.Visibility = Visibility.Collapsed;
                        Individual10.Visibility = Visibility.Collapsed;
                        Individual11.Visibility = Visibility.Collapsed;
                        Individual12.Visibility = Visibility.Collapsed;
                        Individual13.Visibility = Visibility.Collapsed;
                        Individual14.Visibility = Visibility.Collapsed;
                        Individual15.Visibility = Visibility.Collapsed;
                        Individual16.Visibility = Visibility.Collapsed;
                        Individual17.Visibility = Visibility.Collapsed;
                        Individual18.Visibility = Visibility.Collapsed;
                        Individual19.Visibility = Visibility.Collapsed;
                        Individual20.Visibility = Visibility.Collapsed;
                        Individual21.Visibility = Visibility.Collapsed;
                        Individual22.Visibility = Visibility.Collapsed;
                        Individual23.Visibility = Visibility.Collapsed;
                        Individual24.Visibility = Visibility.Collapsed;
                        Individual25.Visibility = Visibility.Collapsed;
                        Individual26.Visibility = Visibility.Collapsed;
                        Individual27.Visibility = Visibility.Collapsed;
                        Individual28.Visibility = Visibility.Collapsed;
                        Individual29.Visibility = Visibility.Collapsed;
                        Individual30.Visibility = Visibility.Collapsed;
                        Individual31.Visibility = Visibility.Collapsed;
                        Individual32.Visibility = Visibility.Collapsed;
                        Individual33.Visibility = Visibility.Collapsed;
                        Individual34.Visibility = Visibility.Collapsed;
                        Individual35.Visibility = Visibility.Collapsed;
                        Individual36.Visibility = Visibility.Collapsed;
                        Individual37.Visibility = Visibility.Collapsed;
                        Individual38.Visibility = Visibility.Collapsed;
                        Individual39.Visibility = Visibility.Collapsed;
                        Individual40.Visibility = Visibility.Collapsed;



                        pw.Individual1.Visibility = Visibility.Collapsed;
                        pw.Individual2.Visibility = Visibility.Collapsed;
                        pw.Individual3.Visibility = Visibility.Collapsed;
                        pw.Individual4.Visibility = Visibility.Collapsed;
                        pw.Individual5.Visibility = Visibility.Collapsed;
                        pw.Individual6.Visibility = Visibility.Collapsed;
                        pw.Individual7.Visibility = Visibility.Collapsed;
                        pw.Individual8.Visibility = Visibility.Collapsed;
                        pw.Individual9.Visibility = Visibility.Collapsed;
                        pw.Individual10.Visibility = Visibility.Collapsed;
                        pw.Individual11.Visibility = Visibility.Collapsed;
                        pw.Individual12.Visibility = Visibility.Collapsed;
                        pw.Individual13.Visibility = Visibility.Collapsed;
                        pw.Individual14.Visibility = Visibility.Collapsed;
                        pw.Individual15.Visibility = Visibility.Collapsed;
                        pw.Individual16.Visibility = Visibility.Collapsed;
                        pw.Individual17.Visibility = Visibility.Collapsed;
                        pw.Individual18.Visibility = Visibility.Collapsed;
                        pw.Individual19.Visibility = Visibility.Collapsed;
                        pw.Individual20.Visibility = Visibility.Collapsed;
                        pw.Individual21.Visibility = Visibility.Collapsed;
                        pw.Individual22.Visibility = Visibility.Collapsed;
                        pw.Individual23.Visibility = Visibility.Collapsed;
                        pw.Individual24.Visibility = Visibility.Collapsed;
                        pw.Individual25.Visibility = Visibility.Collapsed;
                        pw.Individual26.Visibility = Visibility.Collapsed;
                        pw.Individual27.Visibility = Visibility.Collapsed;
                        pw.Individual28.Visibility = Visibility.Collapsed;
                        pw.Individual29.Visibility = Visibility.Collapsed;
                        pw.Individual30.Visibility = Visibility.Collapsed;
                        pw.Individual31.Visibility = Visibility.Collapsed;
                        pw.Individual32.Visibility = Visibility.Collapsed;
                        pw.Individual33.Visibility = Visibility.Collapsed;
                        pw.Individual34.Visibility = Visibility.Collapsed;
                        pw.Individual35.Visibility = Visibility.Collapsed;
                        pw.Individual36.Visibility = Visibility.Collapsed;
                        pw.Individual37.Visibility = Visibility.Collapsed;
                        pw.Individual38.Visibility = Visibility.Collapsed;
                        pw.Individual39.Visibility = Visibility.Collapsed;
                        pw.Individual40.Visibility = Visibility.Collapsed;


                        // Panel n is bound to mPersons[n-1] when NumPlayersIndividual exceeds n-1.
                        // For example, with 12 players, Individual1 to Individual12 are bound to
                        // mPersons[0] to mPersons[11], and Individual13 onward keep whatever
                        // context they had. mPersons must hold at least as many entries as the
                        // count, up to 40, or the indexing throws. Counts above 40 only bind the
                        // forty panels that exist.
                        if (mData.NumPlayersIndividual > 0)
                        {
                            Individual1.DataContext = mData.IndividualsData.mPersons[0];
                        }
                        if (mData.NumPlayersIndividual > 1)
                        {
                            Individual2.DataContext = mData.IndividualsData.mPersons[1];
                        }
                        if (mData.NumPlayersIndividual > 2)
                        {
                            Individual3.DataContext = mData.IndividualsData.mPersons[2];
                        }
                        if (mData.NumPlayersIndividual > 3)
                        {
                            Individual4.DataContext = mData.IndividualsData.mPersons[3];
                        }
                        if (mData.NumPlayersIndividual > 4)
                        {
                            Individual5.DataContext = mData.IndividualsData.mPersons[4];
                        }
                        if (mData.NumPlayersIndividual > 5)
                        {
                            Individual6.DataContext = mData.IndividualsData.mPersons[5];
                        }
                        if (mData.NumPlayersIndividual > 6)
                        {
                            Individual7.DataContext = mData.IndividualsData.mPersons[6];
                        }
                        if (mData.NumPlayersIndividual > 7)
                        {
                            Individual8.DataContext = mData.IndividualsData.mPersons[7];
                        }
                        if (mData.NumPlayersIndividual > 8)
                        {
                            Individual9.DataContext = mData.IndividualsData.mPersons[8];
                        }
                        if (mData.NumPlayersIndividual > 9)
                        {
                            Individual10.DataContext = mData.IndividualsData.mPersons[9];
                        }

                        if (mData.NumPlayersIndividual > 10)
                        {
                            Individual11.DataContext = mData.IndividualsData.mPersons[10];
                        }
                        if (mData.NumPlayersIndividual > 11)
                        {
                            Individual12.DataContext = mData.IndividualsData.mPersons[11];
                        }
                        if (mData.NumPlayersIndividual > 12)
                        {
                            Individual13.DataContext = mData.IndividualsData.mPersons[12];
                        }
                        if (mData.NumPlayersIndividual > 13)
                        {
                            Individual14.DataContext = mData.IndividualsData.mPersons[13];
                        }
                        if (mData.NumPlayersIndividual > 14)
                        {
                            Individual15.DataContext = mData.IndividualsData.mPersons[14];
                        }
                        if (mData.NumPlayersIndividual > 15)
                        {
                            Individual16.DataContext = mData.IndividualsData.mPersons[15];
                        }
                        if (mData.NumPlayersIndividual > 16)
                        {
                            Individual17.DataContext = mData.IndividualsData.mPersons[16];
                        }
                        if (mData.NumPlayersIndividual > 17)
                        {
                            Individual18.DataContext = mData.IndividualsData.mPersons[17];
                        }
                        if (mData.NumPlayersIndividual > 18)
                        {
                            Individual19.DataContext = mData.IndividualsData.mPersons[18];
                        }
                        if (mData.NumPlayersIndividual > 19)
                        {
                            Individual20.DataContext = mData.IndividualsData.mPersons[19];
                        }
                        if (mData.NumPlayersIndividual > 20)
                        {
                            Individual21.DataContext = mData.IndividualsData.mPersons[20];
                        }
                        if (mData.NumPlayersIndividual > 21)
                        {
                            Individual22.DataContext = mData.IndividualsData.mPersons[21];
                        }
                        if (mData.NumPlayersIndividual > 22)
                        {
                            Individual23.DataContext = mData.IndividualsData.mPersons[22];
                        }
                        if (mData.NumPlayersIndividual > 23)
                        {
                            Individual24.DataContext = mData.IndividualsData.mPersons[23];
                        }
                        if (mData.NumPlayersIndividual > 24)
                        {
                            Individual25.DataContext = mData.IndividualsData.mPersons[24];
                        }
                        if (mData.NumPlayersIndividual > 25)
                        {
                            Individual26.DataContext = mData.IndividualsData.mPersons[25];
                        }
                        if (mData.NumPlayersIndividual > 26)
                        {
                            Individual27.DataContext = mData.IndividualsData.mPersons[26];
                        }
                        if (mData.NumPlayersIndividual > 27)
                        {
                            Individual28.DataContext = mData.IndividualsData.mPersons[27];
                        }
                        if (mData.NumPlayersIndividual > 28)
                        {
                            Individual29.DataContext = mData.IndividualsData.mPersons[28];
                        }
                        if (mData.NumPlayersIndividual > 29)
                        {
                            Individual30.DataContext = mData.IndividualsData.mPersons[29];
                        }
                        if (mData.NumPlayersIndividual > 30)
                        {
                            Individual31.DataContext = mData.IndividualsData.mPersons[30];
                        }
                        if (mData.NumPlayersIndividual > 31)
                        {
                            Individual32.DataContext = mData.IndividualsData.mPersons[31];
                        }
                        if (mData.NumPlayersIndividual > 32)
                        {
                            Individual33.DataContext = mData.IndividualsData.mPersons[32];
                        }
                        if (mData.NumPlayersIndividual > 33)
                        {
                            Individual34.DataContext = mData.IndividualsData.mPersons[33];
                        }

                        if (mData.NumPlayersIndividual > 34)
                        {
                            Individual35.DataContext = mData.IndividualsData.mPersons[34];
                        }
                        if (mData.NumPlayersIndividual > 35)
                        {
                            Individual36.DataContext = mData.IndividualsData.mPersons[35];
                        }
                        if (mData.NumPlayersIndividual > 36)
                        {
                            Individual37.DataContext = mData.IndividualsData.mPersons[36];
                        }
                        if (mData.NumPlayersIndividual > 37)
                        {
                            Individual38.DataContext = mData.IndividualsData.mPersons[37];
                        }
                        if (mData.NumPlayersIndividual > 38)
                        {
                            Individual39.DataContext = mData.IndividualsData.mPersons[38];
                        }
                        if (mData.NumPlayersIndividual > 39)
                        {
                            Individual40.DataContext = mData.IndividualsData.mPersons[39];
                        }




                        // The public window's panels are bound to the same person objects by the
                        // same thresholds, so both screens show the same people in the same slots.
                        if (mData.NumPlayersIndividual > 0)
                        {
                            pw.Individual1.DataContext = mData.IndividualsData.mPersons[0];
                        }
                        if (mData.NumPlayersIndividual > 1)
                        {
                            pw.Individual2.DataContext = mData.IndividualsData.mPersons[1];
                        }
                        if (mData.NumPlayersIndividual > 2)
                        {
                            pw.Individual3.DataContext = mData.IndividualsData.mPersons[2];
                        }
                        if (mData.NumPlayersIndividual > 3)
                        {
                            pw.Individual4.DataContext = mData.IndividualsData.mPersons[3];
                        }
                        if (mData.NumPlayersIndividual > 4)
                        {
                            pw.Individual5.DataContext = mData.IndividualsData.mPersons[4];
                        }
                        if (mData.NumPlayersIndividual > 5)
                        {
                            pw.Individual6.DataContext = mData.IndividualsData.mPersons[5];
                        }
                        if (mData.NumPlayersIndividual > 6)
                        {
                            pw.Individual7.DataContext = mData.IndividualsData.mPersons[6];
                        }
                        if (mData.NumPlayersIndividual > 7)
                        {
                            pw.Individual8.DataContext = mData.IndividualsData.mPersons[7];
                        }
                        if (mData.NumPlayersIndividual > 8)
                        {
                            pw.Individual9.DataContext = mData.IndividualsData.mPersons[8];
                        }
                        if (mData.NumPlayersIndividual > 9)
                        {
                            pw.Individual10.DataContext = mData.IndividualsData.mPersons[9];
                        }

                        if (mData.NumPlayersIndividual > 10)
                        {
                            pw.Individual11.DataContext = mData.IndividualsData.mPersons[10];
                        }
                        if (mData.NumPlayersIndividual > 11)
                        {
                            pw.Individual12.DataContext = mData.IndividualsData.mPersons[11];
                        }
                        if (mData.NumPlayersIndividual > 12)
                        {
                            pw.Individual13.DataContext = mData.IndividualsData.mPersons[12];
                        }
                        if (mData.NumPlayersIndividual > 13)
                        {
                            pw.Individual14.DataContext = mData.IndividualsData.mPersons[13];
                        }
                        if (mData.NumPlayersIndividual > 14)
                        {
                            pw.Individual15.DataContext = mData.IndividualsData.mPersons[14];
                        }
                        if (mData.NumPlayersIndividual > 15)
                        {
                            pw.Individual16.DataContext = mData.IndividualsData.mPersons[15];
                        }
                        if (mData.NumPlayersIndividual > 16)
                        {
                            pw.Individual17.DataContext = mData.IndividualsData.mPersons[16];
                        }
                        if (mData.NumPlayersIndividual > 17)
                        {
                            pw.Individual18.DataContext = mData.IndividualsData.mPersons[17];
                        }
                        if (mData.NumPlayersIndividual > 18)
                        {
                            pw.Individual19.DataContext = mData.IndividualsData.mPersons[18];
                        }
                        if (mData.NumPlayersIndividual > 19)
                        {
                            pw.Individual20.DataContext = mData.IndividualsData.mPersons[19];
                        }
                        if (mData.NumPlayersIndividual > 20)
                        {
                            pw.Individual21.DataContext = mData.IndividualsData.mPersons[20];
                        }
                        if (mData.NumPlayersIndividual > 21)
                        {
                            pw.Individual22.DataContext = mData.IndividualsData.mPersons[21];
                        }
                        if (mData.NumPlayersIndividual > 22)
                        {
                            pw.Individual23.DataContext = mData.IndividualsData.mPersons[22];
                        }
                        if (mData.NumPlayersIndividual > 23)
                        {
                            pw.Individual24.DataContext = mData.IndividualsData.mPersons[23];
                        }
                        if (mData.NumPlayersIndividual > 24)
                        {
                            pw.Individual25.DataContext = mData.IndividualsData.mPersons[24];
                        }
                        if (mData.NumPlayersIndividual > 25)
                        {
                            pw.Individual26.DataContext = mData.IndividualsData.mPersons[25];
                        }
                        if (mData.NumPlayersIndividual > 26)
                        {
                            pw.Individual27.DataContext = mData.IndividualsData.mPersons[26];
                        }
                        if (mData.NumPlayersIndividual > 27)
                        {
                            pw.Individual28.DataContext = mData.IndividualsData.mPersons[27];
                        }
                        if (mData.NumPlayersIndividual > 28)
                        {
                            pw.Individual29.DataContext = mData.IndividualsData.mPersons[28];
                        }
                        if (mData.NumPlayersIndividual > 29)
                        {
                            pw.Individual30.DataContext = mData.IndividualsData.mPersons[29];
                        }
                        if (mData.NumPlayersIndividual > 30)
                        {
                            pw.Individual31.DataContext = mData.IndividualsData.mPersons[30];
                        }
                        if (mData.NumPlayersIndividual > 31)
                        {
                            pw.Individual32.DataContext = mData.IndividualsData.mPersons[31];
                        }
                        if (mData.NumPlayersIndividual > 32)
                        {
                            pw.Individual33.DataContext = mData.IndividualsData.mPersons[32];
                        }
                        if (mData.NumPlayersIndividual > 33)
                        {
                            pw.Individual34.DataContext = mData.IndividualsData.mPersons[33];
                        }

                        if (mData.NumPlayersIndividual > 34)
                        {
                            pw.Individual35.DataContext = mData.IndividualsData.mPersons[34];
                        }
                        if (mData.NumPlayersIndividual > 35)
                        {
                            pw.Individual36.DataContext = mData.IndividualsData.mPersons[35];
                        }
                        if (mData.NumPlayersIndividual > 36)
                        {
                            pw.Individual37.DataContext = mData.IndividualsData.mPersons[36];
                        }
                        if (mData.NumPlayersIndividual > 37)
                        {
                            pw.Individual38.DataContext = mData.IndividualsData.mPersons[37];
                        }
                        if (mData.NumPlayersIndividual > 38)
                        {
                            pw.Individual39.DataContext = mData.IndividualsData.mPersons[38];
                        }
                        if (mData.NumPlayersIndividual > 39)
                        {
                            pw.Individual40.DataContext = mData.IndividualsData.mPersons[39];
                        }




                        // The thresholds that chose which panels to bind now choose which to show,
                        // so a visible panel always has a person from this pass behind it.
                        if (mData.NumPlayersIndividual > 0)
                        {
                            Individual1.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 1)
                        {
                            Individual2.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 2)
                        {
                            Individual3.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 3)
                        {
                            Individual4.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 4)
                        {
                            Individual5.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 5)
                        {
                            Individual6.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 6)
                        {
                            Individual7.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 7)
                        {
                            Individual8.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 8)
                        {
                            Individual9.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 9)
                        {
                            Individual10.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 10)
                        {
                            Individual11.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 11)
                        {
                            Individual12.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 12)
                        {
                            Individual13.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 13)
                        {
                            Individual14.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 14)
                        {
                            Individual15.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 15)
                        {
                            Individual16.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 16)
                        {
                            Individual17.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 17)
                        {
                            Individual18.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 18)
                        {
                            Individual19.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 19)
                        {
                            Individual20.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 20)
                        {
                            Individual21.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 21)
                        {
                            Individual22.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 22)
                        {
                            Individual23.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 23)
                        {
                            Individual24.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 24)
                        {
                            Individual25.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 25)
                        {
                            Individual26.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 26)
                        {
                            Individual27.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 27)
                        {
                            Individual28.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 28)
                        {
                            Individual29.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 29)
                        {
                            Individual30.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 30)
                        {
                            Individual31.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 31)
                        {
                            Individual32.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 32)
                        {
                            Individual33.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 33)
                        {
                            Individual34.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 34)
                        {
                            Individual35.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 35)
                        {
                            Individual36.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 36)
                        {
                            Individual37.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 37)
                        {
                            Individual38.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 38)
                        {
                            Individual39.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 39)
                        {
                            Individual40.Visibility = Visibility.Visible;
                        }





                        // The public panels are shown by the same thresholds, completing the
                        // mirror of this window's individual section.
                        if (mData.NumPlayersIndividual > 0)
                        {
                            pw.Individual1.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 1)
                        {
                            pw.Individual2.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 2)
                        {
                            pw.Individual3.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 3)
                        {
                            pw.Individual4.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 4)
                        {
                            pw.Individual5.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 5)
                        {
                            pw.Individual6.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 6)
                        {
                            pw.Individual7.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 7)
                        {
                            pw.Individual8.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 8)
                        {
                            pw.Individual9.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 9)
                        {
                            pw.Individual10.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 10)
                        {
                            pw.Individual11.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 11)
                        {
                            pw.Individual12.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 12)
                        {
                            pw.Individual13.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 13)
                        {
                            pw.Individual14.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 14)
                        {
                            pw.Individual15.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 15)
                        {
                            pw.Individual16.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 16)
                        {
                            pw.Individual17.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 17)
                        {
                            pw.Individual18.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 18)
                        {
                            pw.Individual19.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 19)
                        {
                            pw.Individual20.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 20)
                        {
                            pw.Individual21.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 21)
                        {
                            pw.Individual22.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 22)
                        {
                            pw.Individual23.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 23)
                        {
                            pw.Individual24.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 24)
                        {
                            pw.Individual25.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 25)
                        {
                            pw.Individual26.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 26)
                        {
                            pw.Individual27.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 27)
                        {
                            pw.Individual28.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 28)
                        {
                            pw.Individual29.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 29)
                        {
                            pw.Individual30.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 30)
                        {
                            pw.Individual31.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 31)
                        {
                            pw.Individual32.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 32)
                        {
                            pw.Individual33.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 33)
                        {
                            pw.Individual34.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 34)
                        {
                            pw.Individual35.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 35)
                        {
                            pw.Individual36.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 36)
                        {
                            pw.Individual37.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 37)
                        {
                            pw.Individual38.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 38)
                        {
                            pw.Individual39.Visibility = Visibility.Visible;
                        }
                        if (mData.NumPlayersIndividual > 39)
                        {
                            pw.Individual40.Visibility = Visibility.Visible;
                        }





                        // The individual state replaces the idle state written at the top of the
                        // branch, using the lite variant when not Pro.
                        if (AppLogic.IsPro == false)
                        {
                            mAppLogic.mState = AppLogic.GameState.ST_LITE_INDIVIDUAL;
                        }
                        else
                        {
                            mAppLogic.mState = AppLogic.GameState.ST_INDIVIDUAL;
                        }
                        // The layout is updated again so it matches the individual state just
                        // chosen instead of the earlier idle one.
                        UpdateGameLayout();
                }

                

                // Both the team and the individual paths reach this clock check. The setup clock
                // text is converted to seconds and compared with the ticker's total. The prompt
                // appears only when the two differ and RoundTimerDropDownIndex is 0. For example,
                // if the text gives 300 seconds while the ticker holds 240, the user is offered a
                // reset. Any other timer option skips the check entirely.
                int seconds = ClockToSec(TxtClock.Text);
                if (seconds != mClockTicker.GetTotalTime() && mData.RoundTimerDropDownIndex == 0)
                {
                    // Only a true result applies the new time. Declining or closing the dialog
                    // leaves the ticker and both displays at their current time.
                    ResetTimerWindow rw = new ResetTimerWindow("Reset time remaining to " + TxtClock.Text + "?");
                    if (rw.ShowDialog() == true)
                    {
                        // The seconds are converted again from the same text and then pushed to
                        // the ticker and to both timer displays, so all three agree.
                        seconds = ClockToSec(TxtClock.Text);
                        mClockTicker.SetTotalTime(seconds);
                        GameTimer.RefreshTime(seconds, false);

                        // The public game timer gets the same seconds, so the audience display
                        // matches the operator's timer after a reset.
                        pw.PubGameTimer.RefreshTime(seconds, false);
                    }
                }



                // After the starting scores are set, every team's score is recalculated and its
                // queue position cleared, in line with the queue emptied earlier.
                foreach (TeamData d in mData.TeamsData)
                {
                    d.RefreshTeamScore();
                    d.QueuePos = 0;
                }

                // With no questions recorded yet, the End Match button is hidden. This check only
                // hides it and never makes it visible again when questions exist.
                if( ScoreManager.Instance.GetNumQuestions() <= 0 )
                {
                    BtnEndMatch.Visibility      = Visibility.Hidden;
                }



                // The game state is reset before the question id is calculated, and the question
                // number is refreshed only after that calculation, so the display reflects the id
                // worked out from the reset state.
                mGameState.Reset();
                CalcQuestionId();
                RefreshQuestionNumber();
            }
            else
                mClockTicker.Pause();

            // Assigning State to its own value makes the property setter run with the state this
            // pass settled on. Paths that write mState directly above depend on this line, and
            // early returns skip it.
            AppLogic.gInstance.State = AppLogic.gInstance.State;
        }
    }
}
