/*
 * Displays and drives a countdown clock for quiz answers, wrapping a ClockTicker whose tick
 * delegate feeds RefreshTime with the remaining seconds and a running flag. RefreshTime writes the
 * formatted value into both the label and the hidden edit box. When the header reads "Answer
 * Timer", RefreshTime hands off to the alert logic, which turns the clock red and plays a sound
 * once per threshold crossing. Resets and typed values round-trip through the edit box text via
 * ClockToSec before being loaded back into the ticker. The public methods let the surrounding
 * window start, pause, toggle, extend and query the ticker.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuizBowlMatch.Utilities;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Model;
using Color = System.Windows.Media.Color;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for AnswerTimer.xaml
    /// </summary>
    public partial class AnswerTimer : UserControl
    {
        /// <summary>
        /// Holds the remaining time; its mTick delegate is wired to RefreshTime, so every tick
        /// redraws the clock.
        /// </summary>
        private ClockTicker mTicker;
        bool mPlaySound = true;
        System.Media.SoundPlayer mSndPlayer = new System.Media.SoundPlayer();
        private int mLastTick = (int)new TimeSpan(0, 0, 0).TotalSeconds;
        /// <summary>
        /// Value that ResetTimer restores; it stays 0 until a non-negative override is passed.
        /// </summary>
        private int mOrigValue = 0;
        /// <summary>
        /// Latch that lets the alert sound play once per crossing; it is cleared whenever the
        /// tossup or bonus check draws the clock without the alert.
        /// </summary>
        private bool mPlayedAlert = false;

        public AnswerTimer()
        {
            InitializeComponent();

            // The edit box starts hidden so only the label shows the time; WeLostFocus hides it
            // again after an edit.
            EdtClock.Visibility = System.Windows.Visibility.Hidden;
            mTicker = new ClockTicker();
            mTicker.mTick += RefreshTime;
            // Draws the initial "0" before any tick arrives.
            RefreshTime(0, false);
        }

        public void TurnOffButtons()
        {

        }

        public void RefreshTime(int totalSec, bool running)
        {
            TimeSpan ts = new TimeSpan(0, 0, totalSec);
            string format = "{0}:{1:00}";

            // Minutes come from TotalMinutes, so 75 seconds gives "1:15".
            string text = string.Format(format, (int)ts.TotalMinutes, ts.Seconds);
            // Exactly one minute is shown as "60" rather than "1:00"; ClockToSec maps "60" back to
            // 60 seconds.
            if (text == "1:00")
            {
                text = "60";
            }
            // Under a minute only the seconds are shown, so 45 gives "45" with no leading "0:".
            if (ts.TotalMinutes < 1)
            {
                text = ts.Seconds.ToString();
            }
            this.LblClock.Content = text;
            this.EdtClock.Text = text;

            // Alerts apply only when the header is exactly this string, so other headers set
            // through SetHeader get a plain clock.
            if (this.LblHeader.Content is string && ((string)this.LblHeader.Content) == "Answer Timer")
            {
                this.HandleAnswerTimerAlerts(totalSec);
            }
        }
        /// <summary>
        /// Runs the same check for the tossup and bonus states. When that state's alert setting
        /// equals 0 and the seconds are at or below its threshold, the label turns white on red;
        /// otherwise it goes back to black on transparent.
        /// </summary>
        private void HandleAnswerTimerAlerts(int totalSec)
        {
            // Tossup Answer Timer
            if (AppLogic.gInstance.mState == AppLogic.GameState.ST_TOSSUP_IDLE_BUZZED && MainWindow.gInstance.mGameState.hasPlayedTossup)
            {
                if (AppData.gInstance.TossuptimerDispAnswerTimerAlert == 0 &&
                totalSec <= AppData.gInstance.TossuptimerDispAnswerTimerSeconds)
                {
                    if (AppData.gInstance.TossuptimerPlayAnswerAlertSound == 0)
                    {
                        // The sound plays only while the ticker runs, so a paused or reset clock
                        // showing a low value stays silent.
                        if (!mPlayedAlert && mTicker.IsRunning())
                        {
                            mPlayedAlert = true;
                            MainWindow.PlaySoundNew("Sounds/AlertLevelSound.wav");
                        }
                    }
                    this.LblClock.Background = System.Windows.Media.Brushes.Red;
                    this.LblClock.Foreground = System.Windows.Media.Brushes.White;
                }
                else
                {
                    mPlayedAlert = false;
                    this.LblClock.Background = System.Windows.Media.Brushes.Transparent;
                    this.LblClock.Foreground = System.Windows.Media.Brushes.Black;
                }
            }

            // Bonus Answer Timer
            if (AppLogic.gInstance.mState == AppLogic.GameState.ST_BONUS)
            {
                if (AppData.gInstance.BonusquestiontimerDispAnswerTimerAlert == 0 &&
                totalSec <= AppData.gInstance.BonusquestiontimerDispAnswerTimerSeconds)
                {
                    if (AppData.gInstance.BonusquestiontimerPlayAnswerAlertSound == 0)
                    {
                        if (!mPlayedAlert && mTicker.IsRunning())
                        {
                            mPlayedAlert = true;
                            MainWindow.PlaySoundNew("Sounds/AlertLevelSound.wav");
                        }
                    }
                    this.LblClock.Background = System.Windows.Media.Brushes.Red;
                    this.LblClock.Foreground = System.Windows.Media.Brushes.White;
                }
                else
                {
                    mPlayedAlert = false;
                    this.LblClock.Background = System.Windows.Media.Brushes.Transparent;
                    this.LblClock.Foreground = System.Windows.Media.Brushes.Black;
                }
            }
        }
        private void LblClock_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        private void EdtClock_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void EdtClock_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Parses the shown text back to seconds: "45" becomes "0:45", then "00:0:45", which parses
        /// as 45; "1:15" becomes "00:1:15", which is 75 seconds.
        /// </summary>
        private int ClockToSec(string time)
        {
            int i;
            if (int.TryParse(time, out i))
            {
                time = "0:" + i;
            }
            // special case where I want "1:00" to become 60 seconds
            if (time == "0:60")
            {
                time = "1:00";
            }
            TimeSpan ts;
            if (TimeSpan.TryParse("00:" + time, System.Globalization.CultureInfo.InvariantCulture, out ts))
            {
                return (int)ts.TotalSeconds;
            }
            // Text that does not parse falls back to the ticker's current total, so the time is
            // left unchanged.
            return this.mTicker.GetTotalTime();
        }

        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The preview handler sees the key before child controls do, so pressing S anywhere
            // inside the control resumes the clock.
            if (e.Key == Key.S)
            {
                mTicker.Resume();
            }
        }

        /// <summary>
        /// Commits a typed time. It parses the edit box and loads the value into the paused ticker,
        /// then fires the tick delegate so the label redraws.
        /// </summary>
        public void WeLostFocus()
        {
            EdtClock.Visibility = System.Windows.Visibility.Hidden;
            mTicker.SetTotalTime(ClockToSec(this.EdtClock.Text));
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
            mTicker.SetTotalTime(mTicker.GetTotalTime() + time);
        }

        public void ResetTimer(int overrideValue = -1)
        {
            if (overrideValue >= 0)
            {
                mOrigValue = overrideValue;
            }
            // Writes the reset value into the edit box so the next line can read it back through
            // ClockToSec.
            RefreshTime(mOrigValue, false);
            mTicker.SetTotalTime(ClockToSec(this.EdtClock.Text));
            mTicker.Pause();
            // Firing the tick redraws through RefreshTime, which may paint the alert colors, so
            // the colors are reset after it.
            mTicker.mTick(mTicker.GetTotalTime(), false);

            LblClock.Background = Brushes.Transparent;
            LblClock.Foreground = Brushes.Black;
        }

        public void SetHeader(string header)
        {
            this.LblHeader.Content = header;
        }

        /// <summary>
        /// Loads a new total and redraws it without pausing or resuming the ticker.
        /// </summary>
        public void SetAnswerTime(int time)
        {
            this.mTicker.SetTotalTime(time);
            RefreshTime(time, false);
            LblClock.Background = Brushes.Transparent;
            LblClock.Foreground = Brushes.Black;
        }

        public void StartAnswerTimer()
        {
            this.mTicker.Resume();
        }

        public void StopAnswerTimer()
        {
            this.mTicker.Pause();
        }

        public void ToggleAnswerTimer()
        {
            if (mTicker.IsRunning())
            {
                mTicker.Pause();
            }
            else
            {
                mTicker.Resume();
            }
        }

        public void ShowAnswerTimer()
        {
            
        }

        public void HideAnswerTimer()
        {
            
        }
    }
}
