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
        int mBonusquestiontimerTimedAnswerIndex;
        int mBonusquestiontimerControllingTeamValue;
        int mBonusquestiontimerOtherTeamValue;
        int mBonusquestiontimerTimeImmIndex;
        int mBonusquestiontimerCompTimeContTeamIndex;
        int mBonusquestiontimerDispAnswerTimerAlert;
        int mBonusquestiontimerDispAnswerTimerSeconds;
        int mBonusquestiontimerPlayAnswerAlertSound;
        int mBonusquestiontimerPlayAnswerExpSoundIndex;
        int mBonusquestiondelibDelibIndex;
        int mBonusquestiondelibDelibValue;
        int mBonusquestiondelibEnableEndDelibIndex;
        int mBonusquestiondelibAnswerDuringDelibIndex;
        int mBonusquestiondelibPlayDelibExpSoundIndex;
        int mBonusquestiondelibAlertIndex;
        int mBonusquestiondelibAlertValue;
        int mBonusquestiondelibPlayDelibAlertSoundIndex;

        public BonusQuestionTimerSettings()
        {
            InitializeComponent();
            DataContext = AppData.gInstance;
            mBonusquestiontimerTimedAnswerIndex = AppData.gInstance.BonusquestiontimerTimedAnswerIndex;
            mBonusquestiontimerControllingTeamValue = AppData.gInstance.BonusquestiontimerControllingTeamValue;
            mBonusquestiontimerOtherTeamValue = AppData.gInstance.BonusquestiontimerOtherTeamValue;
            mBonusquestiontimerTimeImmIndex = AppData.gInstance.BonusquestiontimerTimeImmIndex;
            mBonusquestiontimerCompTimeContTeamIndex = AppData.gInstance.BonusquestiontimerCompTimeContTeamIndex;
            mBonusquestiontimerDispAnswerTimerAlert = AppData.gInstance.BonusquestiontimerDispAnswerTimerAlert;
            mBonusquestiontimerDispAnswerTimerSeconds = AppData.gInstance.BonusquestiontimerDispAnswerTimerSeconds;
            mBonusquestiontimerPlayAnswerAlertSound = AppData.gInstance.BonusquestiontimerPlayAnswerAlertSound;
            mBonusquestiontimerPlayAnswerExpSoundIndex = AppData.gInstance.BonusquestiontimerPlayAnswerExpSoundIndex;
            mBonusquestiondelibDelibIndex = AppData.gInstance.BonusquestiondelibDelibIndex;
            mBonusquestiondelibDelibValue = AppData.gInstance.BonusquestiondelibDelibValue;
            mBonusquestiondelibEnableEndDelibIndex = AppData.gInstance.BonusquestiondelibEnableEndDelibIndex;
            mBonusquestiondelibAnswerDuringDelibIndex = AppData.gInstance.BonusquestiondelibAnswerDuringDelibIndex;
            mBonusquestiondelibPlayDelibExpSoundIndex = AppData.gInstance.BonusquestiondelibPlayDelibExpSoundIndex;
            mBonusquestiondelibAlertIndex = AppData.gInstance.BonusquestiondelibAlertIndex;
            mBonusquestiondelibAlertValue = AppData.gInstance.BonusquestiondelibAlertValue;
            mBonusquestiondelibPlayDelibAlertSoundIndex = AppData.gInstance.BonusquestiondelibPlayDelibAlertSoundIndex;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            RestoreSettings();
        }

        private void RestoreSettings()
        {
            AppData.gInstance.BonusquestiontimerTimedAnswerIndex = mBonusquestiontimerTimedAnswerIndex;
            AppData.gInstance.BonusquestiontimerControllingTeamValue = mBonusquestiontimerControllingTeamValue;
            AppData.gInstance.BonusquestiontimerOtherTeamValue = mBonusquestiontimerOtherTeamValue;
            AppData.gInstance.BonusquestiontimerTimeImmIndex = mBonusquestiontimerTimeImmIndex;
            AppData.gInstance.BonusquestiontimerCompTimeContTeamIndex = mBonusquestiontimerCompTimeContTeamIndex;
            AppData.gInstance.BonusquestiontimerDispAnswerTimerAlert = mBonusquestiontimerDispAnswerTimerAlert;
            AppData.gInstance.BonusquestiontimerDispAnswerTimerSeconds = mBonusquestiontimerDispAnswerTimerSeconds;
            AppData.gInstance.BonusquestiontimerPlayAnswerAlertSound = mBonusquestiontimerPlayAnswerAlertSound;
            AppData.gInstance.BonusquestiontimerPlayAnswerExpSoundIndex = mBonusquestiontimerPlayAnswerExpSoundIndex;
            AppData.gInstance.BonusquestiondelibDelibIndex = mBonusquestiondelibDelibIndex;
            AppData.gInstance.BonusquestiondelibDelibValue = mBonusquestiondelibDelibValue;
            AppData.gInstance.BonusquestiondelibEnableEndDelibIndex = mBonusquestiondelibEnableEndDelibIndex;
            AppData.gInstance.BonusquestiondelibAnswerDuringDelibIndex = mBonusquestiondelibAnswerDuringDelibIndex;
            AppData.gInstance.BonusquestiondelibPlayDelibExpSoundIndex = mBonusquestiondelibPlayDelibExpSoundIndex;
            AppData.gInstance.BonusquestiondelibAlertIndex = mBonusquestiondelibAlertIndex;
            AppData.gInstance.BonusquestiondelibAlertValue = mBonusquestiondelibAlertValue;
            AppData.gInstance.BonusquestiondelibPlayDelibAlertSoundIndex = mBonusquestiondelibPlayDelibAlertSoundIndex;
        }
    }
}
