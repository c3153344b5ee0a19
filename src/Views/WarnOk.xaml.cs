/*
 * Modal warning box showing the given text. OK sets DialogResult to true and Cancel sets it to
 * false, either of which closes the dialog.
 */
using System.Windows;

namespace QuizBowlMatch.Views {
    public partial class WarnOk : Window {
        public WarnOk(string msg) {
            InitializeComponent();

            Message.Text = msg;
        }

        private void OnOk(object sender, RoutedEventArgs e) {
            DialogResult = true;
        }

        private void OnCancel(object sender, RoutedEventArgs e) {
            DialogResult = false;
        }
    }
}
