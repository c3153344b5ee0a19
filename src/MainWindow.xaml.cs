/*
 * Plays sound cues from files under the application path, either one at a time on a background
 * task or as a queue in gPendingSounds played front to back, where each finished cue triggers the
 * next. PlayPendingSounds starts the queue only when it is not already running, and
 * OnPendingSoundComplete removes the finished cue and clears the running flag once the list is
 * empty. Closing the window asks for confirmation, then writes mShowingPub to the current user's
 * registry before handing off to mAppLogic.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Media;
using System.Threading.Tasks;
using System.Windows.Markup;
using Microsoft.Win32;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Model;
using QuizBowlMatch.Controls;
using QuizBowlMatch.Utilities;
using QuizBowlMatch.Views;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        public static MainWindow gInstance;
        private static ClockTicker mClockTicker;
        private Style mDefStyle;
        private SoundPlayer mSndPlayer;
        private AppLogic mAppLogic;  
        private AppData mData;
        private int numTeams;
        private int numPlayers;
        public bool isNeg = false;
        public bool mShowingPub;
        private static System.Windows.Media.MediaPlayer mMediaPlayer = new System.Windows.Media.MediaPlayer();
        private static List<string> gPendingSounds = new List<string>();
        private bool mPlayingPendingSounds;
        private bool mDidPlay;

        public static void PlaySoundNew(string soundName)
        {
            mMediaPlayer.Open(new Uri(AppLogic.gInstance.GetAppPath() + soundName));
            mMediaPlayer.Play();
        }

        /// <summary>
        /// Blocks the calling thread until the file finishes playing; any playback failure is
        /// swallowed, so doneCallback still runs and the queue keeps advancing.
        /// </summary>
        private static void PlaySound(String soundName, EventHandler doneCallback = null)
        {
            SoundPlayer soundPlayer = new SoundPlayer();

            soundPlayer.SoundLocation = AppLogic.gInstance.GetAppPath() + soundName;

            try
            {
                soundPlayer.PlaySync();
            }
            catch { }

            if (doneCallback != null)
            {
                doneCallback(null, new EventArgs());
            }
        }

        /// <summary>
        /// The flag keeps a second call from starting a parallel chain over the same list; the
        /// first cue is read but not removed here, so the list must hold at least one cue when this
        /// is called.
        /// </summary>
        public void PlayPendingSounds()
        {
            if (mPlayingPendingSounds)
                return;

            mPlayingPendingSounds = true;
            Task.Factory.StartNew(() =>
            {
                PlaySound(gPendingSounds[0], OnPendingSoundComplete);
            });
        }

        /// <summary>
        /// Returns at once, because the blocking playback runs on a background task and the caller
        /// is not held up.
        /// </summary>
        public void PlaySoundSync(string buzzSound)
        {
            Task.Factory.StartNew(() =>
            {
                PlaySound(buzzSound);
            });
        }

        /// <summary>
        /// Runs on the same background task, so the whole queue plays in order on one worker
        /// thread; with three cues the count drops 3, 2, 1, 0, and the flag resets only at zero.
        /// </summary>
        private void OnPendingSoundComplete(object sender, EventArgs e)
        {
            if (gPendingSounds.Count > 0)
            {
                gPendingSounds.RemoveAt(0);

                if (gPendingSounds.Count > 0)
                {
                    PlaySound(gPendingSounds[0], OnPendingSoundComplete);
                }
                else
                {
                    mPlayingPendingSounds = false;
                }
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            ConfirmWindow pCW = new ConfirmWindow("Are you sure you want to exit the program?");
            var result = pCW.ShowDialog();

            // Only an explicit false result cancels the close; true or null lets it proceed.
            if (result == false)
            {
                e.Cancel = true;
                return;
            }

            // CreateSubKey opens the key if it already exists, so the value is overwritten on each
            // exit.
            var key = Registry.CurrentUser.CreateSubKey("Slam-In\\Settings");

            key.SetValue("IP", mShowingPub);
            key.Close();

            mDefStyle = this.BtnReset.Style;
            mAppLogic.OnClosing();            
        }

        public void UpdateTitle()
        {
            this.Title = "Slam-In Match Manager";
        }
      }
}
