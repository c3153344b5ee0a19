/*
 * Lets the operator pick which configured round of a multi-round event to play and loads that
 * round's settings file. The window binds to the shared data so each row shows its stored file
 * name, shows one row per configured round, and on OK loads the file of the checked round.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.IO;
using System.Windows.Shapes;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for MultiRoundSelection.xaml
    /// </summary>
    public partial class MultiRoundSelection : Window
    {

        public MultiRoundSelection()
        {
            InitializeComponent();

            this.DataContext = AppLogic.gInstance.Data;

            // The stored index is zero-based, so adding one gives the round count; an index of 2
            // means three rounds, with rows 2 and 3 shown.
            int index = AppLogic.gInstance.Data.MRNumRoundsIndex + 1;

            // Hidden rather than collapsed, so unused rows keep their space while their radio
            // buttons cannot be clicked.
            Cmb2.Visibility = Visibility.Hidden;
            Cmb3.Visibility = Visibility.Hidden;
            Cmb4.Visibility = Visibility.Hidden;
            Cmb5.Visibility = Visibility.Hidden;
            Cmb6.Visibility = Visibility.Hidden;

            if (index > 1)
                Cmb2.Visibility = Visibility.Visible;
            if (index > 2)
                Cmb3.Visibility = Visibility.Visible;
            if (index > 3)
                Cmb4.Visibility = Visibility.Visible;
            if (index > 4)
                Cmb5.Visibility = Visibility.Visible;
            if (index > 5)
                Cmb6.Visibility = Visibility.Visible;


        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // The rest of the handler still runs after the result is set; because all radios share
            // one group, at most one is checked and at most one file is loaded.
            DialogResult = true;

            if (Cmb1Rad.IsChecked == true)
            {
              LoadSettings(AppLogic.gInstance.Data.MRRound1File);
            }

            if (Cmb2Rad.IsChecked == true)
            {
                LoadSettings(AppLogic.gInstance.Data.MRRound2File);
            }

            if (Cmb3Rad.IsChecked == true)
            {
                LoadSettings(AppLogic.gInstance.Data.MRRound3File);
            }

            if (Cmb4Rad.IsChecked == true)
            {
                LoadSettings(AppLogic.gInstance.Data.MRRound4File);
            }

            if (Cmb5Rad.IsChecked == true)
            {
                LoadSettings(AppLogic.gInstance.Data.MRRound5File);
            }

            if (Cmb6Rad.IsChecked == true)
            {
                LoadSettings(AppLogic.gInstance.Data.MRRound6File);
            }

        }

        private void LoadSettings(string path)
        {
            // Only the file name of the stored path is kept, and it is rebuilt under the Settings
            // folder beside the executable, so a stored D:\Old\Settings\a.qbs becomes <exe
            // folder>\Settings\a.qbs.
            string p = System.IO.Path.GetDirectoryName(Application.ResourceAssembly.Location) + "\\Settings\\";

            p += System.IO.Path.GetFileName(path);

            AppLogic.gInstance.Data.Load(p, true);
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
