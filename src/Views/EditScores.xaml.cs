using System.Windows;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Asks how scores are to be edited: ret 1 for score adjustments, 2 for the results
    /// spreadsheet. Closing the window chooses nothing.
    /// </summary>
    public partial class EditScores : Window
    {
        public int ret;

        public EditScores()
        {
            InitializeComponent();
        }

        private void BtnAdjustments_Click(object sender, RoutedEventArgs e)
        {
            ret = 1;
            this.DialogResult = true;
        }

        private void BtnSpreadsheet_Click(object sender, RoutedEventArgs e)
        {
            ret = 2;
            this.DialogResult = true;
        }
    }
}
