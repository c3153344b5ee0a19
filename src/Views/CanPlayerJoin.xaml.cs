using System.Windows;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Asks whether a joining player is the one already listed under that name; No returns false
    /// and the caller disconnects the player.
    /// </summary>
    public partial class CanPlayerJoin : Window
    {
        public CanPlayerJoin(string message)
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
