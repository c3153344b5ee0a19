/*
 * Modal yes/no prompt. The constructor shows the given message, and the two handlers close it by
 * setting DialogResult to true or false.
 */
using System.Windows;

namespace QuizBowlMatch.Views {
    public partial class ConfirmWindow : Window {
        public ConfirmWindow(string message) {
            InitializeComponent();

            Message.Text = message;
        }

        private void OnOk(object sender, RoutedEventArgs e) {
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }
    }
}
