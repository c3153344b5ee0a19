/*
 * Shows this machine's key and lets the operator pick a licence file. The window closes with true
 * only when AppLogic's licenser accepts the file, after the machine key is saved; a refused file
 * leaves the window open with a message.
 */
using System.Windows;
using Microsoft.Win32;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views {
    public partial class RegistrationWindow : Window {
        public RegistrationWindow() {
            InitializeComponent();

            MachineKey.Text = AppLogic.gInstance.GetMachineKey();
        }

        private void OnLoad(object sender, RoutedEventArgs e) {
            OpenFileDialog dlg = new OpenFileDialog();
            // A dismissed file dialog leaves the window open and sets no message.
            if (dlg.ShowDialog() != true) return;

            if (AppLogic.gInstance.mLicenser.ValidateLicense(dlg.FileName)) {
                AppLogic.gInstance.SaveMachineKey();
                DialogResult = true;
            } else {
                Message.Text = "The license is not valid.";
            }
        }

        private void OnCancel(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }
    }
}
