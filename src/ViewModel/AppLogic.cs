/*
 * Runs the match logic: it turns keyboard or network ring-ins into a single winner plus a queue,
 * and keeps the ready border and the clients' colour in step with the game state and winner flag.
 * The constructor creates the clocks, heartbeat timers, app data and a window-wide keyboard hook.
 * Login loads data and starts two listener threads that fill the player and coach lists. Keyboard
 * input is gathered into a three-slot command, and ProcessCommand matches it to a keypad before
 * calling RingIn. ResetWinner reopens the question. Much of this state is static and shared
 * through gInstance, so the constructor must run before any other call.
 */
using ClosedXML.Excel;
using QuizBowlMatch.Model;
using QuizBowlMatch.Utilities;
using QuizBowlMatch.Views;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace QuizBowlMatch.ViewModel
{
    partial class AppLogic
    {
        public static bool IsShutdown = false;
        /// <summary>
        /// Only CheckForSlammerDupes2 reads this; when false, it skips the duplicate-keypad
        /// warning.
        /// </summary>
        public static bool CanCheckSlammers = true;
        /// <summary>
        /// XOR key used by XOR_EncryptDecrypt; each character of the text is XORed with it.
        /// </summary>
        static uint key = (Byte)119;
        /// <summary>
        /// A version starting with "3" makes the constructor fix mSystem to "0" and return before
        /// Settings.ini is read.
        /// </summary>
        public static string mVersion = "3.1.0.89";
        public static bool IsPro = true;
        /// <summary>
        /// Set in the constructor and used by static members such as DebugLog and ProcessCommand,
        /// which fail if no instance has been built yet.
        /// </summary>
        public static AppLogic gInstance = null;
        /// <summary>
        /// Volatile because the listener threads read it while the UI thread changes it; OnClosing
        /// clears it so the accept loops end, and Logout sets it again before restarting them.
        /// </summary>
        private static volatile bool mRunning = true;
        /// <summary>
        /// Created by Listen on its own thread, so it stays null until Login has started the
        /// listeners; the heartbeat handler checks for null for this reason.
        /// </summary>
        public static List<NetworkUser> mClients;

        /// <summary>
        /// Created by ListenCoaches when the coach listener thread starts.
        /// </summary>
        public static List<NetworkCoach> mCoaches;

        public ScoreManager mScoreManager = new ScoreManager();
        private Thread mConnectionServer;
        private TcpListener mListener;
        private TcpListener mListenerCoach;
        public static bool mTimeExpired = false;
        /// <summary>
        /// Set to true by Login and back to false by Logout.
        /// </summary>
        public static Nullable<bool> mUserAuthenticated = new Nullable<bool>(false);
        public static Nullable<bool> mRegistered = new Nullable<bool>(false);
        public static string mResultsFilename = "";
        internal Licensing mLicenser;
        public System.Timers.Timer mHeartbeat;
        public System.Timers.Timer mHeartbeatCoach;
        /// <summary>
        /// Holds the whole debug log text since startup; DebugLog adds to it and writes all of it
        /// to the file on each call.
        /// </summary>
        public static string mDebugStr;
        /// <summary>
        /// Only ST_TOSSUP_IDLE, ST_RINGIN_TEST and ST_INDIVIDUAL make the State setter show green,
        /// and only while no winner has been chosen; RingIn checks ST_TOSSUP_IDLE_BUZZED to decide
        /// whether to queue late buzzes.
        /// </summary>
        public enum GameState
        {
            ST_MAIN_IDLE,
            ST_RINGIN_TEST,
            ST_RINGIN_TEST_BUZZED,
            ST_TOSSUP_IDLE,  // no one buzzed in so far on this question
            ST_TOSSUP_IDLE_BUZZED,  // someone buzzed and we are playing it
            ST_BONUS,
            ST_BONUS_CORRECT,
            ST_TEAM,
            ST_TIMEOUT,
            ST_INDIVIDUAL,
            ST_LITE_TEAM,
            ST_LITE_INDIVIDUAL,
            ST_MATCH_OVER,
            ST_BONUS_PLAYED_INCORRECT
        }
        /// <summary>
        /// Maps a key's device number, as text, to a replacement number; filled from Settings.ini
        /// keys "0" to "49" and used by OnKeyUpNewDevices before the number is parsed.
        /// </summary>
        public static Dictionary<string, string> mNewDeviceIndirection = new Dictionary<string, string>();
        /// <summary>
        /// "0" sends keyboard input to the slammer protocol in OnKeyUpSlammers; any other value
        /// uses the one-key device mapping.
        /// </summary>
        public static string mSystem;
        /// <summary>
        /// True only when the text has no non-digit character, so "12" passes, "12a" fails and an
        /// empty string passes because nothing matches.
        /// </summary>
        public static bool IsTextAllowed(string text)
        {
            Regex regex = new Regex("[^0-9]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }
        /// <summary>
        /// Rejects text only where one or more non-digits are followed by a hyphen: "a-1" fails,
        /// while "abc" and "-5" pass because neither holds that sequence.
        /// </summary>
        public static bool IsTextAllowed2(string text)
        {
            Regex regex = new Regex("[^0-9]+-"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }
        public AppData Data { get; set; }
        public GameState mState;




        /// <summary>
        /// Accepts an optional sign, optional whole-number digits, an optional point and at least
        /// one trailing digit: "3.5", "-.5" and "+7" pass, while "5." and "" fail.
        /// </summary>
        public static bool IsTextNumeric(string str)
        {
            Regex reg = new Regex(@"^[-+]?[0-9]*\.?[0-9]+$");
            return reg.IsMatch(str);
        }
        /// <summary>
        /// XOR is its own inverse, so the same call both encodes and decodes; SaveMachineKey and
        /// CheckMachineKey depend on this when writing and reading the key file.
        /// </summary>
        public static string XOR_EncryptDecrypt(string str)
        {
            char[] val = str.ToCharArray();
            for (int i = 0; i < val.Length; ++i)
            {
                val[i] ^= (char)key;
            }
            return new string(val);
        }
        /// <summary>
        /// Every assignment repaints both window borders and touches WPF brushes, so it must run on
        /// the UI thread; RingIn reassigns State inside a dispatcher call after setting
        /// mWinnerSelected so the border turns red.
        /// </summary>
        public GameState State
        {
            get { return mState; }
            set
            {
                mState = value;
            
                // Green needs both an open state and no winner yet; any other state, or a selected
                // winner, falls through to red.
                if (mState == GameState.ST_TOSSUP_IDLE || mState == GameState.ST_RINGIN_TEST || mState == GameState.ST_INDIVIDUAL)
                {
                    if (mWinnerSelected == false)
                    {
                        // Clients are sent the colour only when it changes from the last sent
                        // value, so repeated assignments do not flood the network; the borders are
                        // still repainted each time.
                        if (mIsGreen == false)
                        {
                            mIsGreen = true;
                            foreach (NetworkUser user in mClients)
                            {
                                user.SendColorState(user, true);
                            }
                        }
                        MainWindow.gInstance.GameBorder.BorderBrush = new SolidColorBrush(Colors.Green);
                        PublicWindow.gInstance.GameBorderPub.BorderBrush = new SolidColorBrush(Colors.Green);
                        return;
                    }
                }
                if (mIsGreen == true)
                {
                    mIsGreen = false;
                    foreach (NetworkUser user in mClients)
                    {
                        user.SendColorState(user, false);
                    }
                }
                MainWindow.gInstance.GameBorder.BorderBrush = new SolidColorBrush(Colors.Red);
                PublicWindow.gInstance.GameBorderPub.BorderBrush = new SolidColorBrush(Colors.Red);
            }
        }
        /// <summary>
        /// Last colour sent to the clients, true for green; the State setter compares against it to
        /// send only changes.
        /// </summary>
        public bool mIsGreen = false;
        private Utilities.ClockTicker mGameClock;
        private ClockTicker mRingInClock;
        /// <summary>
        /// Ten clocks, index 0 to 9, created in the constructor; GetTeamClock indexes this array
        /// without a range check.
        /// </summary>
        private Utilities.ClockTicker[] mTeamClocks;

        public ClockTicker GetRingInClock()
        {
            return mRingInClock;
        }
        public ClockTicker GetGameClock()
        {
            return mGameClock;
        }
        public ClockTicker GetTeamClock(int teamId)
        {
            return mTeamClocks[teamId];
        }
        
        /// <summary>
        /// Adds a timestamped line to mDebugStr and rewrites debug.log in the save folder with the
        /// full text; it relies on gInstance for the path.
        /// </summary>
        public static void DebugLog(string msg)
        {
            // The lock serialises the text and file writes from the UI, listener and timer threads
            // that all log through this method.
            lock (thisLock)
            {
                mDebugStr += DateTime.Now.ToShortTimeString() + ": ";

                mDebugStr += msg;
                mDebugStr += "\n";

                File.WriteAllText(gInstance.GetSavePath() + "debug.log", mDebugStr);
            }
        }
        static readonly object thisLock = new object();
        /// <summary>
        /// Three-slot keyboard command: slot 0 is the command code, where 9 means buzz in, and
        /// slots 1 and 2 are the two digits of the keypad id.
        /// </summary>
        private static bool gWaitOnCommand = false;
        private static int[] gCommand = new int[3];
        /// <summary>
        /// Next command slot to fill; -1 means no slammer command is being collected.
        /// </summary>
        private static int gCommandId = -1;
        public PersonsData GetPersonsData(int personId)
        {
            return Data.IndividualsData.mPersons[personId];
        }
        /// <summary>
        /// Returns null rather than throwing when the team list is missing or the index is negative
        /// or past the end.
        /// </summary>
        public TeamData GetTeamData(int team)
        {
            if (Data.TeamsData == null)
            {
                return null;
            }
            if (Data.TeamsData.Count <= team)
            {
                return null;
            }
            if (team < 0) return null;
            return Data.TeamsData[team];
        }
   
        public PersonsData GetIndividual(int id)
        {
            return Data.IndividualsData.mPersons[id];
        }
        /// <summary>
        /// Registered in the constructor for KeyDown on every Window, including already-handled
        /// events, so it sees every key press in the app despite its name.
        /// </summary>
        public void OnKeyUp(Object sender, KeyEventArgs args)
        {
            if (mSystem == "0") OnKeyUpSlammers(args);
            else OnKeyUpNewDevices(args);
        }
        /// <summary>
        /// Turns one key into a device number: digits 1-9 give 1-9 and 0 gives 10; with Shift alone
        /// or Caps Lock, A-Z give 11-36; otherwise some letters give 37-50 and the rest are
        /// ignored. The number is then remapped, split into two digits and sent as a buzz command.
        /// </summary>
        void OnKeyUpNewDevices(KeyEventArgs args)
        {
            // Matches only when Shift is the sole modifier, so Shift+Ctrl+C is read as unshifted.
            bool shift = Keyboard.Modifiers == ModifierKeys.Shift;
            bool caplocks = Keyboard.IsKeyToggled(Key.CapsLock);
            string deviceNumber = "";
            switch (args.Key)
            {
                case Key.D1: deviceNumber = "1"; break;
                case Key.D2: deviceNumber = "2"; break;
                case Key.D3: deviceNumber = "3"; break;
                case Key.D4: deviceNumber = "4"; break;
                case Key.D5: deviceNumber = "5"; break;
                case Key.D6: deviceNumber = "6"; break;
                case Key.D7: deviceNumber = "7"; break;
                case Key.D8: deviceNumber = "8"; break;
                case Key.D9: deviceNumber = "9"; break;
                case Key.D0: deviceNumber = "10"; break;
                case Key.A: deviceNumber = shift || caplocks ? "11" : ""; break;
                case Key.B: deviceNumber = shift || caplocks ? "12" : ""; break;
                case Key.C: deviceNumber = shift || caplocks ? "13" : ""; break;
                case Key.D: deviceNumber = shift || caplocks ? "14" : ""; break;
                case Key.E: deviceNumber = shift || caplocks ? "15" : ""; break;
                case Key.F: deviceNumber = shift || caplocks ? "16" : "37"; break;
                case Key.G: deviceNumber = shift || caplocks ? "17" : "38"; break;
                case Key.H: deviceNumber = shift || caplocks ? "18" : "39"; break;
                case Key.I: deviceNumber = shift || caplocks ? "19" : "40"; break;
                case Key.J: deviceNumber = shift || caplocks ? "20" : "41"; break;
                case Key.K: deviceNumber = shift || caplocks ? "21" : "42"; break;
                case Key.L: deviceNumber = shift || caplocks ? "22" : "43"; break;
                case Key.M: deviceNumber = shift || caplocks ? "23" : ""; break;
                case Key.N: deviceNumber = shift || caplocks ? "24" : "44"; break;
                case Key.O: deviceNumber = shift || caplocks ? "25" : "45"; break;
                case Key.P: deviceNumber = shift || caplocks ? "26" : "46"; break;
                case Key.Q: deviceNumber = shift || caplocks ? "27" : "47"; break;
                case Key.R: deviceNumber = shift || caplocks ? "28" : ""; break;
                case Key.S: deviceNumber = shift || caplocks ? "29" : ""; break;
                case Key.T: deviceNumber = shift || caplocks ? "30" : "48"; break;
                case Key.U: deviceNumber = shift || caplocks ? "31" : "49"; break;
                case Key.V: deviceNumber = shift || caplocks ? "32" : "50"; break;
                case Key.W: deviceNumber = shift || caplocks ? "33" : ""; break;
                case Key.X: deviceNumber = shift || caplocks ? "34" : ""; break;
                case Key.Y: deviceNumber = shift || caplocks ? "35" : ""; break;
                case Key.Z: deviceNumber = shift || caplocks ? "36" : ""; break;

            }
            if (string.IsNullOrEmpty(deviceNumber)) return;
            // A Settings.ini entry whose key equals the device number replaces it; for example, an
            // entry "13=5" turns Shift+C into keypad 5.
            foreach(var entry in mNewDeviceIndirection)
            {
                if (deviceNumber == entry.Key)
                {
                    deviceNumber = entry.Value;
                    break;
                }
            }
            int id = 0;
            if (!Int32.TryParse(deviceNumber, out id)) return;
            // Pads to two digits, so 7 becomes "07" and gives digits 0 and 7; ProcessCommand joins
            // them back to 7.
            var digits = id.ToString("00")
                .Select(c => c - '0')
                .ToList();
            // 9 is the buzz-in code that ProcessCommand checks for.
            gCommand[0] = 9;
            gCommand[1] = digits[0];
            gCommand[2] = digits[1];
            ProcessCommand();

        }

        /// <summary>
        /// Slammer protocol: Oem5 starts a command, then three digit keys fill slots 0, 1 and 2;
        /// for example, Oem5, 9, 1, 2 buzzes in keypad 12.
        /// </summary>
        static void OnKeyUpSlammers(KeyEventArgs args)
        {
            // Marked handled so the start key does not reach focused controls.
            if (args.Key == Key.Oem5)
            {
                gCommandId = 0;
                args.Handled = true;
                return;
            }
            if (gCommandId < 0) return;
            switch (args.Key)
            {
                case Key.D0: gCommand[gCommandId] = 0;  args.Handled = true;break;
                case Key.D1: gCommand[gCommandId] = 1;  args.Handled = true;break;
                case Key.D2: gCommand[gCommandId] = 2;  args.Handled = true;break;
                case Key.D3: gCommand[gCommandId] = 3;  args.Handled = true;break;
                case Key.D4: gCommand[gCommandId] = 4; args.Handled = true; break;
                case Key.D5: gCommand[gCommandId] = 5;  args.Handled = true;break;
                case Key.D6: gCommand[gCommandId] = 6;  args.Handled = true;break;
                case Key.D7: gCommand[gCommandId] = 7;  args.Handled = true;break;
                case Key.D8: gCommand[gCommandId] = 8;  args.Handled = true;break;
                case Key.D9: gCommand[gCommandId] = 9;  args.Handled = true; break;// buzz in 
                default: { gCommandId = -1; gWaitOnCommand = false; return; }
            }
            gCommandId++;
            // After the third slot is filled, the command runs and collection stops until the next
            // Oem5.
            if (gCommandId > 2)
            {
                ProcessCommand();
                gCommandId = -1;
            }
        }

        /// <summary>
        /// Joins slots 1 and 2 as text and parses them, so {9,0,7} gives "07" and keypad 7; only
        /// command 9 rings anyone in.
        /// </summary>
        public static void ProcessCommand()
        {
            int keypadId = 0;
            if (!Int32.TryParse(gCommand[1].ToString() + gCommand[2].ToString(), out keypadId))
            {
                MessageBox.Show("Could not parse keyboard input: " + gCommand[0].ToString() + " " + gCommand[1].ToString() + " " + gCommand[2].ToString());
                return;
            }
            // Every person whose keypad matches is passed to RingIn, so when ids repeat the first
            // one becomes the winner and the later ones are queued or ignored by RingIn.
            if (gInstance.Data.UseIndividuals)
            {
                foreach (PersonsData d in gInstance.Data.IndividualsData.mPersons)
                {
                    if (d.KeypadId == keypadId && gCommand[0] == 9) { gInstance.RingIn(d); }
                }
            }
            else
            {
                // Only the first GetNumTeams teams are scanned, so players on teams beyond the
                // current count cannot ring in.
                for (int i = 0; i < gInstance.GetNumTeams(); ++i)
                {
                    foreach (PersonsData d in gInstance.GetTeamData(i).Players)
                    {
                        if (d.KeypadId == keypadId && gCommand[0] == 9) { gInstance.RingIn(d); }
                    }
                }
            }
        }

        /// <summary>
        /// Has two paths. After a winner is set during ST_TOSSUP_IDLE_BUZZED with UseAllRingIn on,
        /// a buzz queues the person's team once. With no winner and time left, the first allowed
        /// buzz becomes the winner.
        /// </summary>
        public void RingIn(PersonsData person)
        {
            // Late buzzes are taken only while time is running, the state is ST_TOSSUP_IDLE_BUZZED
            // and a winner already exists; any other buzz with a winner set falls through and is
            // ignored.
            if (mTimeExpired == false && gInstance.mState == GameState.ST_TOSSUP_IDLE_BUZZED && mWinnerSelected == true)
            {
                if (Model.AppData.gInstance.UseAllRingIn == true)
                {

                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                    {
                        bool found = false;
                        // Checks by team, not by player, so a second player from a team already in
                        // the queue is not added.
                        for (int i = 0; i < MainWindow.gInstance.mGameState.teamsInQueue.Count; ++i)
                        {
                            if (MainWindow.gInstance.mGameState.teamsInQueue[i].teamId == person.Team)
                            {
                                found = true;
                                break;
                            }
                        }
                        if (found == false)
                        {
                            person.Status = "Queue";
                            MainWindow.gInstance.QueueRingin(person.Team, person.Name, person.PlayerId);
                        }
                    }
                    ));
                }
                return;
            }
            if (mWinnerSelected == false && mTimeExpired == false)
            {



                // In the non-Pro edition any game state is accepted; in Pro only the three open
                // states are.
                if (gInstance.mState == GameState.ST_TOSSUP_IDLE || gInstance.mState == GameState.ST_RINGIN_TEST || gInstance.mState == GameState.ST_INDIVIDUAL || AppLogic.IsPro == false ) 
                {
                    bool allowToRingIn = false;
                    if (QuizBowlMatch.Model.AppData.gInstance.UseIndividuals == false)
                    {
                        // In team mode, a team with AllowedToRingIn false is ignored, which keeps
                        // teams that have already answered out.
                        if (gInstance.GetTeamData(person.Team).AllowedToRingIn == true)
                        {
                            allowToRingIn = true;
                        }
                    }
                    if (QuizBowlMatch.Model.AppData.gInstance.UseIndividuals == true)
                    {
                        allowToRingIn = true;
                    }
                    if (allowToRingIn == true)
                    {
                        // Set before the dispatcher call so that a second buzz arriving before the
                        // UI update finds a winner already chosen and cannot win too.
                        mWinnerSelected = true;
                        System.Windows.Application.Current.Dispatcher.Invoke((Action)(() =>
                        {
                            gInstance.State = gInstance.State;
                            // The status holds the team number, for example "Winner1" for team 1.
                            person.Status = "Winner" + person.Team.ToString();
                            // Team data is refreshed only for non-negative team ids.
                            if (person.Team >= 0)
                            {
                                gInstance.GetTeamData(person.Team).Refresh();
                            }
                            MainWindow.gInstance.SetWinner(person.Team, person.Name, person.PlayerId, true);
                        }
                        ));
                    }
                }
            }
        }
        /// <summary>
        /// Set by RingIn and cleared only by ResetWinner; the State setter reads it to pick the
        /// border colour.
        /// </summary>
        public static bool mWinnerSelected = false;
        public int GetNumTeams()
        {
            // The dropdown starts at two teams, so index 0 means 2 teams and index 3 means 5.
            return Data.NumTeamsDropDownIndex + 2;
        }

        public int GetNumPlayersPerTeam()
        {
            // The dropdown starts at one player, so index 0 means 1 player per team.
            return Data.PlayersPerTeamDropDownIndex + 1;
        }
        public void Disconnect(NetworkUser user)
        {
            if (user.mPersons != null)
            {
                DebugLog("removing: " + user.mPersons.Name);

            }
            else
            {
                DebugLog("removing user w/ no name");
            }
            // Unlinks the person before removing the user, so the roster entry no longer points to
            // this connection.
            user.mPersons = null;
            mClients.Remove(user);
        }
        public void DisconnectCoach(NetworkCoach user)
        {

            mCoaches.Remove(user);
        }
        /// <summary>
        /// Runs on its own thread, started by InitSystems; it accepts player connections on TCP
        /// port 8002 in a loop and adds each one to mClients.
        /// </summary>
        public void Listen()
        {
            Debug.WriteLine("__Connection Thread: Started and " + (Thread.CurrentThread.IsThreadPoolThread ? "is" : "isn't") + " a ThreadPool thread");
            mClients = new List<NetworkUser>();
            mListener = new TcpListener(IPAddress.Any, 8002);
            mListener.Start();

            while (mRunning)
            {
                try
                {
                    Debug.WriteLine("__Connection Thread: opening connection.");
                    // Blocks until a client connects; OnClosing stops the listener, which makes
                    // this call throw, and with mRunning false the loop then ends.
                    TcpClient client = mListener.AcceptTcpClient();

                    DebugLog("Client has connected");
                    NetworkUser user = new NetworkUser(client);
                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() => mClients.Add(user)));


                    Debug.WriteLine("__ConnectionThread:  adding " + mClients.Count().ToString());
                    if (ConnViewModel.gConnViewModel != null)
                    {
                        // Updates the connection count shown in the UI, if that view has been
                        // created.
                        ConnViewModel.gConnViewModel.NumConnected = (mClients.Count);
                    }
                }
                catch (Exception e)
                {
                    DebugLog("Client Error: " + e.Message + "::" + (e.InnerException?.ToString()));
                }
                Thread.Sleep(1);
            }
        }
        /// <summary>
        /// Coach version of Listen: it accepts on TCP port 8003 and fills mCoaches, with no
        /// connection count.
        /// </summary>
        public void ListenCoaches()
        {
            Debug.WriteLine("__Connection Thread: Started and " + (Thread.CurrentThread.IsThreadPoolThread ? "is" : "isn't") + " a ThreadPool thread");
            mCoaches = new List<NetworkCoach>();

            mListenerCoach = new TcpListener(IPAddress.Any, 8003);
            mListenerCoach.Start();

            while (mRunning)
            {
                try
                {
                    Debug.WriteLine("__Connection Thread: opening connection.");
                    TcpClient client = mListenerCoach.AcceptTcpClient();
                    DebugLog("Coach has connected");

                    NetworkCoach user = new NetworkCoach(client);
                    System.Windows.Application.Current.Dispatcher.Invoke((Action)(() => mCoaches.Add(user)));


                }
                catch (Exception e)
                {
                    DebugLog("Client Error: " + e.Message + "::" + (e.InnerException?.ToString()));
                }
                Thread.Sleep(1);
            }
        }
        /// <summary>
        /// Order matters: gInstance is set first because static helpers use it; the heartbeat
        /// timers start before any client list exists, and their handlers guard against null; the
        /// data is built and loaded before the keyboard hook can deliver ring-ins.
        /// </summary>
        public AppLogic()
        {
            gInstance = this;
            mScoreManager.OnScoreChanged += OnScoreChanged;
            mLicenser = new Licensing();
            mGameClock =  new Utilities.ClockTicker();
            mRingInClock = new Utilities.ClockTicker();
            mTeamClocks = new Utilities.ClockTicker[10];
            // Builds exactly ten team clocks, matching the ten scores that OnScoreChanged sends.
            for(int i=0;i<10;++i)
            {
                mTeamClocks[i] = new Utilities.ClockTicker();
            }
            mHeartbeat = new System.Timers.Timer
            {
                Interval = 2000
            };
            // Timer events run on pool threads, so the heartbeat handlers do not run on the UI
            // thread.
            mHeartbeat.Elapsed += new ElapsedEventHandler(MHeartbeat_Elapsed);
            mHeartbeat.Start();
            mHeartbeatCoach = new System.Timers.Timer
            {
                Interval = 2000
            };
            mHeartbeatCoach.Elapsed += new ElapsedEventHandler(MHeartbeatCoach_Elapsed);
            mHeartbeatCoach.Start();

            Data = new AppData();

            Data.InitIndividualData();
            Data.InitTeamData();
            Data.InitRosterData();
            // Handles changes to the team and player counts and the mode; the handler
            // reinitialises data and disconnects all clients.
            Data.PropertyChanged += Data_PropertyChanged;

            

           
            Directory.CreateDirectory(GetSavePath());
            Directory.CreateDirectory(GetAppPath() + "Results");
            Directory.CreateDirectory(GetAppPath() + "Rosters");
            Directory.CreateDirectory(GetAppPath() + "Settings");


            // Passing true also delivers key events that controls have already handled, so buzzes
            // still count while a text box has focus.
            EventManager.RegisterClassHandler(typeof(Window), Keyboard.KeyDownEvent, new KeyEventHandler(OnKeyUp), true);
            if (mVersion.StartsWith("3"))
            {
                mSystem = "0";
                return;
            }
            if(!File.Exists("Settings.ini"))
            {
                var w = new SlammersOrBuzzersWindow();
                // On first run the user picks a device system, and that choice is then read from
                // Settings.ini below.
                w.ShowDialog();

            }
            try
            {
                var f = new IniFile("Settings.ini");
                mSystem = f.Read("System");

                // Only keys "0" to "49" are read into the remap table.
                for (int i=0;i<50;++i)
                {
                    if (f.KeyExists(i.ToString())) mNewDeviceIndirection.Add(i.ToString(), f.Read(i.ToString()));
                }
            }
            catch { }
        }

        /// <summary>
        /// Sends the team count and all ten team scores, used or not, to every coach and then to
        /// every player client.
        /// </summary>
        private void OnScoreChanged()
        {
            foreach (NetworkCoach user in mCoaches)
            {

                user.SendScores(gInstance.GetNumTeams(), mScoreManager.GetTeamScore(0).ToString(), mScoreManager.GetTeamScore(1).ToString(), mScoreManager.GetTeamScore(2).ToString(), mScoreManager.GetTeamScore(3).ToString()
                    , mScoreManager.GetTeamScore(4).ToString(), mScoreManager.GetTeamScore(5).ToString(), mScoreManager.GetTeamScore(6).ToString(), mScoreManager.GetTeamScore(7).ToString()
                    , mScoreManager.GetTeamScore(8).ToString(), mScoreManager.GetTeamScore(9).ToString());
            }
            foreach (NetworkUser user in mClients)
            {
                user.SendScores(gInstance.GetNumTeams(), mScoreManager.GetTeamScore(0).ToString(), mScoreManager.GetTeamScore(1).ToString(), mScoreManager.GetTeamScore(2).ToString(), mScoreManager.GetTeamScore(3).ToString()
                    , mScoreManager.GetTeamScore(4).ToString(), mScoreManager.GetTeamScore(5).ToString(), mScoreManager.GetTeamScore(6).ToString(), mScoreManager.GetTeamScore(7).ToString()
                    , mScoreManager.GetTeamScore(8).ToString(), mScoreManager.GetTeamScore(9).ToString());
            }
        }

        /// <summary>
        /// Unlike the constructor, this does not initialise roster data, and it subscribes to the
        /// new object only.
        /// </summary>
        public void CreateNewAppData()
        {
            Data = new AppData();

            Data.InitIndividualData();
            Data.InitTeamData();
            Data.PropertyChanged += Data_PropertyChanged;
        }
        /// <summary>
        /// Every 2 s on a timer thread; any exception during the loop is swallowed and the next
        /// tick sends again.
        /// </summary>
        private void MHeartbeat_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (mClients == null)
            {
                return;
            }
            try
            {
                foreach (NetworkUser user in System.Windows.Application.Current.Dispatcher.Invoke(() => mClients.ToList()))
                {
                    user.SendHeartbeat(user);
                }
            }
            catch
            {
            }
        }
        private void MHeartbeatCoach_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (mCoaches == null)
            {
                return;
            }
            try
            {
                foreach (NetworkCoach user in System.Windows.Application.Current.Dispatcher.Invoke(() => mCoaches.ToList()))
                {
                    user.SendHeartbeat(user);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// A join under a name that already has a positive score asks the operator whether it is
        /// the same player; declining disconnects the new connection, and a score of zero or less
        /// lets the join through without asking.
        /// </summary>
        public void OnJoined(NetworkUser nw, int team, string name)
        {
            var score = mScoreManager.GetPlayerScore(team, name);
            if (score > 0)
            {
                var resultprompt = new CanPlayerJoin("A player named " + name + " is already listed in the match spreadsheet.  Is this the same " + name + " who played earlier in this match?");
                if (resultprompt.ShowDialog() == false)
                {
                    nw.Disconnect();
                }
            }
        }

        /// <summary>
        /// A change in players per team matches two branches: data is saved, players are
        /// reinitialised and reloaded, and then every client is disconnected because their seat
        /// assignments may no longer exist.
        /// </summary>
        private void Data_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "NumPlayersIndividual")
            {
                Data.ReInitIndividualData();
                BootAllConnected();

            }
            if (e.PropertyName == "PlayersPerTeamDropDownIndex")
            {
                SaveData();
                Data.ReInitPlayers();
                Data.Load(GetAppPath(), GetUserLoggedIn());
            }
            if (e.PropertyName == "UseTeams" || e.PropertyName == "UseIndividuals" || e.PropertyName == "PlayersPerTeamDropDownIndex" || e.PropertyName == "NumTeamsDropDownIndex")
            {
                BootAllConnected();
            }
        }
        /// <summary>
        /// Always logs in with the fixed user name and returns true; Login starts the listener
        /// threads.
        /// </summary>
        public bool Startup()
        {
            Login("TorneNiauser");
            return true;
        }
        /// <summary>
        /// Clients are disconnected while the listeners still exist, mRunning is cleared before
        /// Stop so the accept loops end when the blocked call throws, and data is saved last.
        /// </summary>
        public void OnClosing()
        {
            BootAllConnected();


            mRunning = false;
            if (mListener != null) mListener.Stop();
            if (mListenerCoach != null) mListenerCoach.Stop();

            SaveData();

        }
        /// <summary>
        /// Disconnects from a copy of each list, so the loop is not affected if a disconnect
        /// changes the live list.
        /// </summary>
        public void BootAllConnected()
        {
            if (mClients != null)
            {
                DebugLog("Booting all clients");
                List<NetworkUser> clients = new List<NetworkUser>();
                clients = mClients.ToList<NetworkUser>();
                if (clients != null && clients.Count > 0)
                {
                    foreach (NetworkUser nu in clients)
                    {
                        nu.Disconnect();
                    }
                }                    
            }
            if (mCoaches != null)
            {
                // The log text is the same as for players even though this block disconnects
                // coaches.
                DebugLog("Booting all clients");
                List<NetworkCoach> clients = new List<NetworkCoach>();
                clients = mCoaches.ToList<NetworkCoach>();
                if (clients != null && clients.Count > 0)
                {
                    foreach (NetworkCoach nu in clients)
                    {
                        nu.Disconnect();
                    }
                }
            }
        }
        /// <summary>
        /// Starts the player and coach listener threads; the field keeps only the second thread.
        /// Each call to Login starts a fresh pair.
        /// </summary>
        private void InitSystems()
        {
            mConnectionServer = new Thread(new ThreadStart(Listen));
            mConnectionServer.Start();
            mConnectionServer = new Thread(new ThreadStart(ListenCoaches));
            mConnectionServer.Start();
        }
        public void SaveData()
        {
            Data.Save(GetAppPath(), GetUserLoggedIn());
        }
        public void SaveSettingsData(string filePath)
        {
            Data.Save(filePath);
        }
        public void LoadSettingsData(string filePath)
        {
            Data.Load(filePath, false);
        }
        /// <summary>
        /// Shuts down like closing the app, then sets mRunning back to true before Startup so the
        /// new listener loops do not exit at once.
        /// </summary>
        public bool Logout()
        {
            OnClosing();
            mRunning = true;
            mUserAuthenticated = new System.Nullable<bool>(false);
            mRegistered = new System.Nullable<bool>(false);
            return Startup();
        }
        public int GetNumConnected()
        {
            return mClients.Count;
        }
        /// <summary>
        /// Returns the last IPv4 address the host name resolves to, or "?" if there is none.
        /// </summary>
        public string GetIPAddress()
        {
            string localIP = "?";
            IPHostEntry host;
            host = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress ip in host.AddressList)
            {
                if (ip.AddressFamily == AddressFamily.InterNetwork)
                {
                    localIP = ip.ToString();
                }
            }
            return localIP;
        }
        public string GetNetworkName()
        {
            return "";
        }
        /// <summary>
        /// Downloads a public IP-echo page and takes the text between "Address: " and
        /// "&lt;/body&gt;"; any network or parsing failure returns "".
        /// </summary>
        public string GetPublicIPAddress()
        {
            try
            {
                String html = "";
                WebRequest request = WebRequest.Create("http://checkip.dyndns.org/");
                using (WebResponse response = request.GetResponse())
                using (StreamReader stream = new StreamReader(response.GetResponseStream()))
                {
                    html = stream.ReadToEnd();
                }

                //Search for the ip in the html
                int first = html.IndexOf("Address: ") + 9;
                int last = html.LastIndexOf("</body>");
                html = html.Substring(first, last - first);
                return html;

            }
            catch (Exception)
            {
            }
            return "";
        }
        public string GetSavePath()
        {
            // The user's Documents folder plus the app's subfolder, ending in a backslash so file
            // names can be appended directly.
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\TorneNiaSystems\\";
        }
        public string GetAppPath()
        {
            // CodeBase is a file URI, so removing the "file:\" prefix left by GetDirectoryName
            // gives a local path; a backslash is appended.
            return Path.GetDirectoryName(Assembly.GetExecutingAssembly().CodeBase).Replace(@"file:\", "") + "\\";
        }
        public string GetPreferredSavePath()
        {
            return GetSavePath();
        }
        public string GetVersionString()
        {
            return mVersion;
        }

        /// <summary>
        /// Clears the winner flag, resets each connected client's person to "Connected", and blanks
        /// every other team or individual status such as "Winner" or "Queue". The border is not
        /// repainted here; the next State assignment does that.
        /// </summary>
        public void ResetWinner()
        {
            mWinnerSelected = false;
            foreach(NetworkUser user in mClients)
            {
                if (user.mPersons != null)
                {
                    user.Reset(user.mPersons.mNetworkUser);
                    user.mPersons.Status = "Connected";
                }
            }
            foreach(var t in Data.TeamsData)
            {
                foreach(var p in t.Players)
                {
                    if (p.Status != "Connected")
                    {
                        p.Status = "";                        
                    }
                }
            }
            foreach(var p in Data.IndividualsData.mPersons)
            {
                if (p.Status != "Connected")
                {
                    p.Status = "";
                }
            }
            MainWindow.gInstance.ResetWinner();
        }
        public string GetUserLoggedIn()
        {
            // Always the same fixed user name, which Login and SaveData use to choose the data
            // files.
            return "TorneNiauser";
        }
        public DateTime GetExpirationDate()
        {
            return mLicenser.ExpiresOn;
        }
        /// <summary>
        /// This machine's id: the physical address of the first network adapter that has one, in
        /// hex digits, or "?" if there is none.
        /// </summary>
        public string GetMachineKey()
        {
            foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                string address = nic.GetPhysicalAddress().ToString();
                if (address != "") return address;
            }
            return "?";
        }
        /// <summary>
        /// The file holds the XOR-encoded machine key as ASCII bytes, followed by one byte for the
        /// Pro flag; CheckMachineKey reads it in that layout.
        /// </summary>
        public void SaveMachineKey()
        {
            string mk = GetMachineKey();
            FileStream stream = new FileStream(new Uri(GetAppPath() + "machine.key").LocalPath, FileMode.Create);
            byte[] content = Encoding.ASCII.GetBytes(XOR_EncryptDecrypt(mk));
            stream.Write(content, 0, content.Length);
            byte[] isPro = new byte[1];
            isPro[0] = (byte)((IsPro) ? 1 : 0);
            stream.Write(isPro, 0, 1);
            stream.Close();
        }
        /// <summary>
        /// Returns false when the file is missing; otherwise it treats every byte except the last
        /// as the encoded key and compares the decoded key with this machine's key.
        /// </summary>
        public bool CheckMachineKey()
        {
            string mk = GetMachineKey();
            string path = new Uri(GetAppPath() + "machine.key").LocalPath;
            if (File.Exists(path) == false) return false;
            FileStream stream = new FileStream(path, FileMode.Open);
            byte[] content = new byte[stream.Length - 1];
            byte[] isPro = new byte[1];
            stream.Read(content, 0, (int)stream.Length - 1);
            stream.Read(isPro, 0, 1);
            string mk2 = XOR_EncryptDecrypt(Encoding.ASCII.GetString(content));
            if (isPro[0] == 0) IsPro = false;
            else IsPro = true;
            IsPro = true; 
            stream.Close();
            if (mk == mk2) return true;
            return false;
        }
        public int GetNumLicenses()
        {
            return mLicenser.GetNumLicenses();
        }
        public int GetNumUsers()
        {
            return mLicenser.NumUsers;
        }
        public string GetLicenseUser(int id)
        {
            return mLicenser.GetLicenseUser(id);
       }
        public Nullable<bool> IsUserAuthenticated()
        {
           return mUserAuthenticated;
        }
        /// <summary>
        /// The user name parameter is not used; data loads for the fixed user, and the listener
        /// threads start.
        /// </summary>
        public bool Login(string username)
        {
                Data.Load(GetAppPath(), GetUserLoggedIn());
                mUserAuthenticated = new Nullable<bool>(true);
                InitSystems();
                return true;
        }
        /// <summary>
        /// Linear search by TeamId through the roster teams; returns null if no match.
        /// </summary>
        public TeamData GetRosterTeamById(int teamId)
        {
            foreach (TeamData team in Data.RosterData.RosterTeamData)
            {
                if (team.TeamId == teamId)
                {
                    return team;
                }
            }
            return null;
        }
        /// <summary>
        /// Linear search by PlayerId through the roster individuals; returns null if no match.
        /// </summary>
        public PersonsData GetRosterIndividualById(int playerId)
        {
            foreach (PersonsData per in Data.RosterData.RosterIndividuals.mPersons)
            {
                if (per.PlayerId == playerId)
                {
                    return per;
                }
            }
            return null;
        }
        /// <summary>
        /// Counts how many people have the keypad and reports true only when more than one does,
        /// because the person being checked counts once themselves. For example, two active players
        /// on keypad 5 give a count of 2, which is true.
        /// </summary>
        bool IsSlammerInUse(bool teams, int keypadId)
        {
            int count = 0;
            if (teams)
            {
                if (Data.TeamsData == null) return false;
                foreach (TeamData team in Data.TeamsData)
                {
                    // Skips teams and players beyond the current team count and players-per-team
                    // setting, so leftover seats do not cause false duplicates.
                    if (team.TeamId >= GetNumTeams()) continue;
                    foreach (PersonsData person in team.Players)
                    {
                        if (person.PlayerId <= GetNumPlayersPerTeam())
                        {
                            if (person.KeypadId == keypadId) count++;
                        }
                    }
                }
            }
            else
            {
                // Individuals mode counts the roster individuals, not IndividualsData.
                foreach (PersonsData person in Data.RosterData.RosterIndividuals.mPersons)
                {
                    if (person.KeypadId == keypadId) count++;
                }
            }
            if (count > 1) return true;
            return false;
        }
        /// <summary>
        /// Checks every current person's keypad and stops at the first shared one; a null team list
        /// in team mode gives false.
        /// </summary>
        public bool CheckForSlammerDupes()
        {
            if (Data.UseTeams)
            {
                if(gInstance.Data.TeamsData == null)
                {

                }
                else
                {
                    foreach (var team in gInstance.Data.TeamsData)
                    {
                        foreach (var person in team.Players)
                        {
                            if (IsSlammerInUse(true, person.KeypadId))
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var person in gInstance.Data.IndividualsData.mPersons)
                {
                    if (IsSlammerInUse(false, person.KeypadId))
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// Shows a warning when the given keypad is counted more than once under the current mode;
        /// it does not block the assignment.
        /// </summary>
        public void CheckForSlammerDupes2(int newKeypad)
        {
            if (CanCheckSlammers == false) return;
            if (IsSlammerInUse(Data.UseTeams, newKeypad))
            {
                var warning = new WarnOk("Keypad: " + newKeypad.ToString() + " is in use.");
                warning.ShowDialog();
            }
        }
    }
}
