/*
 * A dialog for the toss-up timer settings, bound live to AppData.gInstance and using a
 * snapshot-and-restore pattern. The constructor copies 22 settings into private fields, and
 * BtnCancel_Click puts them back through ResetSettings. OK only closes the dialog with a true
 * result. The selection and text handlers keep dependent settings in step. When the reset type
 * index is 0, the reset-after-incorrect value follows the ring-in value. The reset and
 * preserve-minimum indexes may not both be 0; when they are, the preserve index is forced to 1.
 */
using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.Model;


namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for TossUpQuestionTimerSettings.xaml
    /// </summary>
    public partial class TossUpQuestionTimerSettings : Window 
    {
        /// <summary>
        /// Snapshot of the toss-up timer settings at open time; only ResetSettings reads these
        /// fields.
        /// </summary>
        int _tossuptimerRingInIndex;
        int _tossuptimerRingInValue;
        int _tossuptimerTimedAnswerIndex;
        int _tossuptimerTimedAnswerExpSoundIndex;
        int _tossuptimerTimedAnswerValue;
        int _tossuptimerComputationTimeIndex;
        int _tossuptimerComputationTimeValue;
        int _tossuptimerNonTimedReadingModeIndex;
        int _tossuptimerPausedRingInTimerIndex;
        int _tossuptimerResetIncorrectIndex;
        int _tossuptimerResetIncorrectTypeIndex;
        int _tossuptimerResetIncorrectValue;
        int _tossuptimerAddTimeAfterIndex;
        int _tossuptimerAddTimeAfterValue;
        int _tossuptimerPreserveMinRingInIndex;
        int _tossuptimerPreserveMinRingInValue;
        int _tossuptimerPlayRingInTimeSoundIndex;
        int _tossuptimerDisplayRingTimerIndex;
        int _tossuptimerDisplayRingTimerValue;
        int _tossuptimerPlayRingInAlertIndex;
        int _tossuptimerEarlyRingInDetIndex;
        int _tossuptimerAutoDetectRinginIndex;


        public TossUpQuestionTimerSettings()
        {
            InitializeComponent();
            // The controls bind to the shared instance, so edits apply immediately and Cancel must
            // copy the snapshot back.
            DataContext = AppData.gInstance;
            _tossuptimerRingInIndex = AppData.gInstance.TossuptimerRingInIndex;
            _tossuptimerRingInValue = AppData.gInstance.TossuptimerRingInValue;
            _tossuptimerTimedAnswerIndex = AppData.gInstance.TossuptimerTimedAnswerIndex;
            _tossuptimerTimedAnswerExpSoundIndex = AppData.gInstance.TossuptimerTimedAnswerExpSoundIndex;
            _tossuptimerTimedAnswerValue = AppData.gInstance.TossuptimerTimedAnswerValue;
            _tossuptimerComputationTimeIndex = AppData.gInstance.TossuptimerComputationTimeIndex;
            _tossuptimerComputationTimeValue = AppData.gInstance.TossuptimerComputationTimeValue;
            _tossuptimerNonTimedReadingModeIndex = AppData.gInstance.TossuptimerNonTimedReadingModeIndex;
            _tossuptimerPausedRingInTimerIndex = AppData.gInstance.TossuptimerPausedRingInTimerIndex;
            _tossuptimerResetIncorrectIndex = AppData.gInstance.TossuptimerResetIncorrectIndex;
            _tossuptimerResetIncorrectTypeIndex = AppData.gInstance.TossuptimerResetIncorrectTypeIndex;
            _tossuptimerResetIncorrectValue = AppData.gInstance.TossuptimerResetIncorrectValue;
            _tossuptimerAddTimeAfterIndex = AppData.gInstance.TossuptimerAddTimeAfterIndex;
            _tossuptimerAddTimeAfterValue = AppData.gInstance.TossuptimerAddTimeAfterValue;
            _tossuptimerPreserveMinRingInIndex = AppData.gInstance.TossuptimerPreserveMinRingInIndex;
            _tossuptimerPreserveMinRingInValue = AppData.gInstance.TossuptimerPreserveMinRingInValue;
            _tossuptimerPlayRingInTimeSoundIndex = AppData.gInstance.TossuptimerPlayRingInTimeSoundIndex;
            _tossuptimerDisplayRingTimerIndex = AppData.gInstance.TossuptimerDisplayRingTimerIndex;
            _tossuptimerDisplayRingTimerValue = AppData.gInstance.TossuptimerDisplayRingTimerValue;
            _tossuptimerPlayRingInAlertIndex = AppData.gInstance.TossuptimerPlayRingInAlertIndex;
            _tossuptimerEarlyRingInDetIndex = AppData.gInstance.TossuptimerEarlyRingInDetIndex;
            _tossuptimerAutoDetectRinginIndex = AppData.gInstance.TossuptimerAutoDetectRinginIndex;

        }


        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {

            DialogResult = true;

        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Once DialogResult is false, this writes back the values captured in the constructor
            // and discards the user's edits.
            this.ResetSettings();
        }

        /// <summary>
        /// Copies each of the 22 snapshot fields back into the matching AppData property, one
        /// assignment per setting.
        /// </summary>
        private void ResetSettings() 
        {

            AppData.gInstance.TossuptimerRingInIndex = this._tossuptimerRingInIndex;
            AppData.gInstance.TossuptimerRingInValue = this._tossuptimerRingInValue;
            AppData.gInstance.TossuptimerTimedAnswerIndex = this._tossuptimerTimedAnswerIndex;
            AppData.gInstance.TossuptimerTimedAnswerExpSoundIndex = this._tossuptimerTimedAnswerExpSoundIndex;
            AppData.gInstance.TossuptimerTimedAnswerValue = this._tossuptimerTimedAnswerValue;
            AppData.gInstance.TossuptimerComputationTimeIndex = this._tossuptimerComputationTimeIndex;
            AppData.gInstance.TossuptimerComputationTimeValue = this._tossuptimerComputationTimeValue;
            AppData.gInstance.TossuptimerNonTimedReadingModeIndex = this._tossuptimerNonTimedReadingModeIndex;
            AppData.gInstance.TossuptimerPausedRingInTimerIndex = this._tossuptimerPausedRingInTimerIndex;
            AppData.gInstance.TossuptimerResetIncorrectIndex = this._tossuptimerResetIncorrectIndex;
            AppData.gInstance.TossuptimerResetIncorrectTypeIndex = this._tossuptimerResetIncorrectTypeIndex;
            AppData.gInstance.TossuptimerResetIncorrectValue = this._tossuptimerResetIncorrectValue;
            AppData.gInstance.TossuptimerAddTimeAfterIndex = this._tossuptimerAddTimeAfterIndex;
            AppData.gInstance.TossuptimerAddTimeAfterValue = this._tossuptimerAddTimeAfterValue;
            AppData.gInstance.TossuptimerPreserveMinRingInIndex = this._tossuptimerPreserveMinRingInIndex;
            AppData.gInstance.TossuptimerPreserveMinRingInValue = this._tossuptimerPreserveMinRingInValue;
            AppData.gInstance.TossuptimerPlayRingInTimeSoundIndex = this._tossuptimerPlayRingInTimeSoundIndex;
            AppData.gInstance.TossuptimerDisplayRingTimerIndex = this._tossuptimerDisplayRingTimerIndex;
            AppData.gInstance.TossuptimerDisplayRingTimerValue = this._tossuptimerDisplayRingTimerValue;
            AppData.gInstance.TossuptimerPlayRingInAlertIndex = this._tossuptimerPlayRingInAlertIndex;
            AppData.gInstance.TossuptimerEarlyRingInDetIndex = this._tossuptimerEarlyRingInDetIndex;
            AppData.gInstance.TossuptimerAutoDetectRinginIndex = this._tossuptimerAutoDetectRinginIndex;

        }

        private void WrongAnswerPen_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // With reset type index 0, the reset-after-incorrect value mirrors the ring-in value,
            // so RingInValue 10 makes ResetIncorrectValue 10. Any other type index leaves the
            // reset value as the user entered it.
            if (AppData.gInstance.TossuptimerResetIncorrectTypeIndex == 0)
            {
                AppData.gInstance.TossuptimerResetIncorrectValue = AppData.gInstance.TossuptimerRingInValue;
            }
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int seconds;
            // Reads the ring-in box's text directly rather than the bound property. Typing "8"
            // with type index 0 sets ResetIncorrectValue to 8, while non-numeric text or another
            // type index changes nothing.
            if (AppData.gInstance.TossuptimerResetIncorrectTypeIndex == 0 && int.TryParse(RingInTimerVal.Text, out seconds))
            {
                AppData.gInstance.TossuptimerResetIncorrectValue = seconds;
            }
        }

        /// <summary>
        /// Set while ResetRinginTimer_SelectionChanged is running, so a nested call to that handler
        /// during the same update returns at once.
        /// </summary>
        private bool mLock = false;

        private void ResetRinginTimer_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (mLock)
            {
                return;
            }
            mLock = true;
            // Index 0 on both the reset and the preserve-minimum choices is not allowed. Choosing
            // reset index 0 while preserve is 0 moves preserve to index 1.
            if (AppData.gInstance.TossuptimerResetIncorrectIndex == 0 && AppData.gInstance.TossuptimerPreserveMinRingInIndex == 0)
            {
                AppData.gInstance.TossuptimerPreserveMinRingInIndex = 1;
            }
            mLock = false;
        }

        private void PreserveMinRinginTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Enforces the same rule as the reset handler, from the preserve-minimum side. When it
            // forces index 1, it also seeds PreserveMinRingInValue from the ring-in value, so
            // RingInValue 10 gives 10. Unlike the reset handler, this one does not use mLock.
            if (AppData.gInstance.TossuptimerResetIncorrectIndex == 0 && AppData.gInstance.TossuptimerPreserveMinRingInIndex == 0)
            {
                AppData.gInstance.TossuptimerPreserveMinRingInIndex = 1;
                AppData.gInstance.TossuptimerPreserveMinRingInValue = AppData.gInstance.TossuptimerRingInValue;
            }
        }
    }

}
