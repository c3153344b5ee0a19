using System.Windows;

namespace SiMatchManager.Views
{
    /// <summary>
    /// Asks whether to close the program and open the download page; OK returns true and the
    /// caller opens the page and shuts the program down.
    /// </summary>
    public partial class UpgradeWindow : Window
    {
        public UpgradeWindow()
        {
            InitializeComponent();
        }

        private void OnOk(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
