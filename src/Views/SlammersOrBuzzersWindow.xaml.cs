/*
 * Lets the operator choose the ring-in devices: slammers ("0") or one-key buzzers ("1"). OK writes
 * the choice as "System" to Settings.ini, which AppLogic reads at start; Cancel writes nothing.
 */
using System.Windows;
using QuizBowlMatch.Utilities;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for SlammersOrBuzzersWindow.xaml
    /// </summary>
    public partial class SlammersOrBuzzersWindow : Window
    {
        public SlammersOrBuzzersWindow()
        {
            InitializeComponent();
            RbBuzzers.IsChecked = AppLogic.mSystem != null && AppLogic.mSystem != "0";
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            new IniFile("Settings.ini").Write("System", RbSlammers.IsChecked == true ? "0" : "1");
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
