/*
 * Takes a snapshot of the four bonus-part settings from the shared AppData instance, lets the
 * window's bindings edit AppData directly, and on Cancel writes that snapshot back.
 */
using System.Windows;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Edits the bonus parts, their points and the sweep bonus in AppData through two-way
    /// bindings; Cancel restores the values the window opened with.
    /// </summary>
    public partial class BonusPointValues : Window
    {
        /// <summary>
        /// The bindings change AppData itself, so these copies are the only record of the values
        /// before editing; a setting added to the window needs a field here and a line in
        /// RestoreSettings.
        /// </summary>
        private int _bonuspartNumPartsValue;
        private int _bonuspartPointsValue;
        private int _bonuspartQuestSweepIndex;
        private int _bonuspartQuestSweepValue;

        public BonusPointValues()
        {
            InitializeComponent();
            DataContext = AppData.gInstance;
            _bonuspartNumPartsValue = AppData.gInstance.BonuspartNumPartsValue;
            _bonuspartPointsValue = AppData.gInstance.BonuspartPointsValue;
            _bonuspartQuestSweepIndex = AppData.gInstance.BonuspartQuestSweepIndex;
            _bonuspartQuestSweepValue = AppData.gInstance.BonuspartQuestSweepValue;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is copied on OK, because the bindings have already written each edit into
            // AppData.
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            RestoreSettings();
        }

        private void RestoreSettings()
        {
            AppData.gInstance.BonuspartNumPartsValue = _bonuspartNumPartsValue;
            AppData.gInstance.BonuspartPointsValue = _bonuspartPointsValue;
            AppData.gInstance.BonuspartQuestSweepIndex = _bonuspartQuestSweepIndex;
            AppData.gInstance.BonuspartQuestSweepValue = _bonuspartQuestSweepValue;
        }
    }
}
