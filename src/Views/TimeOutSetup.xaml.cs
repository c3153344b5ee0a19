/*
 * An editor for timeout settings whose controls bind straight to the shared AppData instance, so
 * every edit changes the live settings at once. The constructor snapshots each setting into
 * private fields. Cancel, or any close without a true DialogResult, writes that snapshot back
 * through RestoreSettings. OK keeps the edits. The alert value is also parsed from its text box as
 * the user types.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.Model;


namespace QuizBowlMatch.Views
{
    public partial class TimeOutSetup : Window 
    {
        /// <summary>
        /// Snapshot of the AppData timeout settings taken when the dialog opens; only
        /// RestoreSettings reads these fields.
        /// </summary>
        bool _useTimeouts;
        string _timeout1Name;
        string _timeout2Name;
        string _timeout3Name;
        string _timeout4Name;
        string _timeout5Name;
        int _timeout1Seconds;
        int _timeout2Seconds;
        int _timeout3Seconds;
        int _timeout4Seconds;
        int _timeout5Seconds;
        int _timeoutAlertValue;
        int _timeoutAlertIndex;

        public TimeOutSetup()
        {
            InitializeComponent();
            // The bindings write into this shared instance immediately, which is why the fields
            // below are needed to undo a cancelled edit.
            DataContext = AppData.gInstance;
            _useTimeouts = AppData.gInstance.UseTimeouts;
            _timeout1Name = AppData.gInstance.Timeout1Name;
            _timeout2Name = AppData.gInstance.Timeout2Name;
            _timeout3Name = AppData.gInstance.Timeout3Name;
            _timeout4Name = AppData.gInstance.Timeout4Name;
            _timeout5Name = AppData.gInstance.Timeout5Name;
            _timeout1Seconds = AppData.gInstance.Timeout1Seconds;
            _timeout2Seconds = AppData.gInstance.Timeout2Seconds;
            _timeout3Seconds = AppData.gInstance.Timeout3Seconds;
            _timeout4Seconds = AppData.gInstance.Timeout4Seconds;
            _timeout5Seconds = AppData.gInstance.Timeout5Seconds;
            _timeoutAlertValue = AppData.gInstance.TimeoutAlertValue;
            _timeoutAlertIndex = AppData.gInstance.TimeoutAlertIndex;
        }


        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Window_Closing also restores because DialogResult is false, and writing the same
            // snapshot a second time leaves the same values.
            RestoreSettings();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // DialogResult is null after a title-bar close and false after Cancel, and both
            // revert; only OK's true keeps the edits.
            if (DialogResult != true)
            {
                RestoreSettings();
            }
        }

        private void RestoreSettings() 
        {
            AppData.gInstance.UseTimeouts = _useTimeouts;
            AppData.gInstance.Timeout1Name = _timeout1Name;
            AppData.gInstance.Timeout2Name = _timeout2Name;
            AppData.gInstance.Timeout3Name = _timeout3Name;
            AppData.gInstance.Timeout4Name = _timeout4Name;
            AppData.gInstance.Timeout5Name = _timeout5Name;
            AppData.gInstance.Timeout1Seconds = _timeout1Seconds;
            AppData.gInstance.Timeout2Seconds = _timeout2Seconds;
            AppData.gInstance.Timeout3Seconds = _timeout3Seconds;
            AppData.gInstance.Timeout4Seconds = _timeout4Seconds;
            AppData.gInstance.Timeout5Seconds = _timeout5Seconds;
            AppData.gInstance.TimeoutAlertValue = _timeoutAlertValue;
            AppData.gInstance.TimeoutAlertIndex = _timeoutAlertIndex;
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            int seconds;
            // Text that does not parse, such as an empty box or "1a", leaves the previous
            // TimeoutAlertValue unchanged, while "30" sets it to 30.
            if (int.TryParse(DelibAlertTimerVal.Text, out seconds))
            {
                AppData.gInstance.TimeoutAlertValue = seconds;
            }
            
        }
    }

}
