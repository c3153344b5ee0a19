/*
 * Runs a dialog for editing a roster of teams and individual players before it replaces the
 * application's live roster. Edits go to a static working copy, mTempRosterData, which is the
 * window's DataContext; because the field is static, the working copy and the loaded file name
 * carry over to the next time the window is opened. Buttons add, reset or remove teams and players
 * in that copy and call Refresh after each change; save and load go through file dialogs. OK
 * copies the working roster into the application data and rebinds the main window's team and
 * individual pickers, while Cancel and closing only prompt when the copy is dirty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

using System.IO;

using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Model;
using Microsoft.Win32;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for RosterSetupWindow.xaml
    /// </summary>
    public partial class RosterSetupWindow : Window
    {
        /// <summary>
        /// Name shown in CurLoaded, without folder or extension; it is set by both save and load
        /// and kept across window instances.
        /// </summary>
        private static String mLastFilename = "No Roster Loaded";
        /// <summary>
        /// Working roster that every handler reads and edits; BtnLoad_Click replaces the object, so
        /// handlers must read the field each time rather than keep a reference to it.
        /// </summary>
        private static RosterData mTempRosterData = new RosterData(10, 15, 40);

        public RosterSetupWindow()
        {
            InitializeComponent();
            // Bindings in the XAML resolve against the shared working copy, so reopening the
            // window shows earlier unapplied edits.
            this.DataContext = mTempRosterData;

            CurLoaded.Text = mLastFilename;
            CurLoaded.ToolTip = mLastFilename;
            // Clears the dirty flag when the window opens, so the OK, Cancel and closing prompts
            // only react to edits made while this window is open.
            mTempRosterData.ClearDirty();
        }

        /// <summary>
        /// Selects the second top-level tab and the first team inside it.
        /// </summary>
        public void ShowTeams()
        {
            Tab1.SelectedIndex = 1;
            TabRosterTeams.SelectedIndex = 0;
        }
        /// <summary>
        /// The individuals view is the first top-level tab.
        /// </summary>
        public void ShowIndividuals()
        {
            Tab1.SelectedIndex = 0;
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
            dlg.Filter = "Slam-In Roster (*.qbr)|*.qbr";
            // The folder is joined by plain concatenation, so it only points at the Rosters
            // subfolder when GetAppPath ends with a path separator.
            dlg.InitialDirectory = AppLogic.gInstance.GetAppPath() + "Rosters";
            dlg.DefaultExt = ".qbr";

            if (dlg.ShowDialog() == true)
            {
                // The whole working copy is written out under the chosen name; only the label
                // changes afterwards, and the dirty flag is left as it is.
                AppData.gInstance.SaveRoster(mTempRosterData, dlg.FileName);
                mLastFilename = Path.GetFileNameWithoutExtension(dlg.FileName);
                CurLoaded.Text = mLastFilename;
                CurLoaded.ToolTip = mLastFilename;
            }
        }

        private void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Slam-In Roster (*.qbr)|*.qbr";
            dlg.InitialDirectory = AppLogic.gInstance.GetAppPath() + "Rosters";
            dlg.DefaultExt = ".qbr";

            if (dlg.ShowDialog() == true)
            {
                // Replaces the static working copy with the loaded roster, so later edits and the
                // OK copy act on the file's data.
                mTempRosterData = AppData.gInstance.LoadRoster(dlg.FileName);
                // The DataContext has to be reassigned because the old object is still bound;
                // changing the field alone would not update the UI.
                this.DataContext = mTempRosterData;
                mLastFilename = Path.GetFileNameWithoutExtension(dlg.FileName);
                CurLoaded.Text = mLastFilename;
                CurLoaded.ToolTip = mLastFilename;
            }
        }

        private void BtnOk_Click(object sender, RoutedEventArgs e)
        {
            // Only an explicit false from the confirm dialog keeps this window open; on any other
            // result the dirty flag is cleared so the Closing handler does not ask a second time.
            if(mTempRosterData.IsDirty())
            {
                var w = new ConfirmWindow("Data is changed and unsaved, do you want to exit without saving?");
                if (w.ShowDialog() == false)
                {
                    return;
                }
                mTempRosterData.ClearDirty();
            }

            // The working copy is copied into the application's roster, not assigned, so the live
            // roster object stays the same; the main window updates below are called after this
            // copy and Refresh.
            AppLogic.gInstance.Data.RosterData.CopyFrom(mTempRosterData);
            AppLogic.gInstance.Data.RosterData.Refresh();

            MainWindow.gInstance.UpdateTeamsFromRoster();
            MainWindow.gInstance.UpdateIndividualsFromRoster();

            // Ten fixed team slots in the main window, each with its own tab, roster selector and
            // five player pickers.
            for (int team = 0; team < 10; team++)
            {
                // Uses the roster team that the slot's team refers to through RefTeamId, and falls
                // back to the roster team at the same index when that lookup returns null.
                TeamData rosterTeam = AppLogic.gInstance.GetRosterTeamById(AppLogic.gInstance.GetTeamData(team).RefTeamId) ?? AppLogic.gInstance.Data.RosterData.RosterTeamData[team];
                switch (team)
                {
                    case 0:
                        MainWindow.gInstance.TabTeam1.DataContext = AppLogic.gInstance.GetTeamData(team);

                        // All five spot pickers of a slot share the same Players collection, so
                        // each of them offers the same list of names.
                        MainWindow.gInstance.Team1RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam1Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam1Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam1Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam1Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam1Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 1:
                        MainWindow.gInstance.TabTeam2.DataContext = AppLogic.gInstance.GetTeamData(team);

                        MainWindow.gInstance.Team2RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam2Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam2Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam2Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam2Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam2Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 2:
                        MainWindow.gInstance.TabTeam3.DataContext = AppLogic.gInstance.GetTeamData(team);

                        MainWindow.gInstance.Team3RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam3Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam3Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam3Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam3Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam3Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 3:
                        MainWindow.gInstance.TabTeam4.DataContext = AppLogic.gInstance.GetTeamData(team);

                        MainWindow.gInstance.Team4RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam4Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam4Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam4Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam4Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam4Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 4:
                        MainWindow.gInstance.TabTeam5.DataContext = AppLogic.gInstance.GetTeamData(team);

                        MainWindow.gInstance.Team5RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam5Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam5Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam5Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam5Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam5Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 5:
                        MainWindow.gInstance.TabTeam6.DataContext = AppLogic.gInstance.GetTeamData(team);
                        MainWindow.gInstance.Team6RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam6Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam6Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam6Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam6Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam6Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 6:
                        MainWindow.gInstance.TabTeam7.DataContext = AppLogic.gInstance.GetTeamData(team);
                        MainWindow.gInstance.Team7RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam7Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam7Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam7Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam7Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam7Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 7:
                        MainWindow.gInstance.TabTeam8.DataContext = AppLogic.gInstance.GetTeamData(team);
                        MainWindow.gInstance.Team8RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam8Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam8Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam8Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam8Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam8Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 8:
                        MainWindow.gInstance.TabTeam9.DataContext = AppLogic.gInstance.GetTeamData(team);
                        MainWindow.gInstance.Team9RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam9Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam9Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam9Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam9Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam9Spot5.ItemsSource = rosterTeam.Players;
                        break;
                    case 9:
                        MainWindow.gInstance.TabTeam10.DataContext = AppLogic.gInstance.GetTeamData(team);
                        MainWindow.gInstance.Team10RosterSelector.DataContext = AppLogic.gInstance.Data.RosterData.RosterTeamData;
                        MainWindow.gInstance.RosterTeam10Spot1.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam10Spot2.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam10Spot3.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam10Spot4.ItemsSource = rosterTeam.Players;
                        MainWindow.gInstance.RosterTeam10Spot5.ItemsSource = rosterTeam.Players;
                        break;
                }
            }
            // The fourteen individual pickers all list the same roster collection of individuals.
            MainWindow.gInstance.IndPerson1.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson2.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson3.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson4.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson5.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson6.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson7.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson8.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson9.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson10.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson11.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson12.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson13.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
            MainWindow.gInstance.IndPerson14.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;

            // Setting DialogResult closes the window and raises Closing; the dirty flag was
            // already cleared above, so no second prompt appears.
            DialogResult = true;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            if (mTempRosterData.IsDirty())
            {
                var w = new ConfirmWindow("Edits will be lost, do you want to exit?");
                if (w.ShowDialog() == false)
                {
                    return;
                }
                mTempRosterData.ClearDirty();
            }

            // Closing the window this way also raises Window_Closing, which finds the flag clear
            // and lets the close go through.
            DialogResult = false;
        }

        private void BtnRemoveTeam_Click(object sender, RoutedEventArgs e)
        {
            // Asks before the button's Tag is read; anything other than true leaves the team
            // untouched.
            var w = new ConfirmWindow("Erase custom team & player names and replace them with default names?");
            if (w.ShowDialog() != true)
            {
                return;
            }

            Button btn = sender as Button;
            if (btn == null)
                return;

            // The button's Tag holds the team id as a boxed int. If more than one team has that
            // id, the loop keeps the last match.
            int teamId = (int)btn.Tag;
            TeamData data = null;
            foreach (TeamData team in mTempRosterData.RosterTeamData)
            {
                if (team.TeamId == teamId)
                {
                    data = team;
                }
            }
            if (data != null)
            {
                // Resets the matched team through Clear with 15, the same count of players that
                // BtnAddTeam_Click creates.
                data.Clear(15);
            }

            // Setting the DataContext to the same object does not refresh bindings, so it is set
            // to null first to force every binding to read the cleared names again.
            this.DataContext = null;
            this.DataContext = mTempRosterData;

            mTempRosterData.Refresh();
        }

        private void BtnAddTeamPlayer_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn == null)
                return;

            int teamId = (int)btn.Tag;
            TeamData data = null;
            foreach (TeamData team in mTempRosterData.RosterTeamData)
            {
                if (team.TeamId == teamId)
                {
                    data = team;
                }
            }

            // The new id is one above the highest PlayerId in the team, so it does not clash with
            // ids left after removals; for example, with a highest id of 14 the new player gets id
            // 15 and the name "Player 16".
            int maxPlayerID = 0;
            foreach (PersonsData pd in data.Players)
            {
                if (pd.PlayerId > maxPlayerID)
                    maxPlayerID = pd.PlayerId;
            }
            int uniquePlayerId = maxPlayerID + 1;

            if (data != null)
            {
                data.Players.Add(new PersonsData("Player " + (uniquePlayerId + 1), data.TeamId, uniquePlayerId, 0, "", 8, 8, 0, 0, 0));
            }

            mTempRosterData.Refresh();
        }

        private void BtnAddTeam_Click(object sender, RoutedEventArgs e)
        {
            // The new team takes the next id after the highest one, and its name is the id plus
            // one; for example, a highest id of 9 gives id 10 and "Team 11".
            int teamId = mTempRosterData.GetHighestTeamId() + 1;
            TeamData newTeam = new TeamData("Team " + (teamId + 1), teamId, -1, 8, 8, 0);
            newTeam.Players = new TrulyObservableCollection<PersonsData>();

            // Fills the new team with fifteen default players with ids 0 to 14; the fourth
            // argument is teamId * 5 + pid, so team 10 gets the values 50 to 64.
            for (int pid = 0; pid < 15; pid++)
            {
                newTeam.Players.Add(new PersonsData("Player " + (pid + 1), teamId, pid, teamId * 5 + pid, "", 8, 8, 0, 0, 0));
            }
            mTempRosterData.RosterTeamData.Add(newTeam);


            mTempRosterData.Refresh();

            // Refreshes the tab control's items so the added team shows up as a tab.
            TabRosterTeams.Items.Refresh();
        }

        private void BtnAddPlayer_Click(object sender, RoutedEventArgs e)
        {
            // Uses one above the highest id among individuals, with -1 as the team id; the name
            // shows the id plus one.
            int playerId = mTempRosterData.GetHightestIndividualId() + 1;
            mTempRosterData.RosterIndividuals.mPersons.Add(new PersonsData("Player " + (playerId + 1), -1, playerId, 0, "", 8, 8, 0, 0, 1));

            mTempRosterData.Refresh();
        }

        private void BtnDelPlayer_Click(object sender, RoutedEventArgs e)
        {
            // The Tag of the delete button holds the PersonsData row itself, and Remove finds it
            // by reference in the individuals list.
            PersonsData player = (sender as Button).Tag as PersonsData;
            {
                  mTempRosterData.RosterIndividuals.mPersons.Remove(player);
            }
            mTempRosterData.Refresh();
        }

        private void BtnDelTeamPlayer_Click(object sender, RoutedEventArgs e)
        {
            // A team player is not removed from the team; its name is reset to the default taken
            // from its PlayerId, so PlayerId 3 becomes "Player 4".
            PersonsData player = (sender as Button).Tag as PersonsData;
            player.Name = "Player " + (player.PlayerId + 1);
            mTempRosterData.Refresh();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Handles the title-bar close and the closes caused by setting DialogResult; it only
            // asks when the flag is still set, which the OK and Cancel paths clear beforehand.
            if (mTempRosterData.IsDirty())
            {
                var w = new ConfirmWindow("Edits will be lost, do you want to exit?");
                if (w.ShowDialog() == false)
                {
                    // Cancelling the close keeps the dialog open with the unsaved edits still in
                    // place.
                    e.Cancel = true;
                    return;
                }
                mTempRosterData.ClearDirty();
                e.Cancel = false;
            }
        }

        private void ComboBoxIndividuals_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The combo box index is zero-based, so index 2 means three individuals.
            int newPlayerCount = ComboBoxIndividuals.SelectedIndex + 1;

            // remove extra
            if (newPlayerCount < mTempRosterData.RosterIndividuals.mPersons.Count)
            {
                while (newPlayerCount < mTempRosterData.RosterIndividuals.mPersons.Count)
                {
                    // Trims from the end of the list; with five individuals and a target of three,
                    // the last two are removed.
                    mTempRosterData.RosterIndividuals.mPersons.RemoveAt(mTempRosterData.RosterIndividuals.mPersons.Count - 1);
                }
            }

            // add more
            if (newPlayerCount > mTempRosterData.RosterIndividuals.mPersons.Count)
            {
                while (newPlayerCount > mTempRosterData.RosterIndividuals.mPersons.Count)
                {
                    // New individuals take the current count as their id, so growing one
                    // individual to three adds ids 1 and 2, named "Player 2" and "Player 3". These
                    // ids can match ids already given out by BtnAddPlayer_Click after a deletion.
                    int playerId = mTempRosterData.RosterIndividuals.mPersons.Count;
                    mTempRosterData.RosterIndividuals.mPersons.Add(new PersonsData("Player " + (playerId + 1), -1, playerId, 0, "", 8, 8, 0, 0, 1));
                }
            }

            mTempRosterData.Refresh();
        }

        private void HighlightAll_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox tb = (sender as TextBox);
            // Selects the whole text when the box gets focus, so typing replaces the old value
            // instead of adding to it.
            tb.SelectAll();
        }
    }
}
