/*
 * Shows a countdown taken from AppLogic's ring-in clock, and by its header text serves as the
 * ring-in, timeout, deliberation or computation timer. Each mTick calls RefreshTime, which formats
 * the seconds, picks the alert rules from the header set by SetHeader, and plays notime.wav when
 * the count reaches zero. The alert handlers read their thresholds and switches from AppData,
 * colour the label red at or below a threshold, and play an alert sound once per crossing, tracked
 * in mPlayedAlert. Edits and ResetTimer write to the ticker, pause it and fire mTick so
 * subscribers redraw; AddTime only changes the total.
 */
using QuizBowlMatch.Utilities;
using QuizBowlMatch.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Media;
using QuizBowlMatch.Model;
using Microsoft.Win32;
using QuizBowlMatch;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for TimerRingIn.xaml
    /// </summary>
    public partial class TimerRingIn : UserControl
    {
        /// <summary>
        /// Static, so every TimerRingIn shares one field; each constructor reassigns it from
        /// GetRingInClock.
        /// </summary>
        private static Utilities.ClockTicker mTicker = null;     // runs event queue
        /// <summary>
        /// Set by AllowZeroSound; while false, reaching zero is silent.
        /// </summary>
        private bool mPlaySound = true;
        private System.Media.SoundPlayer mSndPlayer = new System.Media.SoundPlayer();
        /// <summary>
        /// Seconds shown by the previous refresh, so the zero sound plays only on the step from
        /// above zero to zero.
        /// </summary>
        private int mLastTick = 0;
        /// <summary>
        /// The value ResetTimer returns to; 0 until a reset passes an override.
        /// </summary>
        private int mOrigValue = 0;
        /// <summary>
        /// Set once an alert sound has played during the current stretch at or below the threshold;
        /// cleared when the time is above the threshold or the alert is off, so the next crossing
        /// can sound again.
        /// </summary>
        bool mPlayedAlert = false;

        public TimerRingIn()
        {
            this.InitializeComponent();
            EdtClock.Visibility = System.Windows.Visibility.Hidden;
            mTicker = AppLogic.gInstance.GetRingInClock();
            RefreshTime(0, false);
            mTicker.mTick += RefreshTime;
        }

        public void TurnOffButtons()
        {
        }

        public void RefreshTime(int totalSec, bool running)
        {
            TimeSpan span = new TimeSpan(0, 0, totalSec);
            string clock = $"{(int)span.TotalMinutes}:{span.Seconds:00}";
            if (clock == "1:00")
            {
                clock = "60";
            }
            if (span.TotalMinutes < 1)
            {
                clock = span.Seconds.ToString();
            }

            LblClock.Content = clock;
            EdtClock.Text = clock;

            AppData.gInstance.ClockTime = clock;

            // The header text picks the rules, so SetHeader must pass one of these strings
            // exactly, apart from surrounding spaces; Computation and any other header leave the
            // label colours as they were.
            switch (LblHeader.Content.ToString().Trim())
            {
                case "Ring-In Timer":
                case "Ring-in Timer":
                    HandleRingInAlerts(totalSec);
                    break;
                case "Timeout Timer":
                    HandleTimeoutAlerts(totalSec);
                    break;
                case "Deliberation Timer":
                    HandleDelibAlerts(totalSec);
                    break;
                case "Computation":
                    // Do nothing
                    break;
                default:
                    // Do nothing
                    break;
            }

            // Play notime.wav when time goes to 0, unless AllowZeroSound(false) turned it off;
            // this overrides any other sounds if they are 
            // supposed to go off at the time of 0
            if ((totalSec == 0) && (mLastTick > 0) && mPlaySound)
            {
                // Example: ticks 2, 1, 0 play the sound on the 0; a second refresh at 0 finds
                // mLastTick already 0 and stays silent.
                mSndPlayer.SoundLocation = "Sounds/notime.wav";
                // A missing or unplayable file is ignored so the clock keeps going.
                try
                {
                    mSndPlayer.Play();
                }
                catch
                {

                }
            }
            mLastTick = totalSec;
        }

        private void HandleDelibAlerts(int totalSec)
        {
            // With hasPlayedTeam set, the Teamquestion settings and AlertLevelSound.wav apply;
            // otherwise the Bonusquestiondelib settings and AlertSound.wav.
            if (MainWindow.gInstance.mGameState.hasPlayedTeam)
            {
                // An alert index of 0 turns the alert on; with the default value of 10, the label
                // is red from 10 seconds down.
                if (AppData.gInstance.TeamquestionDelibTimerAlertIndex == 0)
                {
                    if (totalSec <= AppData.gInstance.TeamquestionDelibTimerValue)
                    {
                        if (AppData.gInstance.TeamquestionPlayDelibSoundIndex == 0)
                        {
                            // The sound plays only while the ticker runs, and only once until the
                            // time rises above the threshold again.
                            if (!mPlayedAlert && mTicker.IsRunning())
                            {
                                mPlayedAlert = true;
                                MainWindow.PlaySoundNew("Sounds/AlertLevelSound.wav");
                            }
                        }
                        LblClock.Background = Brushes.Red;
                        LblClock.Foreground = Brushes.White;
                    }
                    else
                    {
                        mPlayedAlert = false;
                        LblClock.Background = Brushes.Transparent;
                        LblClock.Foreground = Brushes.Black;
                    }
                }
                else
                {
                    mPlayedAlert = false;
                    LblClock.Background = Brushes.Transparent;
                    LblClock.Foreground = Brushes.Black;
                }
            }
            else
            {   
                // Defaults: alert on, a threshold of 2 seconds, and its sound on.
                if (AppData.gInstance.BonusquestiondelibAlertIndex == 0)
                {
                    if (totalSec <= AppData.gInstance.BonusquestiondelibAlertValue)
                    {
                        if (AppData.gInstance.BonusquestiondelibPlayDelibAlertSoundIndex == 0)
                        {
                            if (!mPlayedAlert && mTicker.IsRunning())
                            {
                                mPlayedAlert = true;
                                MainWindow.PlaySoundNew("Sounds/AlertSound.wav");
                            }
                        }
                        LblClock.Background = Brushes.Red;
                        LblClock.Foreground = Brushes.White;
                    }
                    else
                    {
                        mPlayedAlert = false;
                        LblClock.Background = Brushes.Transparent;
                        LblClock.Foreground = Brushes.Black;
                    }
                }
                else
                {
                    mPlayedAlert = false;
                    LblClock.Background = Brushes.Transparent;
                    LblClock.Foreground = Brushes.Black;
                }
            }
        }

        private void HandleTimeoutAlerts(int totalSec)
        {
            // Timeouts only colour the label; with the defaults, alert on at 10, the label is red
            // from 10 seconds down.
            if (AppData.gInstance.TimeoutAlertIndex == 0)
            {
                if (totalSec <= AppData.gInstance.TimeoutAlertValue)
                {
                    LblClock.Background = Brushes.Red;
                    LblClock.Foreground = Brushes.White;
                }
                else
                {
                    mPlayedAlert = false;
                    LblClock.Background = Brushes.Transparent;
                    LblClock.Foreground = Brushes.Black;
                }
            }
            else
            {
                mPlayedAlert = false;
                LblClock.Background = Brushes.Transparent;
                LblClock.Foreground = Brushes.Black;
            }
        }

        private void HandleRingInAlerts(int totalSec)
        {
            // With the index at 0, the label is red from TossuptimerDisplayRingTimerValue seconds
            // down, 2 by default.
            if (AppData.gInstance.TossuptimerDisplayRingTimerIndex == 0)
            {
                    if (totalSec <= AppData.gInstance.TossuptimerDisplayRingTimerValue)
                    {
                        if (AppData.gInstance.TossuptimerPlayRingInAlertIndex == 0)
                        {
                            if (!mPlayedAlert && mTicker.IsRunning())
                            {
                                mPlayedAlert = true;
                                // The sound also needs TossuptimerPausedRingInTimerIndex to be 1,
                                // while its default is 0; mPlayedAlert is set whether or not the
                                // sound plays.
                                if (AppData.gInstance.TossuptimerPausedRingInTimerIndex == 1)
                                {
                                    MainWindow.PlaySoundNew("Sounds/AlertSound.wav");
                                }
                            }
                        }
                        LblClock.Background = Brushes.Red;
                        LblClock.Foreground = Brushes.White;
                    }
                    else
                    {
                        mPlayedAlert = false;
                        LblClock.Background = Brushes.Transparent;
                        LblClock.Foreground = Brushes.Black;
                    }
            }
            else
            {
                mPlayedAlert = false;
                LblClock.Background = Brushes.Transparent;
                LblClock.Foreground = Brushes.Black;
            }
        }

        private void LblClock_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Switch to the editable text box
            EdtClock.Visibility = System.Windows.Visibility.Visible;

            // Pause the ticker until edit has been done
            mTicker.Pause();
        }

        private void EdtClock_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                WeLostFocus();
            }
        }

        private void EdtClock_LostFocus(object sender, RoutedEventArgs e)
        {
            WeLostFocus();
        }

        private int ClockToSec(string time)
        {
            // Check for numbers only
            int seconds;
            // Same parsing as Timer's ClockToSec: 45, 60 and 1:30 give 45, 60 and 90, and text
            // that does not parse keeps the ticker's total.
            if (int.TryParse(time, out seconds))
            {
                time = $"0:{seconds}";
            }

            // Hack!!! Simulate 60 to be 1:00
            if (time == "0:60")
            {
                time = "1:00";
            }

            // Turn just sec value into time format
            if (TimeSpan.TryParse($"00:{time}", System.Globalization.CultureInfo.InvariantCulture, out TimeSpan value))
            {
                return (int)value.TotalSeconds;
            }

            return mTicker.GetTotalTime();
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            mTicker.Resume();
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            mTicker.Pause();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.S)
            {
                mTicker.Resume();
            }
        }

        public void WeLostFocus()
        {
            EdtClock.Visibility = System.Windows.Visibility.Hidden;
            // Commits the edited text, leaves the ticker paused and fires mTick so the label and
            // the other subscribers redraw.
            mTicker.SetTotalTime(ClockToSec(EdtClock.Text));
            mTicker.Pause();
            mTicker.mTick(mTicker.GetTotalTime(), false);
        }

        public bool IsRunning()
        {
            return mTicker.IsRunning();
        }

        public void PauseTimer()
        {
            mTicker.Pause();
        }

        public void ResumeTimer()
        {
            mTicker.Resume();
        }

        public int GetTime()
        {
            return mTicker.GetTotalTime();
        }

        public void AddTime(int time)
        {
            // Changes only the ticker's total; nothing here fires mTick or redraws the label.
            mTicker.SetTotalTime(mTicker.GetTotalTime() + time);
        }

        /// <summary>
        /// An overrideValue below 0 keeps the stored original. The value is shown by RefreshTime
        /// and its text is then parsed back: 75 shows 1:15 and returns 75, and 60 shows 60 and
        /// returns 60 through the 0:60 rule.
        /// </summary>
        public void ResetTimer(int overrideValue = -1)
        {
            if (overrideValue >= 0)
            {
                mOrigValue = overrideValue;
            }
            // RefreshTime also runs the alerts and the zero check, so resetting to 0 right after a
            // tick above zero plays notime.wav unless AllowZeroSound(false) was called.
            RefreshTime(mOrigValue, false);

            mTicker.SetTotalTime(ClockToSec(EdtClock.Text));
            mTicker.Pause();
            // Fires mTick, which calls this control's RefreshTime again with the same value.
            mTicker.mTick(mTicker.GetTotalTime(), false);

            
        }

        public void AllowZeroSound(bool allow)
        {
            mPlaySound = allow;
        }

        public void SetHeader(string header)
        {
            LblHeader.Content = header;
        }
    }
}
