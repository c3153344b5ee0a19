/*
 * A modal dialog for picking one of the timeouts. Its constructor hides each timeout group whose
 * configured length in AppData.gInstance is zero seconds. Each choose button stores a zero-based
 * index in mTimeOutId and closes the dialog with a true result. If the window closes while the
 * index is still -1, MainWindow.gInstance.AbortTimeout is called.
 */
using System.Windows;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for TimeOutSelection.xaml
    /// </summary>
    public partial class TimeOutSelection : Window
    {
        /// <summary>
        /// Zero-based index of the chosen timeout; it stays at -1 until a choose button sets it,
        /// and Window_Closed treats -1 as "nothing chosen".
        /// </summary>
        public int mTimeOutId = -1;

        public TimeOutSelection()
        {
            InitializeComponent();
            DataContext = AppData.gInstance;
            // A timeout configured with zero seconds is not offered, so Timeout3Seconds = 0
            // collapses GrpTimeout3 and it takes no space in the layout.
            if (AppData.gInstance.Timeout1Seconds == 0)
            {
                GrpTimeout1.Visibility = Visibility.Collapsed;
            }
            if (AppData.gInstance.Timeout2Seconds == 0)
            {
                GrpTimeout2.Visibility = Visibility.Collapsed;
            }
            if (AppData.gInstance.Timeout3Seconds == 0)
            {
                GrpTimeout3.Visibility = Visibility.Collapsed;
            }
            if (AppData.gInstance.Timeout4Seconds == 0)
            {
                GrpTimeout4.Visibility = Visibility.Collapsed;
            }
            if (AppData.gInstance.Timeout5Seconds == 0)
            {
                GrpTimeout5.Visibility = Visibility.Collapsed;
            }
        }

        private void BtnChoose1_Click(object sender, RoutedEventArgs e)
        {
            mTimeOutId = 0;
            // Setting DialogResult on a window opened with ShowDialog closes it, and ShowDialog
            // then returns true.
            this.DialogResult = true;
        }

        private void BtnChoose2_Click(object sender, RoutedEventArgs e)
        {
            mTimeOutId = 1;
            this.DialogResult = true;
        }

        private void BtnChoose3_Click(object sender, RoutedEventArgs e)
        {
            mTimeOutId = 2;
            this.DialogResult = true;
        }

        private void BtnChoose4_Click(object sender, RoutedEventArgs e)
        {
            mTimeOutId = 3;
            this.DialogResult = true;
        }

        private void BtnChoose5_Click(object sender, RoutedEventArgs e)
        {
            mTimeOutId = 4;
            this.DialogResult = true;

        }

        private void BtnChoose6_Click(object sender, RoutedEventArgs e)
        {
            mTimeOutId = 5;
            this.DialogResult = true;

        }
        private void Window_Closed(object sender, System.EventArgs e)
        {
            // Any close that bypassed the choose buttons, such as the title-bar close button,
            // leaves -1 here and cancels the pending timeout.
            if (mTimeOutId == -1)
            {
                MainWindow.gInstance.AbortTimeout();
            }
        }
    }
}
