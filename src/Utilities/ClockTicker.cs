/*
 * Counts down whole seconds on the WPF dispatcher: a one-second DispatcherTimer ticks, and while
 * the running flag is set each tick decrements the count, reports it through mTick, fires
 * mTimeExpired on the step that reaches zero, then clears the flag. SetTotalTime loads the count;
 * Resume and Pause set the flag and start or stop the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace QuizBowlMatch.Utilities
{
    class ClockTicker
    {
        public Action mTimeExpired;
        public Action<int, bool> mTick;

        private DispatcherTimer mDispatchTimer;
        private int mTotalSeconds;
        private bool mRunning;


        public ClockTicker()
        {
            if(mDispatchTimer == null)
            {
                mDispatchTimer = new DispatcherTimer();
                mDispatchTimer.Tick += dispatcherTimer_Tick;
                mDispatchTimer.Interval = new TimeSpan(0, 0, 1);
                // The timer ticks from construction, but each tick returns early until Resume sets
                // the running flag.
                mDispatchTimer.Start();
            }
        }

        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            bool timeExpired = false;

            if (!mRunning)
                return;

            // Expiry is flagged only on the step from 1 to 0; below that the count is clamped at
            // 0.
            if (mTotalSeconds > 0 && (mTotalSeconds - 1) <= 0)
            {
                timeExpired = true;
            }
            mTotalSeconds--;

            if (mTotalSeconds < 0)
            {
                mTotalSeconds = 0;
            }

            if (mTick != null)
            {
                // The flag passed here is always true, even on the final tick, because it is
                // cleared only afterwards.
                mTick(mTotalSeconds, mRunning); 
            }

            if (timeExpired && mTimeExpired != null)
            {
                mTimeExpired();
            }

            if (mTotalSeconds == 0)
            {
                mRunning = false;
            }
        }

        public void Resume()
        {
            mRunning = true;
            mDispatchTimer.Start();
        }

        public void Pause()
        {
            mRunning = false;
            mDispatchTimer.Stop();
        }

        public void SetTotalTime(int sec)
        {
            mTotalSeconds = sec;
        }

        public int GetTotalTime()
        {
            return mTotalSeconds;
        }

        public bool IsRunning()
        {
            return mRunning;
        }
    }
}
