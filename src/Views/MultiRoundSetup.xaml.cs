/*
 * Lets the operator set how many rounds an event has and assign a .qbs file from the Settings
 * folder beside the executable to each round. The round count and every file choice are written
 * straight into the shared data as they change. OK and Cancel therefore only set the dialog
 * result, and Cancel does not undo those choices. Each round's list holds a placeholder at index 0
 * followed by the folder's files. GetFileName maps a selection back to a file by re-reading the
 * folder in the same order.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;
using System.IO;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for MultiRoundSetup.xaml
    /// </summary>
    public partial class MultiRoundSetup : Window
    {
        public MultiRoundSetup()
        {

            InitializeComponent();

            this.DataContext = AppLogic.gInstance.Data;

            UpdateRows();

            UpdateFileList();
        }

        private void UpdateRows()
        {
            // Index plus one is the round count; with index 3, rows 2 to 4 become visible while
            // rows 5 and 6 stay hidden.
            int index = AppLogic.gInstance.Data.MRNumRoundsIndex + 1;

            Round2.Visibility = Visibility.Hidden;
            Round3.Visibility = Visibility.Hidden;
            Round4.Visibility = Visibility.Hidden;
            Round5.Visibility = Visibility.Hidden;
            Round6.Visibility = Visibility.Hidden;

            if (index > 1)
                Round2.Visibility = Visibility.Visible;
            if (index > 2)
                Round3.Visibility = Visibility.Visible;
            if (index > 3)
                Round4.Visibility = Visibility.Visible;
            if (index > 4)
                Round5.Visibility = Visibility.Visible;
            if (index > 5)
                Round6.Visibility = Visibility.Visible;
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Writes the new count back to the shared data and redraws the rows straight away.
            AppLogic.gInstance.Data.MRNumRoundsIndex = NumRounds.SelectedIndex;
             UpdateRows();
        }

        private void UpdateFileList()
        {
            DirectoryInfo dinfo =
                    new DirectoryInfo(System.IO.Path.GetDirectoryName(Application.ResourceAssembly.Location) + "\\Settings");

            // Selections are later turned back into files by position, so this order must match
            // what GetFileName sees.
            FileInfo[] Files = dinfo.GetFiles("*.qbs");

            Cmb1.Items.Clear();
            Cmb2.Items.Clear();
            Cmb3.Items.Clear();
            Cmb4.Items.Clear();
            Cmb5.Items.Clear();
            Cmb6.Items.Clear();


            Cmb1.Items.Add("- Select Settings -");
            Cmb2.Items.Add("- Select Settings -");
            Cmb3.Items.Add("- Select Settings -");
            Cmb4.Items.Add("- Select Settings -");
            Cmb5.Items.Add("- Select Settings -");
            Cmb6.Items.Add("- Select Settings -");

            // Selecting the placeholder fires the selection handlers, which ignore index 0, so
            // stored round files are kept; the lists do not preselect them.
            Cmb1.SelectedIndex = 0;
            Cmb2.SelectedIndex = 0;
            Cmb3.SelectedIndex = 0;
            Cmb4.SelectedIndex = 0;
            Cmb5.SelectedIndex = 0;
            Cmb6.SelectedIndex = 0;

            foreach (var t in Files)
            {
                Cmb1.Items.Add(t.Name);
                Cmb2.Items.Add(t.Name);
                Cmb3.Items.Add(t.Name);
                Cmb4.Items.Add(t.Name);
                Cmb5.Items.Add(t.Name);
                Cmb6.Items.Add(t.Name);
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }

        private void Cmb6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = Cmb6.SelectedIndex;

            // Index 0 is the placeholder and -1 means nothing is selected, as after Items.Clear,
            // so neither changes the stored file.
            if (index < 1) return;

            AppLogic.gInstance.Data.MRRound6File = GetFileName(index - 1);
          
        }

        private void Cmb5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            int index = Cmb5.SelectedIndex;

            if (index < 1) return;

            AppLogic.gInstance.Data.MRRound5File = GetFileName(index - 1);
            
        }

        private void Cmb4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            int index = Cmb4.SelectedIndex;

            if (index < 1) return;

            AppLogic.gInstance.Data.MRRound4File = GetFileName(index - 1);
            
        }

        private void Cmb3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
            int index = Cmb3.SelectedIndex;

            if (index < 1) return;

            AppLogic.gInstance.Data.MRRound3File = GetFileName(index - 1);
           
        }

        private void Cmb2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
           
            int index = Cmb2.SelectedIndex;

            if (index < 1) return;

            AppLogic.gInstance.Data.MRRound2File = GetFileName(index - 1);
           
        }

        private void Cmb1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            
            int index = Cmb1.SelectedIndex;

            // Subtracting one skips the placeholder, so the third entry, at index 2, maps to the
            // second file in the folder.
            if (index < 1) return;

            AppLogic.gInstance.Data.MRRound1File = GetFileName(index - 1);
           
        }

        private string GetFileName(int index)
        {
            DirectoryInfo dinfo =
                    new DirectoryInfo(System.IO.Path.GetDirectoryName(Application.ResourceAssembly.Location) + "\\Settings");

            // Re-reads the folder on every call, so this assumes the same files in the same order
            // as when the lists were filled; the full path is stored, not just the name.
            FileInfo[] Files = dinfo.GetFiles("*.qbs");

            return  Files[index].FullName;
        }
    }
}
