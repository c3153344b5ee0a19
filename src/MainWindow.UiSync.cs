/*
 * Points the WPF controls of the main window at the match data model. Individual slots and team
 * tabs are both served here. SyncIndividual takes a zero-based player index and binds one person
 * panel and its roster drop-down to the person at that index. It then calls Refresh on that
 * person. SyncTeamUi takes a zero-based team index and binds that team's tab plus up to five
 * player spot groups, gated by the players-per-team drop-down index and by how many players the
 * team holds. Both methods only read mAppLogic.Data (and AppLogic.gInstance.Data for the roster),
 * so the model must already hold the persons, teams and roster before either is called.
 */
using System;
using System.Windows;
using System.Net.NetworkInformation;
using Xceed.Wpf.Toolkit;
using QuizBowlMatch;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml.
    /// </summary>
    public partial class MainWindow
    {

        #region UI<->Model syncronization.

        /// <summary>
        /// Binds the individual-mode panel for one zero-based player index, using a hand-written
        /// switch because every slot is a separately named control pair. The result is that
        /// Person{index+1} shows the person stored at that index in IndividualsData.mPersons.
        /// IndPerson{index+1} lists the full roster. Nothing is returned. Callers see the effect
        /// only through the controls' new DataContext and ItemsSource.
        /// </summary>
        public void SyncIndividual(int player)
        {
            // The upper bound is the configured number of individual players, not the length of
            // mPersons. The two can differ, and the refresh step at the end checks the list length
            // separately.
            int playerCount = mAppLogic.Data.NumPlayersIndividual;

            // Slots at or past the configured count are skipped entirely and keep whatever binding
            // they had before. For example, with NumPlayersIndividual at 8, calls for players 8
            // through 39 return here without touching Person9 to Person40.
            if (player >= playerCount)
            {
                return;
            }

            // Case k binds the controls whose names end in k+1: player 0 goes to Person1 and
            // IndPerson1, player 39 to Person40 and IndPerson40. Only indices 0 to 39 have a case.
            // A higher index that passes the guard above matches nothing and goes straight to the
            // refresh step.
            switch (player)
            {
                case (0):
                    // The mPersons indexer is not checked against the list length inside the
                    // switch. This relies on mPersons holding at least NumPlayersIndividual
                    // entries whenever the guard above lets an index through.
                    Person1.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    // The roster comes through AppLogic.gInstance rather than mAppLogic. Every
                    // slot is given the same RosterIndividuals.mPersons collection, so each
                    // drop-down offers the whole roster rather than a per-slot subset.
                    IndPerson1.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                // Second slot; from here on every case repeats the same two assignments, differing
                // only in the control suffix, which is always the case value plus one.
                case (1):
                    Person2.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson2.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (2):
                    Person3.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson3.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (3):
                    Person4.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson4.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (4):
                    Person5.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson5.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (5):
                    Person6.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson6.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (6):
                    Person7.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson7.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (7):
                    Person8.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson8.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (8):
                    Person9.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson9.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (9):
                    Person10.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson10.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                // Player 10 binds Person11 and IndPerson11; a slot added in the XAML needs a
                // matching case here, or its index would pass the guard and bind nothing.
                case (10):
                    Person11.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson11.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (11):
                    Person12.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson12.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (12):
                    Person13.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson13.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (13):
                    Person14.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson14.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (14):
                    Person15.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson15.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (15):
                    Person16.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson16.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (16):
                    Person17.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson17.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (17):
                    Person18.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson18.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (18):
                    Person19.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson19.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (19):
                    Person20.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson20.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                // Player 20 binds Person21 and IndPerson21, using the same person list and the
                // same shared roster collection as every other case.
                case (20):
                    Person21.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson21.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (21):
                    Person22.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson22.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (22):
                    Person23.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson23.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (23):
                    Person24.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson24.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (24):
                    Person25.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson25.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (25):
                    Person26.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson26.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (26):
                    Person27.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson27.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (27):
                    Person28.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson28.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (28):
                    Person29.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson29.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (29):
                    Person30.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson30.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                // Player 30 binds Person31 and IndPerson31; as in all cases, assigning a new
                // DataContext replaces whatever person that panel showed before.
                case (30):
                    Person31.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson31.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (31):
                    Person32.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson32.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (32):
                    Person33.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson33.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (33):
                    Person34.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson34.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (34):
                    Person35.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson35.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (35):
                    Person36.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson36.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (36):
                    Person37.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson37.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (37):
                    Person38.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson38.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                case (38):
                    Person39.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson39.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
                // Last slot with a case: player 39 binds Person40 and IndPerson40, so forty panels
                // is the ceiling this method can serve.
                case (39):
                    Person40.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson40.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
            }

            // This check uses the real length of mPersons, not the configured count used at the
            // top. An index past the switch's 40 cases still reaches Refresh as long as the list
            // is long enough; for example, player 45 with 50 persons is refreshed but bound to no
            // panel.
            if (player < mAppLogic.Data.IndividualsData.mPersons.Count)
            {
                // Refresh runs after the switch, so for indices 0 to 39 it acts on the person
                // object that the panel has just been bound to.
                mAppLogic.Data.IndividualsData.mPersons[player].Refresh();
            }
        }

        /** Sync's the Data Model with a Team UI. */
        private void SyncTeamUi(int teamId)
        {
            // Binds one team tab and its player spots for a zero-based team index. The index is
            // used on TeamsData before the switch. It must therefore be a valid position in
            // TeamsData even when no case below matches it.
            int numPlayers = 0;

            // The number of players the team actually holds. It guards every Players indexer
            // below, so a team with fewer players than the drop-down allows never reads past the
            // end of its list.
            numPlayers = mAppLogic.Data.TeamsData[teamId].Players.Count;

            // Team index k maps to TabTeam{k+1} and Team{k+1}Spot1Group through
            // Team{k+1}Spot5Group, for k from 0 to 9. Spots that are not assigned in a call are
            // never cleared, so they keep the player they were bound to earlier.
            switch (teamId)
            {
                case 0:
                    // The tab is bound to the whole team object, while each spot group below is
                    // bound to a single player of that team.
                    TabTeam1.DataContext = mAppLogic.Data.TeamsData[teamId];

                    // Spot 1 depends only on the team having at least one player. It is not gated
                    // by the drop-down, so it is bound at every players-per-team setting.
                    if (numPlayers > 0)
                    {
                        Team1Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }

                    // Spot k+1 needs the players-per-team drop-down index to exceed k-1, so index
                    // n enables spots 1 through n+1. For example, with index 2 and a team of five,
                    // spots 1 to 3 are bound and spots 4 and 5 are left as they were. With index 4
                    // and a team of two, only spots 1 and 2 are bound because of the count check.
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team1Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                        Team1Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }

                    // Third spot: needs the drop-down index at 2 or more and at least three
                    // players in the team.
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team1Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                        Team1Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }

                    // Fourth spot: needs the drop-down index at 3 or more and at least four
                    // players.
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team1Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                        Team1Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }

                    // Fifth and last spot: needs the drop-down index at 4 or more and at least
                    // five players. Index 4 is the highest value any branch tests.
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team1Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                        Team1Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Second team: the same sequence as the first, applied to TabTeam2 and the Team2
                // spot groups, with each spot bound at most once per call.
                case 1:
                    TabTeam2.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team2Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    // The same gate as for the first team: the drop-down index limits how many
                    // spots are shown, and the team's player count keeps the indexer in range.
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team2Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team2Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team2Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team2Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Third team follows the identical rule: spot 1 on any non-empty team, then spots
                // 2 to 5 only as both the drop-down index and the team size allow.
                case 2:
                    TabTeam3.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team3Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team3Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team3Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team3Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team3Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Fourth team: TabTeam4 gets the team object and Team4Spot1Group to
                // Team4Spot5Group get players 0 to 4 under the same two conditions.
                case 3:
                    TabTeam4.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team4Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team4Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team4Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team4Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team4Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Fifth team: same mapping, offset so team index 4 drives the controls numbered 5.
                case 4:
                    TabTeam5.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team5Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team5Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team5Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team5Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team5Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Sixth team: same mapping and gating as every other case. A change to the spot
                // rules has to be repeated in each branch to stay consistent.
                case 5:
                    TabTeam6.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team6Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team6Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team6Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team6Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team6Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Seventh team: team index 6 drives TabTeam7 and the Team7 spot groups.
                case 6:
                    TabTeam7.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team7Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team7Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team7Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team7Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team7Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Eighth team: team index 7 drives TabTeam8 and its five spot groups.
                case 7:
                    TabTeam8.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team8Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team8Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team8Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team8Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team8Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Ninth team: team index 8 drives TabTeam9 and its five spot groups.
                case 8:
                    TabTeam9.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team9Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team9Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team9Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team9Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team9Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // Tenth and last team with controls: team index 9 drives TabTeam10, so at most ten
                // team tabs can be bound by this method.
                case 9:
                    TabTeam10.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team10Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team10Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team10Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team10Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }
                    // With the drop-down index at 3, this branch and the ones before it have bound
                    // four spots and this fifth spot is skipped. That matches the rule that index
                    // n shows n+1 spots.
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team10Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                // A team index of 10 or more binds no controls at all. The TeamsData lookup above
                // has already run for it, so such a team must still exist in the model.
                default:
                    break;

            }
        }
        #endregion
        
    }
}
