/*
 * Dialog for toss-up wrong-answer penalty settings, bound directly to the shared AppData instance
 * so edits apply live. The constructor snapshots seven settings. OK keeps the edits, and Cancel
 * writes the snapshot back through ResetSettings. Changing the penalty selection also rewrites the
 * penalty points to match the chosen option.
 */
using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views {

    public partial class TossUpWrongAnswerPoints : Window {

        private int _wronganswerPenaltyIndex;
        private int _wronganswerPoints;
        private int _wronganswerEarlyPenaltyActionIndex;
        private int _wrongnaswerEarlyPoints;
        private int _wronganswerEarlyAnswerPenIndex;
        private int _wronganswerEarlyPenOnIndex;
        private int _wronganswerEarlyPenActionIndex;

        public TossUpWrongAnswerPoints() {
            InitializeComponent();
            DataContext = AppData.gInstance;

            // These are copied before the window is shown, so they hold the values as they were
            // when the dialog opened.
            _wronganswerPoints = AppData.gInstance.WronganswerPoints;
            _wronganswerEarlyPenaltyActionIndex = AppData.gInstance.WronganswerEarlyPenaltyActionIndex;
            _wrongnaswerEarlyPoints = AppData.gInstance.WrongnaswerEarlyPoints;
            _wronganswerEarlyAnswerPenIndex = AppData.gInstance.WronganswerEarlyAnswerPenIndex;
            _wronganswerEarlyPenOnIndex = AppData.gInstance.WronganswerEarlyPenOnIndex;
            _wronganswerPenaltyIndex = AppData.gInstance.WronganswerPenaltyIndex;
            _wronganswerEarlyPenActionIndex = AppData.gInstance.WronganswerEarlyPenActionIndex;
        }

        private void ComboBoxItem_Selected(object sender, RoutedEventArgs e) {
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = true;
        }

        /// <summary>
        /// Setting DialogResult closes the window, but the handler keeps running, so ResetSettings
        /// is still applied afterwards.
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e) {
            this.DialogResult = false;

            ResetSettings();
        }

        private void ResetSettings() {
            AppData.gInstance.WronganswerPoints = _wronganswerPoints;
            AppData.gInstance.WronganswerEarlyPenaltyActionIndex = _wronganswerEarlyPenaltyActionIndex;
            AppData.gInstance.WrongnaswerEarlyPoints = _wrongnaswerEarlyPoints;
            AppData.gInstance.WronganswerEarlyAnswerPenIndex = _wronganswerEarlyAnswerPenIndex;
            AppData.gInstance.WronganswerEarlyPenOnIndex = _wronganswerEarlyPenOnIndex;
            AppData.gInstance.WronganswerPenaltyIndex = _wronganswerPenaltyIndex;
            AppData.gInstance.WronganswerEarlyPenActionIndex = _wronganswerEarlyPenActionIndex;
        }

        /// <summary>
        /// This reads the selection from AppData rather than from the event args. With index 1, the
        /// penalty follows the toss-up value, so a toss-up worth 10 makes WronganswerPoints 10.
        /// Index 0 sets the penalty to 0 points. Any other index leaves the points unchanged.
        /// </summary>
        private void WrongAnswerPen_SelectionChanged(object sender, SelectionChangedEventArgs e) {

            if (AppData.gInstance.WronganswerPenaltyIndex == 1) {
                AppData.gInstance.WronganswerPoints = AppData.gInstance.TossUpPointValue;
            }

            if (AppData.gInstance.WronganswerPenaltyIndex == 0) {
                AppData.gInstance.WronganswerPoints = 0;
            }
        }
    }
}
