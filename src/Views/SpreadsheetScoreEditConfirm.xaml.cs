using System.Windows;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Tells how to edit scores in the results spreadsheet; OK returns true and the caller opens
    /// the spreadsheet.
    /// </summary>
    public partial class SpreadsheetScoreEditConfirm : Window
    {
        public SpreadsheetScoreEditConfirm()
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
