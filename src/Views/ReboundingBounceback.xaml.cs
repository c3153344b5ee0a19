/*
 * Copies the two rebound indexes from the shared AppData when the window is built, lets the bound
 * controls change AppData directly, and on Cancel writes the copies back.
 */
using System.Windows;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Edits the bonus rebound settings in AppData through two-way bindings; Cancel restores the
    /// values the window opened with.
    /// </summary>
    public partial class ReboundingBounceback : Window
    {
        /// <summary>
        /// Values as they stood when the window opened; nothing else reads or changes them.
        /// </summary>
        private int _reboundingbouncebackEnableIndex;
        private int _reboundingbouncebackImmediateIndex;

        public ReboundingBounceback()
        {
            InitializeComponent();
            DataContext = AppData.gInstance;
            _reboundingbouncebackEnableIndex = AppData.gInstance.ReboundingbouncebackEnableIndex;
            _reboundingbouncebackImmediateIndex = AppData.gInstance.ReboundingbouncebackImmediateIndex;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // OK writes nothing, because the two-way bindings have already put every change into
            // AppData.
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Closing with false is not enough to undo the edits, since AppData already holds
            // them; the saved copies are written back.
            RestoreSettings();
        }

        private void RestoreSettings()
        {
            AppData.gInstance.ReboundingbouncebackEnableIndex = _reboundingbouncebackEnableIndex;
            AppData.gInstance.ReboundingbouncebackImmediateIndex = _reboundingbouncebackImmediateIndex;
        }
    }
}
