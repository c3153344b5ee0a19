/*
 * Dialog for editing toss-up right-answer scoring. It binds directly to the shared AppData
 * instance, so edits take effect immediately. The constructor snapshots the five affected
 * settings. OK keeps the edits, while Cancel or any other close writes the snapshot back.
 */
using System.Windows;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views {

    public partial class TossUpRightAnswerPoints : Window {

        private int _tossUpPointValue;
        private int _earlyBonusIndex;
        private int _earlyPenaltyIndex;
        private int _earlyBonusPoints;
        private int _earlyPenaltyPoints;

        public TossUpRightAnswerPoints() {
            InitializeComponent();
            DataContext = AppData.gInstance;

            // These values are captured before any edit can go through the bindings, so
            // RestoreSettings can undo them.
            _earlyBonusIndex = AppData.gInstance.EarlyBonusIndex;
            _earlyBonusPoints = AppData.gInstance.EarlyBonusPoints;
            _earlyPenaltyIndex = AppData.gInstance.EarlyPenaltyIndex;
            _earlyPenaltyPoints = AppData.gInstance.EarlyPenaltyPoints;
            _tossUpPointValue = AppData.gInstance.TossUpPointValue;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e) {

            DialogResult = false;
            RestoreSettings();
        }

        /// <summary>
        /// Closing via the title bar leaves DialogResult null and restores the settings. After
        /// Cancel, this handler repeats the restore with the same values.
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e) {
            if (DialogResult != true)
                RestoreSettings();
        }

        private void RestoreSettings() {
            AppData.gInstance.EarlyBonusIndex = _earlyBonusIndex;
            AppData.gInstance.EarlyBonusPoints = _earlyBonusPoints;
            AppData.gInstance.EarlyPenaltyIndex = _earlyPenaltyIndex;
            AppData.gInstance.EarlyPenaltyPoints = _earlyPenaltyPoints;
            AppData.gInstance.TossUpPointValue = _tossUpPointValue;
        }

    }
}
