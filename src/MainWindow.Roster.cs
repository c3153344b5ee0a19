using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;



namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// This will generate the team objects for use in the match. 
        /// We generate 10 total slots for each teams even if not needed for the match.
        /// </summary>
        void CreateTeamsFromRoster()
        {
            mData.TeamsData = new List<TeamData>();

            for (int i = 0; i < 10; i++)
            {
                // Reset our counters for each team.
                int nDefaultNumber = mData.PlayersPerTeamDropDownIndex + 1; //Include 0 index for the count.        

                if (mData.RosterData.RosterTeamData.Count > i)
                {
                    TeamData refTeam = mData.RosterData.RosterTeamData[i];
                    mData.TeamsData.Add(new TeamData(refTeam.Name,  // Set the new name from the old one.                                               
                                             i, refTeam.TeamId, 8, 8));

                    mData.TeamsData[i].Players = new TrulyObservableCollection<PersonsData>();

                    // Create as many players as the drop down specifies
                    for (int n = 0; n < nDefaultNumber; n++)
                    {
                        if (refTeam.Players.Count > n)
                        {
                            mData.TeamsData[i].Players.Add(new PersonsData(refTeam.Players[n].Name,
                                                                        i, n, (i * nDefaultNumber) + n, "", 8, 8));
                        }
                        else
                        {
                            mData.TeamsData[i].Players.Add(new PersonsData("Player " + (n + 1).ToString(),
                                                                        i, n, (i * nDefaultNumber) + n, "", 8, 8));
                        }

                    }

                }
                else
                {
                    // Add as many teams as needed            
                    mData.TeamsData.Add(new TeamData("Team " + (i).ToString(),
                                             i, -1, 8, 8));

                    mData.TeamsData[i].Players = new TrulyObservableCollection<PersonsData>();

                    // Create as many players as the drop down specifies
                    for (int n = 0; n < mData.PlayersPerTeamDropDownIndex + 1; n++)
                    {
                        mData.TeamsData[i].Players.Add(new PersonsData("Player " + (n + 1).ToString(),
                                                                       i, n, (i * nDefaultNumber) + n, "", 8, 8));
                    }


                }
            }
        }


        public void UpdateTeamsFromRoster()
        {


            // Update the current Team names and values.
            foreach (TeamData sTeam in mData.TeamsData)
            {
                bool bFound = false;
                foreach (TeamData refTeam in mData.RosterData.RosterTeamData)
                {
                    if (sTeam.RefTeamId == refTeam.TeamId)
                    {
                        bFound = true;
                        // So we found the team that this references in Roster, until we remove
                        // a team from the roster we need to update our copies name in case it changed.
                        sTeam.Name = refTeam.Name;
                        break;
                    }
                }

                if (!bFound)
                {
                    // The Roster version for this has been removed.
                    // So we don't show the wrong players on this team copy clear it.
                    sTeam.Clear(mData.PlayersPerTeamDropDownIndex + 1);
                }

            }


            foreach (TeamData sTeam in mData.TeamsData)
            {
                // So basically for each of our copies.
                foreach (TeamData refTeam in mData.RosterData.RosterTeamData)
                {
                    if (sTeam.RefTeamId == refTeam.TeamId)
                    {
                        // We found the team we require, now see if the player names are still valid.
                        foreach (PersonsData refPlayer in sTeam.Players)
                        {
                            bool bFound = false;
                            foreach (PersonsData player in refTeam.Players)
                            {
                                if (refPlayer.RefPlayerId == player.PlayerId)
                                {
                                    refPlayer.Name = player.Name;
                                    bFound = true;
                                    break;
                                }
                            }
                            if (!bFound)
                            {
                                // The Roster version for this has been removed.
                                // So we don't show the wrong players on this team copy clear it.
                                refPlayer.Clear();
                            }
                        }
                        break;
                    }
                }
            }
        }

        public void UpdateIndividualsFromRoster()
        {
            // Update the current Team names and values.           
            foreach (PersonsData Player in mData.IndividualsData.mPersons)
            {
                bool bFound = false;
                foreach (PersonsData refPlayer in mData.RosterData.RosterIndividuals.mPersons)
                {
                    if (Player.RefPlayerId == refPlayer.PlayerId)
                    {
                        bFound = true;
                        // So we found the person that this references in Roster, until we remove
                        // a person from the roster we need to update our copies name in case it changed.
                        Player.Name = refPlayer.Name;
                        break;
                    }
                }

                if (!bFound)
                {
                    // The Roster version for this has been removed.
                    // So we clear it.
                    Player.Clear();
                }

            }

        }

        public void TeamSelector1_Selected(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// SelectionChanged routine for our roster combo boxes.
        /// This will allow us to translate their changes into effects on the main data 
        /// structures.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void TeamSelector_Selected(object sender, RoutedEventArgs e)
        {
            int nWhichControl = TeamLayoutTabs.SelectedIndex;
            ComboBox senderBox = sender as ComboBox;
            TeamData data = senderBox.SelectedItem as TeamData;

            if (data == null)
            {
                return;
            }
            e.Handled = true;
            SyncTeam(nWhichControl, data.TeamId);
        }


        public void SyncIndividualPlayer(int playerId, int refPlayerId)
        {
            // Make sure we have a valid Id first...                 
            if (AppData.gInstance.IndividualsData.mPersons.Count <= playerId)
            {
                return;
            }

            PersonsData Player = AppData.gInstance.IndividualsData.mPersons[playerId];
            PersonsData refPlayer = null;
            foreach (PersonsData p in AppData.gInstance.RosterData.RosterIndividuals.mPersons)
            {
                if (p.PlayerId == refPlayerId)
                {
                    refPlayer = p;
                }
            }
            if (refPlayer == null)
            {
                return;
            }

            // Get the players that we need to sync
            // Copy the data we need from the roster, we don't keep a reference, due to the way the match
            // sync's input file.
            Player.Name = refPlayer.Name;
            Player.RefPlayerId = refPlayer.PlayerId; // Save which player this is copying.
                                                     // loop through all the other players and see if any are referencing a player we just
                                                     // took from a roster spot, if so de-ref it.
            for (int i = 0; i < AppData.gInstance.IndividualsData.mPersons.Count; i++)
            {
                if (AppData.gInstance.IndividualsData.mPersons[i].PlayerId != Player.PlayerId)
                {
                    if (AppData.gInstance.IndividualsData.mPersons[i].RefPlayerId == Player.RefPlayerId)
                    {
                        AppData.gInstance.IndividualsData.mPersons[i].RefPlayerId = -1; // Sever the relation to a roster slot.
                        AppData.gInstance.IndividualsData.mPersons[i].Name = "Empty";
                    }
                }
            }

        }


        //Keep synced.
        public void SyncPlayer(int teamId, int playerId, int refTeamId, int refPlayerId)
        {
            // The new structure. We no longer keep a working reference to the roster TeamData spot.
            // Instead we copy the values from the roster TeamData spot.
            TeamData Team = AppData.gInstance.TeamsData[teamId];
            TeamData refTeam = null;
            foreach (TeamData t in AppData.gInstance.RosterData.RosterTeamData)
            {
                if (t.TeamId == refTeamId)
                {
                    refTeam = t;
                }
            }

            // Get the players that we need to sync
            if (playerId >= Team.Players.Count)
            {
                return;
            }

            if (refTeam == null)
            {
                return;
            }

            if (refPlayerId >= refTeam.Players.Count)
            {
                return;
            }

            PersonsData Player = Team.Players[playerId];

            // Clear the Player Spot if the refTeam is -1 ("Empty")
            if (refTeamId == -1)
            {
                Player.Name = "Empty " + (playerId + 1).ToString();
                Player.RefPlayerId = -1;
                return;
            }

            PersonsData refPlayer = refTeam.Players[refPlayerId];

            // Copy the data we need from the roster, we don't keep a reference, due to the way the match
            // sync's input file.
            Player.Name = refPlayer.Name;
            Player.RefPlayerId = refPlayer.PlayerId; // Save which player this is copying.
                                                     // loop through all the other players and see if any are referencing a player we just
                                                     // took from a roster spot, if so de-ref it.
            for (int i = 0; i < Team.Players.Count; i++)
            {
                if (Team.Players[i].PlayerId != Player.PlayerId)
                {
                    if (Team.Players[i].RefPlayerId == Player.RefPlayerId)
                    {
                        Team.Players[i].RefPlayerId = -1; // Sever the relation to a roster slot.
                        Team.Players[i].Name = "Empty";
                    }
                }
            }

        }


        public void SyncTeam(int teamId, int refTeamId)
        {

            // The new structure. We no longer keep a working reference to the roster TeamData spot.
            // Instead we copy the values from the roster TeamData spot.

            // Get the Team that we need to sync.
            TeamData Team = AppData.gInstance.TeamsData[teamId];

            // Get the Roster version of the team that we need to sync. Copy and Ref ids are not the same.
            TeamData refTeam = null;
            foreach (TeamData t in AppData.gInstance.RosterData.RosterTeamData)
            {
                if (t.TeamId == refTeamId)
                {
                    refTeam = t;
                }
            }

            if (refTeam == null)
            {
                return;
            }


            // Set All the Teams and Persons Ids that match this Ref TeamId to empty.
            // For this person.
            foreach (TeamData t in AppData.gInstance.TeamsData)
            {
                //Clear the team if it's already included elsewhere.
                if (t.RefTeamId == refTeam.TeamId)
                {
                    t.RefTeamId = -1;
                    t.Name = "Empty " + (t.TeamId + 1);
                    foreach (PersonsData p in t.Players)
                    {
                        p.Name = "Empty " + (p.PlayerId + 1);
                        p.RefPlayerId = -1;
                    }
                }
            }


            Team.Name = refTeam.Name; //Copy the name.
            Team.RefTeamId = refTeam.TeamId; // Save the id of the team we copied from. 
                                             // We can use this to update if it's the same team.
                                             // We actually modify per player so this isn't able to be used to update.
                                             // Until we make some more changes.

            // Handle the players.
            Team.Players = new TrulyObservableCollection<PersonsData>();

            int nPlayerCount = 0;
            int nDefaultNumber = mData.PlayersPerTeamDropDownIndex + 1; //Include 0 index for the count. 
            foreach (PersonsData refPlayer in refTeam.Players)
            {
                Team.Players.Add(new PersonsData(refPlayer.Name, // Name from roster. 
                                                 teamId, Team.Players.Count, // new TeamId, New PlayerID(copy slot)
                (teamId * nDefaultNumber) + nPlayerCount,
                "", 8, 8)); // We don't copy stats. Always sync.
                nPlayerCount++;
                if (nPlayerCount >= ViewModel.AppLogic.gInstance.Data.PlayersPerTeamDropDownIndex + 1)
                {
                    // Even if the roster team has more players than we have for
                    // game size, we don't show them in our selection anymore.
                    // Basically ignore between index.
                    break;
                }
            }
        }

        private void Team1LayoutTabs_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateTabColors();

            //Set the data to our displayElements for each tab.
            TabTeam1.DataContext = mAppLogic.GetTeamData(0);
            TabTeam2.DataContext = mAppLogic.GetTeamData(1);
            TabTeam3.DataContext = mAppLogic.GetTeamData(2);
            TabTeam4.DataContext = mAppLogic.GetTeamData(3);
            TabTeam5.DataContext = mAppLogic.GetTeamData(4);
            TabTeam6.DataContext = mAppLogic.GetTeamData(5);
            TabTeam7.DataContext = mAppLogic.GetTeamData(6);
            TabTeam8.DataContext = mAppLogic.GetTeamData(7);
            TabTeam9.DataContext = mAppLogic.GetTeamData(8);
            TabTeam10.DataContext = mAppLogic.GetTeamData(9);

            Team1RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team2RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team3RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team4RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team5RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team6RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team7RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team8RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team9RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;
            Team10RosterSelector.DataContext = mAppLogic.Data.RosterData.RosterTeamData;

        }

        private void UpdateTabColors()
        {
            // Sets the default for our Tab colors.
            TabTeam1.Foreground = Brushes.White;
            TabTeam2.Foreground = Brushes.White;
            TabTeam3.Foreground = Brushes.White;
            TabTeam4.Foreground = Brushes.Black;
            TabTeam5.Foreground = Brushes.White;
            TabTeam6.Foreground = Brushes.White;
            TabTeam7.Foreground = Brushes.White;
            TabTeam8.Foreground = Brushes.White;
            TabTeam9.Foreground = Brushes.White;
            TabTeam10.Foreground = Brushes.Black;

            if (TabTeam1.IsSelected)
            {
                TabTeam1.Foreground = Brushes.Black;
            }
            if (TabTeam2.IsSelected)
            {
                TabTeam2.Foreground = Brushes.Black;
            }
            if (TabTeam3.IsSelected)
            {
                TabTeam3.Foreground = Brushes.Black;
            }
            if (TabTeam4.IsSelected)
            {
                TabTeam4.Foreground = Brushes.Black;
            }
            if (TabTeam5.IsSelected)
            {
                TabTeam5.Foreground = Brushes.Black;
            }
            if (TabTeam6.IsSelected)
            {
                TabTeam6.Foreground = Brushes.Black;
            }
            if (TabTeam7.IsSelected)
            {
                TabTeam7.Foreground = Brushes.Black;
            }
            if (TabTeam8.IsSelected)
            {
                TabTeam8.Foreground = Brushes.Black;
            }
            if (TabTeam9.IsSelected)
            {
                TabTeam9.Foreground = Brushes.Black;
            }
            if (TabTeam10.IsSelected)
            {
                TabTeam10.Foreground = Brushes.Black;
            }

        }



        /// <summary>
        /// Our Combo selection for syncing a players to from roster.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void RosterTeam1Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(0, 0);
            e.Handled = true;
            // This results in the UI being reset, but the data & state is correct.
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam1Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(0, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam1Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(0, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam1Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(0, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam1Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(0, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam2Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(1, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam2Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(1, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam2Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(1, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam2Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(1, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam2Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(1, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam3Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(2, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam3Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(2, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam3Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(2, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam3Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(2, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam3Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(2, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam4Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(3, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam4Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(3, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam4Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(3, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam4Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(3, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam4Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(3, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam5Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(4, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam5Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(4, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam5Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(4, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam5Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(4, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam5Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(4, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam6Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(5, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam6Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(5, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam6Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(5, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam6Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(5, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam6Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(5, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam7Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(6, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam7Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(6, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam7Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(6, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam7Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(6, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam7Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(6, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam8Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(7, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }


        private void RosterTeam8Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(7, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }


        private void RosterTeam8Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(7, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam8Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(7, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam8Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(7, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam9Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(8, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }


        private void RosterTeam9Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(8, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }


        private void RosterTeam9Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(8, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam9Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(8, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam9Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(8, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }

        private void RosterTeam10Spot1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(9, 0);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }


        private void RosterTeam10Spot2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(9, 1);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }


        private void RosterTeam10Spot3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(9, 2);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam10Spot4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(9, 3);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }
        private void RosterTeam10Spot5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncPlayerChange(9, 4);
            e.Handled = true;
            (sender as ComboBox).SelectedValue = null;
        }


        private void SyncIndividualChange(int _spotId)
        {
            ComboBox cUIBox = null;
            switch (_spotId)
            {
                case 0:
                    cUIBox = IndPerson1;
                    break;
                case 1:
                    cUIBox = IndPerson2;
                    break;
                case 2:
                    cUIBox = IndPerson3;
                    break;
                case 3:
                    cUIBox = IndPerson4;
                    break;
                case 4:
                    cUIBox = IndPerson5;
                    break;
                case 5:
                    cUIBox = IndPerson6;
                    break;
                case 6:
                    cUIBox = IndPerson7;
                    break;
                case 7:
                    cUIBox = IndPerson8;
                    break;
                case 8:
                    cUIBox = IndPerson9;
                    break;
                case 9:
                    cUIBox = IndPerson10;
                    break;
                case 10:
                    cUIBox = IndPerson11;
                    break;
                case 11:
                    cUIBox = IndPerson12;
                    break;
                case 12:
                    cUIBox = IndPerson13;
                    break;
                case 13:
                    cUIBox = IndPerson14;
                    break;
                case 14:
                    cUIBox = IndPerson15;
                    break;
                case 15:
                    cUIBox = IndPerson16;
                    break;
                case 16:
                    cUIBox = IndPerson17;
                    break;
                case 17:
                    cUIBox = IndPerson18;
                    break;
                case 18:
                    cUIBox = IndPerson19;
                    break;
                case 19:
                    cUIBox = IndPerson20;
                    break;
                case 20:
                    cUIBox = IndPerson21;
                    break;
                case 21:
                    cUIBox = IndPerson22;
                    break;
                case 22:
                    cUIBox = IndPerson23;
                    break;
                case 23:
                    cUIBox = IndPerson24;
                    break;
                case 24:
                    cUIBox = IndPerson25;
                    break;
                case 25:
                    cUIBox = IndPerson26;
                    break;
                case 26:
                    cUIBox = IndPerson27;
                    break;
                case 27:
                    cUIBox = IndPerson28;
                    break;
                case 28:
                    cUIBox = IndPerson29;
                    break;
                case 29:
                    cUIBox = IndPerson30;
                    break;
                case 30:
                    cUIBox = IndPerson31;
                    break;
                case 31:
                    cUIBox = IndPerson32;
                    break;
                case 32:
                    cUIBox = IndPerson33;
                    break;
                case 33:
                    cUIBox = IndPerson34;
                    break;
                case 34:
                    cUIBox = IndPerson35;
                    break;
                case 35:
                    cUIBox = IndPerson36;
                    break;
                case 36:
                    cUIBox = IndPerson37;
                    break;
                case 37:
                    cUIBox = IndPerson38;
                    break;
                case 38:
                    cUIBox = IndPerson39;
                    break;
                case 39:
                    cUIBox = IndPerson40;
                    break;
                case 40:
                    cUIBox = IndPerson40;
                    break;
            }

            // If we're not actually syncing don't do it (removed) 
            if (cUIBox.SelectedIndex == -1)
            {
                return;
            }

            PersonsData Player = mData.IndividualsData.mPersons[_spotId];
            PersonsData refPlayer = mData.RosterData.RosterIndividuals.mPersons[cUIBox.SelectedIndex];

            SyncIndividualPlayer(_spotId, refPlayer.PlayerId);

            Player.Refresh();
            // Update the UI at the end.
            SyncIndividuals();

        }

    }
}
