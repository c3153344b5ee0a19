using System.Windows;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Asks whether the round clock should be reset to the time typed in; OK returns true.
    /// </summary>
    public partial class ResetTimerWindow : Window
    {
        public ResetTimerWindow(string message)
        {
            InitializeComponent();

            Message.Text = message;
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
