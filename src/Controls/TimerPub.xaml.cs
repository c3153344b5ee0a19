/*
 * Public-display copy of the game clock: it takes its ticker from AppLogic's GetGameClock, as
 * Timer does, and redraws on each mTick with the same formatting and a red label at 10 seconds or
 * fewer. Double-clicking pauses the ticker and opens an edit box; when the box closes, WeLostFocus
 * stores the parsed seconds, keeps the ticker paused and fires mTick so all subscribers redraw.
 * The ticker field is static, so every TimerPub shares it and each constructor reassigns it.
 */
using QuizBowlMatch.Utilities;
using QuizBowlMatch.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Media;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for TimerPub.xaml
    /// </summary>
    public partial class TimerPub : UserControl
    {
        private static Utilities.ClockTicker mTicker = null;     // runs event queue

        public TimerPub()
        {
            this.InitializeComponent();
            EdtClock.Visibility = System.Windows.Visibility.Hidden;
            mTicker = AppLogic.gInstance.GetGameClock();
            RefreshTime(0, false);
            mTicker.mTick += RefreshTime;
        }

        public void TurnOffButtons()
        {
        }

        public void RefreshTime(int totalSec, bool running = false)
        {
            // 75 seconds shows 1:15, exactly 60 shows 60, and 45 shows 45.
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

            // Alert if time is <= 10 seconds
            if (totalSec <= 10)
            {
                LblClock.Background = Brushes.Red;
                LblClock.Foreground = Brushes.White;
            }
            else
            {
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
            // Bare seconds such as 45 become 0:45, and 60 is turned into 1:00 below; text that
            // still does not parse leaves the ticker's total as it is.
            if (int.TryParse(time, out seconds))
            {
                time = $"0:{seconds}";
            }

            // Simulate 60 to be 1:00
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
            // Runs on both Return and loss of focus, so either one closes the editor and commits
            // the text; the ticker stays paused until Start, the S key or another caller resumes
            // it.
            mTicker.SetTotalTime(ClockToSec(EdtClock.Text));
            mTicker.Pause();
            mTicker.mTick(mTicker.GetTotalTime(), false);
        }
    }
}
