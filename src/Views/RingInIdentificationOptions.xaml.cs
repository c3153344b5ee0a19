using System.Windows;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Edits the ring-in limit and the late ring-in queue in AppData through two-way bindings;
    /// Cancel restores the values the window opened with.
    /// </summary>
    public partial class RingInIdentificationOptions : Window
    {
        private int _ringinidentRingInLimitIndex;
        private bool _useAllRingIn;

        public RingInIdentificationOptions()
        {
            InitializeComponent();
            DataContext = AppData.gInstance;
            _ringinidentRingInLimitIndex = AppData.gInstance.RinginidentRingInLimitIndex;
            _useAllRingIn = AppData.gInstance.UseAllRingIn;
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
            AppData.gInstance.RinginidentRingInLimitIndex = _ringinidentRingInLimitIndex;
            AppData.gInstance.UseAllRingIn = _useAllRingIn;
        }
    }
}
