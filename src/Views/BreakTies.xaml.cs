using System.Windows;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Shown when a match ends tied: mResult 1 plays a tie-breaker, 2 ends the match. Closing the
    /// window chooses nothing, and the caller then ends the match.
    /// </summary>
    public partial class BreakTies : Window
    {
        public int mResult;

        public BreakTies()
        {
            InitializeComponent();
        }

        private void BtnTieBreaker_Click(object sender, RoutedEventArgs e)
        {
            mResult = 1;
            this.DialogResult = true;
        }

        private void BtnEndMatch_Click(object sender, RoutedEventArgs e)
        {
            mResult = 2;
            this.DialogResult = true;
        }
    }
}
