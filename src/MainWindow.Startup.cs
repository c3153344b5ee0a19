/*
 * Builds and wires the main operator window at startup, and runs its live ring-in flow. The
 * constructor registers the window as the shared instance, loads data through AppLogic and
 * AppData, and runs the registration and match-settings dialogs. It then shows the team,
 * player-slot and roster controls that match the configured team and player counts. Keyboard
 * shortcuts are routed to the same click handlers the buttons use, chosen by the current AppLogic
 * game state. SetWinner records a ring-in, which can queue sounds, start answer timers and move a
 * test or toss-up state to its buzzed form; OnReset and ResetExceptForTeams move it back, and
 * mGameState carries question data between these calls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using System.ComponentModel;
using QuizBowlMatch.Views;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Model;
using System.Media;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Per-question record shared by the handlers below. SetWinner writes the winning team,
        /// ring-in team, player name, potential points and penalty, and reads bonusChance. OnReset
        /// reads bonusPartId, and ImportUpdateQuestionNum sets questionId.
        /// </summary>
        public GameState mGameState = new GameState();

        /// <summary>
        /// Setup order matters here. The static instance is set first, and the data context is
        /// assigned before InitializeComponent so XAML bindings resolve against AppData as the
        /// window loads. Clock events are hooked before AppLogic.Startup. The team and roster
        /// controls are synced only after the registration and match-settings dialogs close, since
        /// both are modal and block this constructor.
        /// </summary>
        public MainWindow()
        {
            // Set before anything else, so code later in this constructor that goes through
            // MainWindow.gInstance reaches this window.
            gInstance = this;
            mSndPlayer = new SoundPlayer();
            mAppLogic = new AppLogic();
            // The name embeds the launch time as year-month-day-hour-minute-second, so each launch
            // writes a separate results workbook unless two start within the same second.
            AppLogic.mResultsFilename = "Results-" + String.Format("{0:yyyy-MM-dd-HH-mm-ss}", DateTime.Now) + ".xlsx";

            mClockTicker = mAppLogic.GetGameClock();
            mData = AppData.gInstance;
            this.DataContext = mData;
            InitializeComponent();
            MainWindowBackground.DataContext = mData;
            UpdateTitle();

            // Silly fix to make sure that SoundPlayer is loaded and ready for ringin sounds.
            try
            {
                // Any failure here, such as the file being absent from the application path, is
                // swallowed so startup continues without it.
                SoundPlayer player = new SoundPlayer(AppLogic.gInstance.GetAppPath() + "empty.wav");
                player.Play();
            }
            catch
            {

            }

            // Setup event handlers
            mAppLogic.GetRingInClock().mTick += RingInTick;
            // Like the tick handler above, this and the game clock's expiry are hooked before
            // AppLogic.Startup runs, so events raised from then on reach this window.
            mAppLogic.GetRingInClock().mTimeExpired += RingInExpired;
            mClockTicker.mTimeExpired += TimeExpired;


            // Handle command line arguments
            mAppLogic.Startup();
            // Runs after Startup so the controls reflect whatever data Startup loaded.
            ConvertDataToInterface();

            // Default reset button to 'unused'
            BtnReset.Background = Brushes.LightGray;

            // In order to catch Alt-key button presses, need to have a PreviewKeyDown event.
            PreviewKeyDown += new System.Windows.Input.KeyEventHandler(OnButtonKeyDown);

            // do we want public or private ip
            Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Slam-In\Settings");
            // mShowingPub ends true only when the key exists and its IP value is present with the
            // exact text True. A missing key, a missing value or any other text leaves it false.
            if (key != null)
            {
                Object storedValue = key.GetValue("IP");
                mShowingPub = storedValue != null && storedValue.ToString() == "True";
                key.Close();
            }
            else
            {
                mShowingPub = false;
            }


            // Called after mShowingPub is settled, so the labels follow the public or private
            // choice just read.
            UpdateIpLabels();

            if (mAppLogic.CheckMachineKey() == false)
            {
                RegistrationWindow rw = new RegistrationWindow();
                // Only an explicit false result stops startup. Shutdown does not end this
                // constructor, so the return is what keeps the remaining setup from running.
                if (rw.ShowDialog() == false)
                {
                    // Shutdown the app
                    System.Windows.Application.Current.Shutdown();
                    return;
                }
            }

            // gInstance was assigned at the top of this constructor, so this refreshes the title
            // again once registration has been handled.
            if (MainWindow.gInstance != null)
            {
                MainWindow.gInstance.UpdateTitle();
            }

            // The public window may not exist yet at this point, hence the null check before
            // refreshing its title.
            if (QuizBowlMatch.Views.PublicWindow.gInstance != null)
            {
                QuizBowlMatch.Views.PublicWindow.gInstance.UpdateTitle();
            }

            // OnProChange is called on every team AppLogic reports, however many teams the
            // drop-down shows.
            for (int team = 0; team < AppLogic.gInstance.GetNumTeams(); team++)
            {
                AppLogic.gInstance.GetTeamData(team).OnProChange();
            }

            // Refresh the logo in case we got here via cmd line
            AppData.gInstance.UpdateLogo();

            // Show match setup dialog.
            MatchSettingsOptions dlg = new MatchSettingsOptions();
            // The dialog is modal, so the team and player syncing below runs only after it closes,
            // whatever its result.
            if (dlg.ShowDialog() == true)
            {
                switch (dlg.mMatchId)
                {
                    case 0:
                        break;
                    case 1:
                        break;
                    case 2:
                        break;
                    case 3:
                        break;
                }
            }

            // Handle team individuals
            for (int i = 0; i < 40; i++)
            {
                // Pairs each index 0 through 39 with the same index.
                SyncIndividualPlayer(i, i);
            }
            // Teams 0 and 1 are always synced, and each further team k+2 is synced when
            // NumTeamsDropDownIndex exceeds k. For example, an index of 3 syncs teams 0 through 5.
            // That is index plus two teams, the same count the ring-in loops use.
            SyncTeamUi(0);
            SyncTeamUi(1);
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 0)
            {
                SyncTeamUi(2);
            }
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 1)
            {
                SyncTeamUi(3);
            }
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 2)
            {
                SyncTeamUi(4);
            }
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 3)
            {
                SyncTeamUi(5);
            }
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 4)
            {
                SyncTeamUi(6);
            }
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 5)
            {
                SyncTeamUi(7);
            }
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 6)
            {
                SyncTeamUi(8);
            }
            if (AppLogic.gInstance.Data.NumTeamsDropDownIndex > 7)
            {
                SyncTeamUi(9);
            }

            SyncIndividuals();

            // Select players in roster
            int playersPerTeam = mAppLogic.Data.PlayersPerTeamDropDownIndex + 1;

            Team1Spot2Group.Visibility = Visibility.Collapsed;
            Team1Spot3Group.Visibility = Visibility.Collapsed;
            Team1Spot4Group.Visibility = Visibility.Collapsed;
            Team1Spot5Group.Visibility = Visibility.Collapsed;

            Team2Spot2Group.Visibility = Visibility.Collapsed;
            Team2Spot3Group.Visibility = Visibility.Collapsed;
            Team2Spot4Group.Visibility = Visibility.Collapsed;
            Team2Spot5Group.Visibility = Visibility.Collapsed;

            Team3Spot2Group.Visibility = Visibility.Collapsed;
            Team3Spot3Group.Visibility = Visibility.Collapsed;
            Team3Spot4Group.Visibility = Visibility.Collapsed;
            Team3Spot5Group.Visibility = Visibility.Collapsed;

            Team4Spot2Group.Visibility = Visibility.Collapsed;
            Team4Spot3Group.Visibility = Visibility.Collapsed;
            Team4Spot4Group.Visibility = Visibility.Collapsed;
            Team4Spot5Group.Visibility = Visibility.Collapsed;

            Team5Spot2Group.Visibility = Visibility.Collapsed;
            Team5Spot3Group.Visibility = Visibility.Collapsed;
            Team5Spot4Group.Visibility = Visibility.Collapsed;
            Team5Spot5Group.Visibility = Visibility.Collapsed;

            Team6Spot2Group.Visibility = Visibility.Collapsed;
            Team6Spot3Group.Visibility = Visibility.Collapsed;
            Team6Spot4Group.Visibility = Visibility.Collapsed;
            Team6Spot5Group.Visibility = Visibility.Collapsed;

            Team7Spot2Group.Visibility = Visibility.Collapsed;
            Team7Spot3Group.Visibility = Visibility.Collapsed;
            Team7Spot4Group.Visibility = Visibility.Collapsed;
            Team7Spot5Group.Visibility = Visibility.Collapsed;

            Team8Spot2Group.Visibility = Visibility.Collapsed;
            Team8Spot3Group.Visibility = Visibility.Collapsed;
            Team8Spot4Group.Visibility = Visibility.Collapsed;
            Team8Spot5Group.Visibility = Visibility.Collapsed;

            Team9Spot2Group.Visibility = Visibility.Collapsed;
            Team9Spot3Group.Visibility = Visibility.Collapsed;
            Team9Spot4Group.Visibility = Visibility.Collapsed;
            Team9Spot5Group.Visibility = Visibility.Collapsed;

            Team10Spot2Group.Visibility = Visibility.Collapsed;
            Team10Spot3Group.Visibility = Visibility.Collapsed;
            Team10Spot4Group.Visibility = Visibility.Collapsed;
            Team10Spot5Group.Visibility = Visibility.Collapsed;

            if (playersPerTeam > 1)
            {
                Team1Spot2Group.Visibility = Visibility.Visible;
                Team2Spot2Group.Visibility = Visibility.Visible;
                Team3Spot2Group.Visibility = Visibility.Visible;
                Team4Spot2Group.Visibility = Visibility.Visible;
                Team5Spot2Group.Visibility = Visibility.Visible;
                Team6Spot2Group.Visibility = Visibility.Visible;
                Team7Spot2Group.Visibility = Visibility.Visible;
                Team8Spot2Group.Visibility = Visibility.Visible;
                Team9Spot2Group.Visibility = Visibility.Visible;
                Team10Spot2Group.Visibility = Visibility.Visible;
            }
            if (playersPerTeam > 2)
            {
                Team1Spot3Group.Visibility = Visibility.Visible;
                Team2Spot3Group.Visibility = Visibility.Visible;
                Team3Spot3Group.Visibility = Visibility.Visible;
                Team4Spot3Group.Visibility = Visibility.Visible;
                Team5Spot3Group.Visibility = Visibility.Visible;
                Team6Spot3Group.Visibility = Visibility.Visible;
                Team7Spot3Group.Visibility = Visibility.Visible;
                Team8Spot3Group.Visibility = Visibility.Visible;
                Team9Spot3Group.Visibility = Visibility.Visible;
                Team10Spot3Group.Visibility = Visibility.Visible;
            }
            if (playersPerTeam > 3)
            {
                Team1Spot4Group.Visibility = Visibility.Visible;
                Team2Spot4Group.Visibility = Visibility.Visible;
                Team3Spot4Group.Visibility = Visibility.Visible;
                Team4Spot4Group.Visibility = Visibility.Visible;
                Team5Spot4Group.Visibility = Visibility.Visible;
                Team6Spot4Group.Visibility = Visibility.Visible;
                Team7Spot4Group.Visibility = Visibility.Visible;
                Team8Spot4Group.Visibility = Visibility.Visible;
                Team9Spot4Group.Visibility = Visibility.Visible;
                Team10Spot4Group.Visibility = Visibility.Visible;
            }
            if (playersPerTeam > 4)
            {
                Team1Spot5Group.Visibility = Visibility.Visible;
                Team2Spot5Group.Visibility = Visibility.Visible;
                Team3Spot5Group.Visibility = Visibility.Visible;
                Team4Spot5Group.Visibility = Visibility.Visible;
                Team5Spot5Group.Visibility = Visibility.Visible;
                Team6Spot5Group.Visibility = Visibility.Visible;
                Team7Spot5Group.Visibility = Visibility.Visible;
                Team8Spot5Group.Visibility = Visibility.Visible;
                Team9Spot5Group.Visibility = Visibility.Visible;
                Team10Spot5Group.Visibility = Visibility.Visible;
            }

            // Team N's selector starts on roster entry N-1, so the ten teams open on distinct
            // rosters.
            Team1RosterSelector.SelectedIndex = 0;
            Team2RosterSelector.SelectedIndex = 1;
            Team3RosterSelector.SelectedIndex = 2;
            Team4RosterSelector.SelectedIndex = 3;
            Team5RosterSelector.SelectedIndex = 4;
            Team6RosterSelector.SelectedIndex = 5;
            Team7RosterSelector.SelectedIndex = 6;
            Team8RosterSelector.SelectedIndex = 7;
            Team9RosterSelector.SelectedIndex = 8;
            Team10RosterSelector.SelectedIndex = 9;

            // force update of labels and combo boxes
            Team1Selector_SelectionChanged(null, null);
            // Setting SelectedIndex to the value it already holds raises no SelectionChanged, so
            // each handler is also called directly, like the Team1 call above. The handlers get
            // null sender and arguments and must not rely on them.
            Team2Selector_SelectionChanged(null, null);
            Team3Selector_SelectionChanged(null, null);
            Team4Selector_SelectionChanged(null, null);
            Team5Selector_SelectionChanged(null, null);
            Team6Selector_SelectionChanged(null, null);
            Team7Selector_SelectionChanged(null, null);
            Team8Selector_SelectionChanged(null, null);
            Team9Selector_SelectionChanged(null, null);
            Team10Selector_SelectionChanged(null, null);
        }

        /// <summary>
        /// Runs on the tunnelling PreviewKeyDown, so it sees keys before the focused control does.
        /// Space is always marked handled. Other shortcuts act only while Tab2 is selected and, in
        /// team mode, only when no team control is in edit mode, so typed text is not taken as
        /// commands. Each shortcut calls the matching button's click handler with null arguments,
        /// gated on that button being visible.
        /// </summary>
        void OnButtonKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Space)
            {
                // Honestly this seems rediculous. But pressing the spacebar
                // will 'click' the last clicked button which will cause this
                // function to get called over and over until the spacebar
                // is released.
                e.Handled = true;
            }

            // Do not allow tabindex changes
            if (Tab2.IsSelected == false)
                return;

            if (mData.UseTeams == true)
            {
                if ((Team1.IsEditable() == true) ||
                    (Team2.IsEditable() == true) ||
                    (Team3.IsEditable() == true) ||
                    (Team4.IsEditable() == true) ||
                    (Team5.IsEditable() == true) ||
                    (Team6.IsEditable() == true) ||
                    (Team7.IsEditable() == true) ||
                    (Team8.IsEditable() == true) ||
                    (Team9.IsEditable() == true) ||
                    (Team10.IsEditable() == true))
                {
                    // Leaves the key to the control being edited.
                    return;
                }
            }

            // Check for '+' key.
            if ((e.Key == System.Windows.Input.Key.OemPlus) && (BtnRight.IsVisible == true))
            {
                // Invoke 'right' answer button
                BtnRight_Click(null, null);
            }

            // Check for '-' key.
            if ((e.Key == System.Windows.Input.Key.OemMinus) && (BtnWrong.IsVisible == true))
            {
                // Invoke 'wrong' answer button
                BtnWrong_Click(null, null);
            }

            // Check for 'p' key.
            if ((e.Key == System.Windows.Input.Key.P) && (BtnPower.IsVisible == true))
            {
                // Invoke 'powerrprompt' answer button
                BtnPower_Click(null, null);
            }

            // Check for 'n' key.
            if ((e.Key == System.Windows.Input.Key.N) && (BtnNeg.IsVisible == true))
            {
                // Invoke 'negprompt' answer button
                BtnNeg_Click(null, null);
            }

            // End Delib : 'End'
            if ((e.Key == System.Windows.Input.Key.End) && (BtnEndDelib.Visibility == Visibility.Visible))
            {
                BtnEndDelib_Click(null, null);
            }

            // Mimic clicking the 'right' button : NumPad add
            if ((e.Key == System.Windows.Input.Key.Add) && (BtnRight.Visibility == Visibility.Visible))
            {
                // The numeric keypad keys check the button's own Visibility property. The
                // main-keyboard plus and minus above check IsVisible, which also turns false when
                // a parent is hidden or the window is not shown.
                BtnRight_Click(null, null);
            }

            // Mimic clicking the 'wrong' button : NumPad subtract
            if ((e.Key == System.Windows.Input.Key.Subtract) && (BtnWrong.Visibility == Visibility.Visible))
            {
                BtnWrong_Click(null, null);
            }

            // Timers
            if (e.Key == System.Windows.Input.Key.Space)
            {
                // Space acts by game state. Test and individual states reset, then fall through.
                // Main idle plays the question, then falls through. Toss-up, bonus and team states
                // start the timer or enter scores, then return. Any state that falls through,
                // including states not listed, ends with ring-ins reopened below.
                AppLogic.GameState state = mAppLogic.mState;

                switch (state)
                {
                    case AppLogic.GameState.ST_RINGIN_TEST:
                    case AppLogic.GameState.ST_RINGIN_TEST_BUZZED:
                    case AppLogic.GameState.ST_INDIVIDUAL:
                    case AppLogic.GameState.ST_LITE_INDIVIDUAL:
                        // Space : reset the system for ringins
                        OnReset(null, null);
                        break;
                    case AppLogic.GameState.ST_MAIN_IDLE:
                        // Play question 
                        BtnPlayQ_Click(null, null);
                        break;
                    case AppLogic.GameState.ST_TOSSUP_IDLE:
                    case AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED:
                        // Start the timer!
                        BtnStartTimer_Click(null, null);
                        return;
                    case AppLogic.GameState.ST_BONUS:
                        // Start the timer!
                        BtnStartTimer_Click(null, null);
                        return;
                    case AppLogic.GameState.ST_TEAM:
                        // Start the timer!
                        if (BtnStartTimer.IsVisible == true)
                        {
                            BtnStartTimer_Click(null, null);
                        }
                        else if (BtnEnterScores.IsVisible == true)
                        {
                            // If we are on the score screen, enter the scores
                            BtnEnterScores_Click(null, null);
                        }
                        // In team state, Space starts the timer if that button is visible,
                        // otherwise enters scores if that button is, otherwise does nothing; it
                        // never reopens ring-ins.
                        return;
                }

                // Enable ringins
                mAppLogic.ResetWinner();
                // Covers NumTeamsDropDownIndex + 2 teams, so index 0 means two teams, 0 and 1.
                for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
                {
                    mAppLogic.GetTeamData(i).AllowedToRingIn = true;
                    mAppLogic.GetTeamData(i).WinnerChanged();
                    mAppLogic.GetTeamData(i).ShowAnswerTimer = Visibility.Hidden;
                    mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;
                }

                return;
            }

            if (e.Key == System.Windows.Input.Key.Escape)
            {
                // 'Esc' : End Q behaviors
                AppLogic.GameState state = mAppLogic.mState;

                // Escape acts only in these states. ST_TOSSUP_IDLE_BUZZED is not listed, so Esc
                // does nothing once a toss-up has been buzzed.
                switch (state)
                {
                    case AppLogic.GameState.ST_RINGIN_TEST:
                    case AppLogic.GameState.ST_RINGIN_TEST_BUZZED:
                        // Mimic clicking end ringin test
                        BtnEndRingInTest_Click(null, null);
                        break;
                    case AppLogic.GameState.ST_TOSSUP_IDLE:
                    case AppLogic.GameState.ST_BONUS:
                    case AppLogic.GameState.ST_TEAM:
                        // Mimic clicking end Q or end bonus Q
                        BtnEndQ_Click(null, null);
                        break;
                    default:
                        break;
                }

                return;
            }
        }

        private void Window_Activated(object sender, EventArgs e)
        {
            // Clears the reset hint that SetWinner and SetFakeWinner put in the status label
            // whenever the window becomes active.
            LblStatus.Content = "";
        }



        /// <summary>
        /// Full ring-in reset. It clears the winner and resets the ring-in clock unless a bonus
        /// part is under way. It stops the answer timers and reopens ring-ins for shown teams and
        /// all individual players. It clears time expiry and steps a buzzed test or toss-up state
        /// back to its unbuzzed form.
        /// </summary>
        private void OnReset(object sender, RoutedEventArgs e)
        {
            mAppLogic.ResetWinner();

            // With bonusPartId above zero, the ring-in clock keeps its current value across the
            // reset.
            if (mGameState.bonusPartId <= 0)
            {
                GameTimerRingIn.ResetTimer(-1);
                UpdateStartStopTimerLabel();
            }

            // Loops over every team AppLogic reports. Per-team controls exist only for indices 0
            // to 9, so higher indices only have their data flags cleared.
            for (int i = 0; i < mAppLogic.GetNumTeams(); i++)
            {
                PublicWindow.gInstance.PubGameAnswerTimer.StopAnswerTimer();

                GameAnswerTimer.StopAnswerTimer();
                if (i == 0) Team1.StopAnswerTimer();
                if (i == 1) Team2.StopAnswerTimer();
                if (i == 2) Team3.StopAnswerTimer();
                if (i == 3) Team4.StopAnswerTimer();
                if (i == 4) Team5.StopAnswerTimer();
                if (i == 5) Team6.StopAnswerTimer();
                if (i == 6) Team7.StopAnswerTimer();
                if (i == 7) Team8.StopAnswerTimer();
                if (i == 8) Team9.StopAnswerTimer();
                if (i == 9) Team10.StopAnswerTimer();
                mAppLogic.GetTeamData(i).ShowAnswerTimer = Visibility.Hidden;
                mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;
                mAppLogic.GetTeamData(i).InBonusQuestion = false;
            }
            // Only the teams the drop-down shows, index plus two, are reopened for ring-in, while
            // the loop above covers every team AppLogic reports.
            for (int i = 0; i < mData.NumTeamsDropDownIndex + 2; i++)
            {
                mAppLogic.GetTeamData(i).AllowedToRingIn = true;
                mAppLogic.GetTeamData(i).WinnerChanged();
                mAppLogic.GetTeamData(i).ShowAnswerTimer = Visibility.Hidden;
                mAppLogic.Data.ShowAnswerTimer = Visibility.Hidden;
            }
            // Individual players 0 to NumPlayersIndividual - 1 are reopened as well, whatever the
            // team mode.
            for (int i = 0; i < mData.NumPlayersIndividual; i++)
            {
                mAppLogic.GetPersonsData(i).AllowedToRingIn = true;
                mAppLogic.GetPersonsData(i).WinnerChanged();
            }

            // Clear timeexpired if applicable
            AppLogic.mTimeExpired = false;
            // Change to appropriate state
            if (mAppLogic.State == AppLogic.GameState.ST_RINGIN_TEST_BUZZED)
            {
                mAppLogic.State = AppLogic.GameState.ST_RINGIN_TEST;
            }
            if (mAppLogic.State == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED)
            {
                mAppLogic.State = AppLogic.GameState.ST_TOSSUP_IDLE;
            }

            // Layout is redrawn after the state change so the buttons match the unbuzzed state.
            UpdateGameLayout();

            // Assigning State to itself runs its setter again without changing the value, the same
            // device SetFakeWinner uses.
            AppLogic.gInstance.State = AppLogic.gInstance.State;
        }

        /// <summary>
        /// Clears the winner, time expiry and buzzed state like OnReset, but leaves timers, team
        /// and player ring-in flags and the layout as they are.
        /// </summary>
        private void ResetExceptForTeams()
        {
            mAppLogic.ResetWinner();

            // Clear timeexpired if applicable
            AppLogic.mTimeExpired = false;
            // Change to appropriate state
            if (mAppLogic.State == AppLogic.GameState.ST_RINGIN_TEST_BUZZED)
            {
                mAppLogic.State = AppLogic.GameState.ST_RINGIN_TEST;
            }
            if (mAppLogic.State == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED)
            {
                mAppLogic.State = AppLogic.GameState.ST_TOSSUP_IDLE;
            }
        }

        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Ends the whole application rather than only this window, so other windows such as
            // the public display close with it.
            System.Windows.Application.Current.Shutdown();
        }

        public bool IsEarly()
        {
            return (true);
        }

        /// <summary>
        /// UI half of clearing a winner. The reset button goes back to gray with the default style,
        /// the status text is cleared, and the public window is told to reset too.
        /// PublicWindow.gInstance must already exist when this is called.
        /// </summary>
        public void ResetWinner()
        {
            BtnReset.Background = Brushes.LightGray;
            BtnReset.Style = Resources["MyButtonStyle"] as Style;
            LblStatus.Content = "";
            QuizBowlMatch.Views.PublicWindow.gInstance.ResetWinner();
        }

        /// <summary>
        /// Shows the winner state without any team. It sets the winner flag, reruns the State
        /// setter, turns the reset button red and shows the reset hint. It plays no sound, marks no
        /// team or player and starts no timers.
        /// </summary>
        public void SetFakeWinner()
        {
            AppLogic.mWinnerSelected = true;
            AppLogic.gInstance.State = AppLogic.gInstance.State; // trigger rev change
            BtnReset.Background = Brushes.Red;
            BtnReset.Style = Resources["MyButtonStyleRed"] as Style;
            LblStatus.Content = "Click the RESET button or press the Spacebar to clear the system for ring-in.";
            PublicWindow.gInstance.Winner();
        }

        /// <summary>
        /// Records a ring-in by team, or by the individual player with that index when UseTeams is
        /// false. playerName picks the player-specific sound file and is stored as the winning
        /// player; playerId only numbers the fallback sound. With playSound false, no sound is
        /// queued.
        /// </summary>
        public void SetWinner(int team, string playerName, int playerId, bool playSound = true)
        {
            bool bStartedTimedAnswer = false;
            int nAnswerTime = mData.TossuptimerTimedAnswerValue;

            BtnReset.Background = Brushes.Red;
            BtnReset.Style = Resources["MyButtonStyleRed"] as Style;
            LblStatus.Content = "Click the RESET button or press the Spacebar to clear the system for ring-in.";
            PublicWindow.gInstance.Winner();
            ChkEarly.IsChecked = false;

            // If manual ringin test is off, then early
            if ((mData.TossuptimerEarlyRingInDetIndex == 0)
                && AppLogic.gInstance.Data.TossuptimerAutoDetectRinginIndex == 0
                && !mAppLogic.GetRingInClock().IsRunning())
            {
                // Marked early only when both detection indices are 0 and the buzz arrives while
                // the ring-in clock is not running.
                ChkEarly.IsChecked = true;
            }

            // Handle sounds
            try {
                if (playSound == true)
                {
                    if (mData.SndStandard == true)
                    {
                        // The standard sound is queued only for SndPlaybackOn 0 or 2. The file is
                        // numbered from one, so team index 2 queues Sounds/Standard 3.wav.
                        if (mData.SndPlaybackOn == 0 || mData.SndPlaybackOn == 2)
                        {
                            gPendingSounds.Add("Sounds/Standard " + (team + 1) + ".wav");
                        }
                    }

                    if (mData.SndTeamSpecific == true)
                    {
                        // Paths are relative, so File.Exists checks them against the current
                        // working directory. A file named after the team is preferred; otherwise
                        // the numbered one is queued without a check, e.g. index 2 falls back to
                        // Sounds/Teams/Team3.wav.
                        if (System.IO.File.Exists("Sounds/Teams/" + mAppLogic.GetTeamData(team).Name + ".wav"))
                        {
                            gPendingSounds.Add("Sounds/Teams/" + mAppLogic.GetTeamData(team).Name + ".wav");
                        }
                        else
                        {
                            gPendingSounds.Add("Sounds/Teams/Team" + (team + 1) + ".wav");
                        }
                    }

                    if (mData.SndPlayerSpecific == true)
                    {
                        // Same rule for players: a file named after playerName if present,
                        // otherwise PlayerN with N = playerId + 1.
                        if (System.IO.File.Exists("Sounds/Players/" + playerName + ".wav"))
                        {
                            gPendingSounds.Add("Sounds/Players/" + playerName + ".wav");
                        }
                        else
                        {

                            gPendingSounds.Add("Sounds/Players/Player" + (playerId + 1) + ".wav");
                        }
                    }

                    // Sounds are queued in the order standard, team, player, and handed to
                    // PlayPendingSounds together.
                    if (gPendingSounds.Count > 0)
                    {
                        PlayPendingSounds();
                    }
                }
            } catch { } // Sound files that fail to play are skipped.

            // In individual mode, the team argument is used as the person index.
            if (mData.UseTeams == true)
            {
                // Tell team to go living in victory
                mAppLogic.GetTeamData(team).WinnerChanged();
            } else
            {
                // Tell person to go living in victory
                mAppLogic.GetPersonsData(team).WinnerChanged();
            }

            // Free question mode
            if (AppLogic.IsPro == false)
            {
                // When IsPro is false the method stops here, with no state change, no timers and
                // no winner recorded in mGameState.
                return;
            }

            // If team is in ringin test, don't start the timer
            if (mAppLogic.State == AppLogic.GameState.ST_RINGIN_TEST)
            {
                // In a ring-in test, the buzz only moves to the buzzed test state; no timers start
                // and mGameState is not updated.
                mAppLogic.State = AppLogic.GameState.ST_RINGIN_TEST_BUZZED;
                UpdateGameLayout();
                return;
            }


                    // Start answer timer
            else
            {
                // Answer timing starts only for index 0 of the matching toss-up or bonus setting;
                // in any other state bStartedTimedAnswer stays false.
                if (mAppLogic.State == AppLogic.GameState.ST_TOSSUP_IDLE && mData.TossuptimerTimedAnswerIndex == 0)
                {
                    bStartedTimedAnswer = true;
                }
                else if (mAppLogic.State == AppLogic.GameState.ST_BONUS && mData.BonusquestiontimerTimedAnswerIndex == 0)
                {
                    bStartedTimedAnswer = true;
                    // A bonusChance above zero picks the other-team time; zero or less picks the
                    // controlling-team time.
                    nAnswerTime = mGameState.bonusChance > 0 ? mData.BonusquestiontimerOtherTeamValue : mData.BonusquestiontimerControllingTeamValue;
                }

                // Pause the timer
                if (mData.TossuptimerPausedRingInTimerIndex == 0)
                {
                    // Index 0 of the paused setting pauses the ring-in clock at the buzz and
                    // refreshes the start/stop label to match.
                    GameTimerRingIn.PauseTimer();
                    UpdateStartStopTimerLabel();
                }

                if (mData.UseTeams == true)
                {
                    // Determine which player rang in...
                    for (int i = 0; i < mAppLogic.GetTeamData(team).Players.Count; i++)
                    {
                        // Every player whose Status is Queue becomes Winner plus the team index,
                        // e.g. Winner2 for team index 2. If several are queued, all of them are
                        // marked.
                        if (mAppLogic.GetTeamData(team).Players[i].Status == "Queue")
                        {
                            mAppLogic.GetTeamData(team).Players[i].Status = "Winner" + team;
                        }
                    }

                    // This block sits inside the UseTeams branch, so in individual mode
                    // bStartedTimedAnswer has no effect and no answer timer starts.
                    if (bStartedTimedAnswer == true)
                    {
                        mAppLogic.GetTeamData(team).ShowAnswerTimer = Visibility.Visible;
                        mAppLogic.Data.ShowAnswerTimer = Visibility.Visible;
                        mAppLogic.Data.AnswerTime = nAnswerTime.ToString();
                        mAppLogic.GetTeamData(team).AnswerTime = nAnswerTime.ToString();
                        // The same time goes to the main window's timer, the public window's timer
                        // and, below, the ringing team's own control. Teams beyond index 9 have no
                        // control of their own.
                        GameAnswerTimer.SetAnswerTime(nAnswerTime);
                        PublicWindow.gInstance.PubGameAnswerTimer.SetAnswerTime(nAnswerTime);
                        
                        // Start the timer
                        if (team == 0) Team1.SetAnswerTime(nAnswerTime);
                        if (team == 1) Team2.SetAnswerTime(nAnswerTime);
                        if (team == 2) Team3.SetAnswerTime(nAnswerTime);
                        if (team == 3) Team4.SetAnswerTime(nAnswerTime);
                        if (team == 4) Team5.SetAnswerTime(nAnswerTime);
                        if (team == 5) Team6.SetAnswerTime(nAnswerTime);
                        if (team == 6) Team7.SetAnswerTime(nAnswerTime);
                        if (team == 7) Team8.SetAnswerTime(nAnswerTime);
                        if (team == 8) Team9.SetAnswerTime(nAnswerTime);
                        if (team == 9) Team10.SetAnswerTime(nAnswerTime);
                    }
                }

            // Update logic state appropriately
            }
            
            // Reached for every state except the ring-in test, whether or not a timer started.
            mGameState.winningTeam = team;
            mGameState.ringinTeam = team;
            mGameState.winningPlayer = playerName;

            if (mAppLogic.mState == AppLogic.GameState.ST_TOSSUP_IDLE)
            {
                // Points and penalty are only set for an unbuzzed toss-up. The penalty index maps
                // 0 to none, 1 to the toss-up value and 2 to WronganswerPoints. With a toss-up
                // value of 10 and index 1, the potential penalty is 10; any other index leaves it
                // 0.
                mGameState.potentialPoints = mData.TossUpPointValue;

                mGameState.potentialPenalty = 0;
                switch (mData.WronganswerPenaltyIndex)
                {
                    case 0:
                        mGameState.potentialPenalty = 0; // none
                        break;
                    case 1:
                        mGameState.potentialPenalty = mData.TossUpPointValue; // negation
                        break;
                    case 2:
                        mGameState.potentialPenalty = mData.WronganswerPoints; // points
                        break;
                }

                // Set through the mState field rather than the State property used elsewhere, so
                // the property's setter does not run for this change. UpdateGameLayout below
                // redraws for the new state.
                mAppLogic.mState = AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED;
            }

            UpdateGameLayout();
        }

        public void ImportUpdateQuestionNum()
        {
            // The question number becomes the count of questions ScoreManager holds, e.g. 12
            // stored questions give questionId 12, and the display is refreshed to show it.
            mGameState.questionId = ScoreManager.Instance.GetNumQuestions();
            RefreshQuestionNumber();
        }
    }
}
