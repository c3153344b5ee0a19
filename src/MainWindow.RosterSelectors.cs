/*
 * This partial MainWindow code connects the roster combo boxes on the window to the match data
 * held by mAppLogic and mData. When a roster team is picked in one of the ten team selectors, the
 * handler passes the team index (0-9) and the picked entry to SyncData. SyncData links the match
 * team to that roster team, points the team's five spot boxes at the roster team's player list,
 * re-syncs player spots 0-9, refreshes the team's UI and then clears the selector.
 * SyncPlayerChange handles a single spot: it finds the spot's combo box and name label, rebinds
 * the label to the match player in that spot and, when a roster player is chosen, passes that
 * player's PlayerId to SyncPlayer. SyncIndividuals re-syncs individual entries 0 through 39 in
 * order.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Model;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Syncs one player spot of one match team with its roster combo box. _teamId must be 0-9
        /// and _spotId 0-4, because only those pairs assign a combo box and a label below. The
        /// label is bound to the match player in that spot. SyncPlayer is called only when the box
        /// has a selection, the match team's roster team is found and the selection lies inside
        /// that roster's player list.
        /// </summary>
        private void SyncPlayerChange(int _teamId, int _spotId)
        {
            /* Turn parameters into usable info */
            ComboBox rosterComboBox = null;
            // Both locals stay null unless the team and spot pair matches one of the cases below,
            // so the code after the switch depends on the precondition above.
            Label currentNameLabel = null;

            /* Retrieve affected controls */
            switch (_teamId)
            {
                // Team index n selects the controls named Team(n+1), and spot index m selects
                // Spot(m+1). For example, _teamId 1 with _spotId 3 resolves to RosterTeam2Spot4
                // and Team2Spot4.
                case 0:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam1Spot1;
                            currentNameLabel = this.Team1Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam1Spot2;
                            currentNameLabel = this.Team1Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam1Spot3;
                            currentNameLabel = this.Team1Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam1Spot4;
                            currentNameLabel = this.Team1Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam1Spot5;
                            currentNameLabel = this.Team1Spot5;
                            break;
                    }
                    // Each inner switch ends with a break in the outer switch, so one pair assigns
                    // exactly one combo box and one label.
                    break;
                case 1:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam2Spot1;
                            currentNameLabel = this.Team2Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam2Spot2;
                            currentNameLabel = this.Team2Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam2Spot3;
                            currentNameLabel = this.Team2Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam2Spot4;
                            currentNameLabel = this.Team2Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam2Spot5;
                            currentNameLabel = this.Team2Spot5;
                            break;
                    }
                    break;
                // The mapping works the same way for every team index, and only the digit in the
                // control names changes.
                case 2:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam3Spot1;
                            currentNameLabel = this.Team3Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam3Spot2;
                            currentNameLabel = this.Team3Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam3Spot3;
                            currentNameLabel = this.Team3Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam3Spot4;
                            currentNameLabel = this.Team3Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam3Spot5;
                            currentNameLabel = this.Team3Spot5;
                            break;
                    }
                    break;
                case 3:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam4Spot1;
                            currentNameLabel = this.Team4Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam4Spot2;
                            currentNameLabel = this.Team4Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam4Spot3;
                            currentNameLabel = this.Team4Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam4Spot4;
                            currentNameLabel = this.Team4Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam4Spot5;
                            currentNameLabel = this.Team4Spot5;
                            break;
                    }
                    break;
                case 4:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam5Spot1;
                            currentNameLabel = this.Team5Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam5Spot2;
                            currentNameLabel = this.Team5Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam5Spot3;
                            currentNameLabel = this.Team5Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam5Spot4;
                            currentNameLabel = this.Team5Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam5Spot5;
                            currentNameLabel = this.Team5Spot5;
                            break;
                    }
                    break;
                // Team indices 5 through 9 continue the same pattern with controls Team6 through
                // Team10.
                case 5:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam6Spot1;
                            currentNameLabel = this.Team6Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam6Spot2;
                            currentNameLabel = this.Team6Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam6Spot3;
                            currentNameLabel = this.Team6Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam6Spot4;
                            currentNameLabel = this.Team6Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam6Spot5;
                            currentNameLabel = this.Team6Spot5;
                            break;
                    }
                    break;
                case 6:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam7Spot1;
                            currentNameLabel = this.Team7Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam7Spot2;
                            currentNameLabel = this.Team7Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam7Spot3;
                            currentNameLabel = this.Team7Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam7Spot4;
                            currentNameLabel = this.Team7Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam7Spot5;
                            currentNameLabel = this.Team7Spot5;
                            break;
                    }
                    break;
                case 7:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam8Spot1;
                            currentNameLabel = this.Team8Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam8Spot2;
                            currentNameLabel = this.Team8Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam8Spot3;
                            currentNameLabel = this.Team8Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam8Spot4;
                            currentNameLabel = this.Team8Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam8Spot5;
                            currentNameLabel = this.Team8Spot5;
                            break;
                    }
                    break;
                case 8:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam9Spot1;
                            currentNameLabel = this.Team9Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam9Spot2;
                            currentNameLabel = this.Team9Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam9Spot3;
                            currentNameLabel = this.Team9Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam9Spot4;
                            currentNameLabel = this.Team9Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam9Spot5;
                            currentNameLabel = this.Team9Spot5;
                            break;
                    }
                    break;
                case 9:
                    switch (_spotId)
                    {
                        case 0:
                            rosterComboBox = this.RosterTeam10Spot1;
                            currentNameLabel = this.Team10Spot1;
                            break;
                        case 1:
                            rosterComboBox = this.RosterTeam10Spot2;
                            currentNameLabel = this.Team10Spot2;
                            break;
                        case 2:
                            rosterComboBox = this.RosterTeam10Spot3;
                            currentNameLabel = this.Team10Spot3;
                            break;
                        case 3:
                            rosterComboBox = this.RosterTeam10Spot4;
                            currentNameLabel = this.Team10Spot4;
                            break;
                        case 4:
                            rosterComboBox = this.RosterTeam10Spot5;
                            currentNameLabel = this.Team10Spot5;
                            break;
                    }
                    // After this switch, rosterComboBox and currentNameLabel both refer to the
                    // controls for the requested spot.
                    break;
            }

            // If not on roster list, do not sync
            if (rosterComboBox.SelectedIndex == -1)
            {
                // Binding for officials
                currentNameLabel.DataContext = mAppLogic.GetTeamData(_teamId).Players[_spotId];
                // With no roster selection, SyncPlayer is skipped and no roster player is written
                // into the match data. The label is still rebound, so it shows the match player's
                // own data for that spot.
                return;
            }

            /* Convert the team ID to usable values */
            TeamData teamData = mData.TeamsData[_teamId];
            // The roster team is found by the match team's RefTeamId rather than by any selector
            // index, so the spot box must already hold that roster team's players for the index
            // below to mean the same player.
            TeamData rosterData = mAppLogic.GetRosterTeamById(teamData.RefTeamId);
            // When no roster team has that id, the method returns before rebinding the label,
            // which keeps its previous DataContext.
            if (rosterData == null) return;
            // The index must fall inside the roster's player list. For example, a selection of 2
            // on a roster with 2 players gives 2 >= 2, so the method returns with nothing synced
            // and the label left as it was.
            if (rosterComboBox.SelectedIndex >= rosterData.Players.Count) return; // Used to prevent loading before fully initialized
            // The box's SelectedIndex is used as a position in rosterData.Players. This matches
            // the box's items when SyncData filled ItemsSource from the same roster team's Players
            // list.
            int playerId = rosterData.Players[rosterComboBox.SelectedIndex].PlayerId;

            // The label gets the same binding as in the no-selection branch, so both paths leave
            // it pointing at the match team's player object for this spot.
            currentNameLabel.DataContext = mAppLogic.GetTeamData(_teamId).Players[_spotId];


            // SyncPlayer takes ids rather than indices, so the match team's TeamId is passed
            // instead of _teamId, along with the roster team id and the chosen player's PlayerId.
            SyncPlayer(teamData.TeamId, _spotId, teamData.RefTeamId, playerId);
        }

        /// <summary>
        /// The team selector acts as a one-shot picker. Choosing a roster team applies it to match
        /// team index 0 through SyncData, and then the selection is cleared so the box is empty
        /// again.
        /// </summary>
        private void Team1Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The index is read first because the clearing step at the end changes SelectedIndex
            // to -1.
            int selection = Team1RosterSelector.SelectedIndex;
            // The null check lets this handler be called directly with null event args as well as
            // from the combo box event.
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            // The first argument is the match team index that SyncData uses for both data and
            // controls. The second argument indexes RosterTeamData. For example, picking the third
            // entry calls SyncData(0, 2).
            SyncData(0, selection);

            // Clearing the value changes the selection again, and the handler returns early on the
            // resulting -1 index. Because the box is left empty, picking the same entry later
            // still counts as a change.
            Team1RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same steps as the first team's handler, applied to match team index 1 and
        /// Team2RosterSelector.
        /// </summary>
        private void Team2Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team2RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            // Team index 1 selects the RosterTeam2Spot boxes inside SyncData.
            SyncData(1, selection);

            Team2RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 2 and Team3RosterSelector.
        /// </summary>
        private void Team3Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team3RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            // For example, picking the first roster entry here calls SyncData(2, 0), which fills
            // RosterTeam3Spot1 through RosterTeam3Spot5 with RosterTeamData[0].Players.
            SyncData(2, selection);

            Team3RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 3 and Team4RosterSelector.
        /// </summary>
        private void Team4Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team4RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            SyncData(3, selection);

            Team4RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 4 and Team5RosterSelector.
        /// </summary>
        private void Team5Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team5RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            SyncData(4, selection);

            Team5RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 5 and Team6RosterSelector.
        /// </summary>
        private void Team6Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team6RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            SyncData(5, selection);

            Team6RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 6 and Team7RosterSelector.
        /// </summary>
        private void Team7Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team7RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            SyncData(6, selection);

            Team7RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 7 and Team8RosterSelector.
        /// </summary>
        private void Team8Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team8RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            SyncData(7, selection);

            Team8RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 8 and Team9RosterSelector.
        /// </summary>
        private void Team9Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team9RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            SyncData(8, selection);

            Team9RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Same one-shot pattern, applied to match team index 9, the last case that SyncData maps
        /// to controls.
        /// </summary>
        private void Team10Selector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int selection = Team10RosterSelector.SelectedIndex;
            if (e != null) e.Handled = true;

            // Dont try to process a negative index (occurs when combobox is refreshed)
            if (selection == -1) return;

            // Team index 9 maps to the RosterTeam10Spot boxes in SyncData's switch.
            SyncData(9, selection);

            Team10RosterSelector.SelectedValue = null;
        }

        /// <summary>
        /// Applies roster team rosterTeamIndex to match team teamId. The steps run in this order:
        /// first the team link through SyncTeam, then the five spot boxes get the roster's player
        /// list, then spots 0 through 9 are synced, and finally the team UI is refreshed. teamId
        /// must be 0-9 to select controls, and rosterTeamIndex must be a valid index into
        /// RosterTeamData.
        /// </summary>
        private void SyncData(int teamId, int rosterTeamIndex)
        {
            // SyncTeam is given ids, not indices. It receives the match team's TeamId and the
            // roster team's TeamId, both looked up from mAppLogic.Data.
            SyncTeam(mAppLogic.Data.TeamsData[teamId].TeamId, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId);
            // Sync all the comboboxes of the team
            switch (teamId)
            {
                // Every spot box of the team gets the same Players list as its ItemsSource, so
                // each spot chooses from the full roster of the picked team. For example,
                // SyncData(0, 1) gives RosterTeam1Spot1 through RosterTeam1Spot5 the list
                // RosterTeamData[1].Players.
                case 0:
                    RosterTeam1Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam1Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam1Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam1Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam1Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                // The cases for team indices 1 through 9 repeat the same five assignments with
                // that team's boxes. A teamId outside 0-9 changes no box but still runs the sync
                // calls that follow.
                case 1:
                    RosterTeam2Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam2Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam2Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam2Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam2Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                case 2:
                    RosterTeam3Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam3Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam3Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam3Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam3Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                case 3:
                    RosterTeam4Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam4Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam4Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam4Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam4Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                case 4:
                    RosterTeam5Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam5Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam5Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam5Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam5Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                case 5:
                    RosterTeam6Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam6Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam6Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam6Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam6Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                case 6:
                    RosterTeam7Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam7Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam7Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam7Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam7Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                case 7:
                    RosterTeam8Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam8Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam8Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam8Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam8Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                case 8:
                    RosterTeam9Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam9Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam9Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam9Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam9Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
                // This is the last mapped team. After this switch, the boxes show the new roster,
                // and the match data is updated by the calls below.
                case 9:
                    RosterTeam10Spot1.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam10Spot2.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam10Spot3.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam10Spot4.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    RosterTeam10Spot5.ItemsSource = mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].Players;
                    break;
            }

            // Reselect position must occur
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 0, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 0);
            // Each call pairs a spot number with the same number as the fourth argument and uses
            // the roster team's id, so spot 1 is given 1, spot 2 is given 2, and so on.
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 1, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 1);
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 2, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 2);
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 3, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 3);
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 4, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 4);
            // The calls continue past the five spot boxes up to spot 9, using the same spot-number
            // pairing.
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 5, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 5);
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 6, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 6);
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 7, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 7);
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 8, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 8);
            SyncPlayer(mAppLogic.Data.TeamsData[teamId].TeamId, 9, mAppLogic.Data.RosterData.RosterTeamData[rosterTeamIndex].TeamId, 9);

            // The team's UI is refreshed last, after SyncTeam and all ten SyncPlayer calls have
            // updated the data it shows.
            SyncTeamUi(teamId);
        }


        /// <summary>
        /// Syncs objects in the UI and AppData (individuals).
        /// </summary>
        public void SyncIndividuals()
        {
            // SyncIndividual is called once for each index from 0 through 39 in ascending order,
            // with no check of how many individuals the data holds.
            for (int i = 0; i < 40; i++)
                SyncIndividual(i);
        }
    }
}
