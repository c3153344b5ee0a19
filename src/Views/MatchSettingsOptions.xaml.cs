/*
 * Shows a dialog that lets the operator choose where a match's settings come from and, while it
 * opens, checks whether the installer for the running version is still published online. The
 * constructor runs that check synchronously, so the window appears only after the HEAD request
 * answers or fails. A failed check turns the version label red and swaps in a link whose handler
 * opens an upgrade dialog before shutting the app down. The OK handler finds the checked option by
 * its text, loads the matching .qbs file into the shared settings data, and closes with a true
 * result.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Navigation;
using System.Windows.Shapes;
using System.IO;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;
using SiMatchManager.Views;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for MatchSettingsOptions.xaml
    /// </summary>
    public partial class MatchSettingsOptions : Window
    {
        public int mMatchId;

        public MatchSettingsOptions()
        {
            InitializeComponent();
            //Display version and check for out of date.
                        Version.Foreground = Brushes.Black;
                        // Shows the up-to-date text first; it is overwritten below only when the
                        // installer check fails.
                        Version.Content = "Up to date: " + AppLogic.gInstance.GetVersionString();
                        //Check if the installer for this version still exists
                        if (FileVersionExists() != true)
                        {
                            Version.Foreground = Brushes.Red;
                            Version.Content = "Out of date: " + AppLogic.gInstance.GetVersionString();

                            //Display Download Link
                            TextBlock textBlock = new TextBlock();
                            // Replaces the link defined in the markup for VersionLink with a new
                            // one wired to the upgrade handler.
                            Hyperlink hl = new Hyperlink();
                            hl.NavigateUri = new Uri("http://www.quizvendor.example/downloads.html");
                            hl.RequestNavigate += new RequestNavigateEventHandler(Hyperlink_RequestNavigate2);
                            hl.Inlines.Add("Click Here to update");
                            textBlock.Inlines.Add(hl);
                            VersionLink.Content = textBlock;
                        }
        }

        private bool FileVersionExists()
        {
            // Sets the process-wide protocol used by ServicePointManager before the request is
            // made.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
            bool result = true;

            // The installer name carries the version with dots turned into hyphens, so version
            // 2.1.0 looks for an archive ending in Installer-2-1-0.zip.
            var path = "http://www.quizvendor.example/downloads/Slam-In-Match-Manager-Installer-" +
                        AppLogic.mVersion.Replace(".", "-") + ".zip";

            //Send HEAD request to web server.  Should be quick and not take up bandwidth.
            HttpWebResponse response = null;
            var request = (HttpWebRequest)WebRequest.Create(path);
            // A HEAD request asks only for headers, so the archive itself is not downloaded.
            request.Method = "HEAD";

            // GetResponse throws a WebException for a non-success status and also when the server
            // cannot be reached, so being offline also reports the version as out of date.
            try
            {
                response = (HttpWebResponse)request.GetResponse();
            }
            catch (WebException)
            {
                /* A WebException will be thrown if the status of the response is not `200 OK` */
                result = false;
            }
            finally
            {
                // Don't forget to close your response.
                if (response != null)
                {
                    response.Close();
                }
            }

            return result;
        }


        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
            e.Handled = true;
        }

        private void Hyperlink_RequestNavigate2(object sender, RequestNavigateEventArgs e)
        {
            var upgradeWin = new UpgradeWindow();
            // Only a true result from the upgrade dialog opens the download page and shuts the app
            // down; any other result leaves this window open and unchanged.
            if (upgradeWin.ShowDialog() == true)
            {
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri) { UseShellExecute = true });
                e.Handled = true;
                AppLogic.IsShutdown = true;
                Application.Current.Shutdown();
            }
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Options are matched by their displayed text, so these strings must stay identical to
            // the radio button contents in the markup; with nothing checked, the manual option is
            // assumed.
            RadioButton checkedOption = StackOptions.Children.OfType<RadioButton>().FirstOrDefault(r => r.IsChecked == true);
            string stringSelected = "Establish ALL Settings Yourself";

            if (checkedOption != null)
            {
                stringSelected = checkedOption.Content.ToString();
            }

            if (stringSelected == "Open A Previously Saved Settings File")
            {
                var dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "Slam-In Settings (*.qbs)|*.qbs";
                dlg.InitialDirectory = AppLogic.gInstance.GetAppPath() + "Settings";
                dlg.DefaultExt = ".qbs";
                // If the file dialog is cancelled nothing is loaded, but the window still closes
                // with a true result.
                if (dlg.ShowDialog() == true)
                {
                    AppData.gInstance.Load(dlg.FileName, false);
                }
            }
            else if (stringSelected == "Establish ALL Settings Yourself")
            {
            }
            else if (stringSelected == "Open An Official Settings File") //official settings file
            {
                var dlg = new Microsoft.Win32.OpenFileDialog();
                dlg.Filter = "Slam-In Settings (*.qbs)|*.qbs";
                // Starts in the application folder itself rather than in its Settings subfolder.
                dlg.InitialDirectory = AppLogic.gInstance.GetAppPath();
                dlg.DefaultExt = ".qbs";
                if (dlg.ShowDialog() == true)
                {
                    AppData.gInstance.Load(dlg.FileName, false);
                }
            }
            else
            {
                // Any other option text is taken as a settings file name in the executable's
                // folder, so an option labelled X would load X.qbs from there.
                string p = System.IO.Path.GetDirectoryName(Application.ResourceAssembly.Location) + "\\" + stringSelected + ".qbs";
                AppData.gInstance.Load(p, false);
            }

            DialogResult = true;
        }
    }
}
