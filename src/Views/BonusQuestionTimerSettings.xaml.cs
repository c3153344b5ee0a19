/*
 * Keeps the seventeen bonus timer and deliberation settings of the shared AppData instance as they
 * were when the window opened, while the window's controls edit AppData itself. The constructor
 * takes the snapshot, OK closes with the edits left in AppData, and Cancel closes and then writes
 * every snapshot value back through the same AppData properties, so nothing typed in the window
 * survives a cancel.
 */
using System.Windows;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Edits the bonus answer timer and deliberation settings in AppData through two-way
    /// bindings; Cancel restores the values the window opened with.
    /// </summary>
    public partial class BonusQuestionTimerSettings : Window
    {
        /// <summary>
        /// One int field per bound AppData property, covering the answer timer and the deliberation
        /// settings; a setting added to the window needs a field here, a line in the constructor
        /// and a line in RestoreSettings, or Cancel will leave its edit in place.
        /// </summary>
        private int _bonusquestiontimerTimedAnswerIndex;
        private int _bonusquestiontimerControllingTeamValue;
        private int _bonusquestiontimerOtherTeamValue;
        private int _bonusquestiontimerTimeImmIndex;
        private int _bonusquestiontimerCompTimeContTeamIndex;
        private int _bonusquestiontimerDispAnswerTimerAlert;
        private int _bonusquestiontimerDispAnswerTimerSeconds;
        private int _bonusquestiontimerPlayAnswerAlertSound;
        private int _bonusquestiontimerPlayAnswerExpSoundIndex;
        private int _bonusquestiondelibDelibIndex;
        private int _bonusquestiondelibDelibValue;
        private int _bonusquestiondelibEnableEndDelibIndex;
        private int _bonusquestiondelibAnswerDuringDelibIndex;
        private int _bonusquestiondelibPlayDelibExpSoundIndex;
        private int _bonusquestiondelibAlertIndex;
        private int _bonusquestiondelibAlertValue;
        private int _bonusquestiondelibPlayDelibAlertSoundIndex;

        public BonusQuestionTimerSettings()
        {
            InitializeComponent();
            // From here the bindings in the markup resolve against AppData.gInstance, so the
            // window holds no copy of its own to edit, and the snapshot below is what makes Cancel
            // possible.
            DataContext = AppData.gInstance;
            // The snapshot is read from the same instance the window binds to, so the saved values
            // and the edited values come from one AppData object.
            _bonusquestiontimerTimedAnswerIndex = AppData.gInstance.BonusquestiontimerTimedAnswerIndex;
            _bonusquestiontimerControllingTeamValue = AppData.gInstance.BonusquestiontimerControllingTeamValue;
            _bonusquestiontimerOtherTeamValue = AppData.gInstance.BonusquestiontimerOtherTeamValue;
            _bonusquestiontimerTimeImmIndex = AppData.gInstance.BonusquestiontimerTimeImmIndex;
            _bonusquestiontimerCompTimeContTeamIndex = AppData.gInstance.BonusquestiontimerCompTimeContTeamIndex;
            _bonusquestiontimerDispAnswerTimerAlert = AppData.gInstance.BonusquestiontimerDispAnswerTimerAlert;
            _bonusquestiontimerDispAnswerTimerSeconds = AppData.gInstance.BonusquestiontimerDispAnswerTimerSeconds;
            _bonusquestiontimerPlayAnswerAlertSound = AppData.gInstance.BonusquestiontimerPlayAnswerAlertSound;
            _bonusquestiontimerPlayAnswerExpSoundIndex = AppData.gInstance.BonusquestiontimerPlayAnswerExpSoundIndex;
            _bonusquestiondelibDelibIndex = AppData.gInstance.BonusquestiondelibDelibIndex;
            _bonusquestiondelibDelibValue = AppData.gInstance.BonusquestiondelibDelibValue;
            _bonusquestiondelibEnableEndDelibIndex = AppData.gInstance.BonusquestiondelibEnableEndDelibIndex;
            _bonusquestiondelibAnswerDuringDelibIndex = AppData.gInstance.BonusquestiondelibAnswerDuringDelibIndex;
            _bonusquestiondelibPlayDelibExpSoundIndex = AppData.gInstance.BonusquestiondelibPlayDelibExpSoundIndex;
            _bonusquestiondelibAlertIndex = AppData.gInstance.BonusquestiondelibAlertIndex;
            _bonusquestiondelibAlertValue = AppData.gInstance.BonusquestiondelibAlertValue;
            _bonusquestiondelibPlayDelibAlertSoundIndex = AppData.gInstance.BonusquestiondelibPlayDelibAlertSoundIndex;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is copied on OK: the bindings have already written each change into AppData,
            // so closing is all that remains.
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            // DialogResult is set before the restore; the handler carries on after the close
            // request, so the snapshot is still written back.
            DialogResult = false;
            RestoreSettings();
        }

        private void RestoreSettings()
        {
            // Writes the values back in the order they were taken, each through its AppData
            // property rather than a field, so the same setter the binding used runs again with
            // the old value.
            AppData.gInstance.BonusquestiontimerTimedAnswerIndex = _bonusquestiontimerTimedAnswerIndex;
            AppData.gInstance.BonusquestiontimerControllingTeamValue = _bonusquestiontimerControllingTeamValue;
            AppData.gInstance.BonusquestiontimerOtherTeamValue = _bonusquestiontimerOtherTeamValue;
            AppData.gInstance.BonusquestiontimerTimeImmIndex = _bonusquestiontimerTimeImmIndex;
            AppData.gInstance.BonusquestiontimerCompTimeContTeamIndex = _bonusquestiontimerCompTimeContTeamIndex;
            AppData.gInstance.BonusquestiontimerDispAnswerTimerAlert = _bonusquestiontimerDispAnswerTimerAlert;
            AppData.gInstance.BonusquestiontimerDispAnswerTimerSeconds = _bonusquestiontimerDispAnswerTimerSeconds;
            AppData.gInstance.BonusquestiontimerPlayAnswerAlertSound = _bonusquestiontimerPlayAnswerAlertSound;
            AppData.gInstance.BonusquestiontimerPlayAnswerExpSoundIndex = _bonusquestiontimerPlayAnswerExpSoundIndex;
            AppData.gInstance.BonusquestiondelibDelibIndex = _bonusquestiondelibDelibIndex;
            AppData.gInstance.BonusquestiondelibDelibValue = _bonusquestiondelibDelibValue;
            AppData.gInstance.BonusquestiondelibEnableEndDelibIndex = _bonusquestiondelibEnableEndDelibIndex;
            AppData.gInstance.BonusquestiondelibAnswerDuringDelibIndex = _bonusquestiondelibAnswerDuringDelibIndex;
            AppData.gInstance.BonusquestiondelibPlayDelibExpSoundIndex = _bonusquestiondelibPlayDelibExpSoundIndex;
            AppData.gInstance.BonusquestiondelibAlertIndex = _bonusquestiondelibAlertIndex;
            AppData.gInstance.BonusquestiondelibAlertValue = _bonusquestiondelibAlertValue;
            AppData.gInstance.BonusquestiondelibPlayDelibAlertSoundIndex = _bonusquestiondelibPlayDelibAlertSoundIndex;
        }
    }
}
