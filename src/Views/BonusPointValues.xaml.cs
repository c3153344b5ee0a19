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
        int mBonuspartNumPartsValue;
        int mBonuspartPointsValue;
        int mBonuspartQuestSweepIndex;
        int mBonuspartQuestSweepValue;

        public BonusPointValues()
        {
            InitializeComponent();
            DataContext = AppData.gInstance;
            mBonuspartNumPartsValue = AppData.gInstance.BonuspartNumPartsValue;
            mBonuspartPointsValue = AppData.gInstance.BonuspartPointsValue;
            mBonuspartQuestSweepIndex = AppData.gInstance.BonuspartQuestSweepIndex;
            mBonuspartQuestSweepValue = AppData.gInstance.BonuspartQuestSweepValue;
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
            AppData.gInstance.BonuspartNumPartsValue = mBonuspartNumPartsValue;
            AppData.gInstance.BonuspartPointsValue = mBonuspartPointsValue;
            AppData.gInstance.BonuspartQuestSweepIndex = mBonuspartQuestSweepIndex;
            AppData.gInstance.BonuspartQuestSweepValue = mBonuspartQuestSweepValue;
        }
    }
}
