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
        public static MainWindow gInstance;

        /** Storage for Singleton Class AppLogic. */
        private AppLogic mAppLogic;

        #region UI<->Model syncronization.

        public void SyncIndividual(int player)
        {
            int sz = mAppLogic.Data.NumPlayersIndividual;

            if (player >= sz)
            {
                return;
            }

            switch (player)
            {
                case (0):
                    Person1.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson1.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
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
                case (39):
                    Person40.DataContext = mAppLogic.Data.IndividualsData.mPersons[player];
                    IndPerson40.ItemsSource = AppLogic.gInstance.Data.RosterData.RosterIndividuals.mPersons;
                    break;
            }

            if (player < mAppLogic.Data.IndividualsData.mPersons.Count)
            {
                mAppLogic.Data.IndividualsData.mPersons[player].Refresh();
            }
        }

        /** Sync's the Data Model with a Team UI. */
        private void SyncTeamUi(int teamId)
        {
            int numPlayers = 0;

            numPlayers = mAppLogic.Data.TeamsData[teamId].Players.Count;

            switch (teamId)
            {
                case 0:
                    TabTeam1.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team1Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }

                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 0 && numPlayers > 1)
                    {
                        Team1Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                        Team1Spot2Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[1];
                    }

                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 1 && numPlayers > 2)
                    {
                        Team1Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                        Team1Spot3Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[2];
                    }

                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 2 && numPlayers > 3)
                    {
                        Team1Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                        Team1Spot4Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[3];
                    }

                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team1Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                        Team1Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                case 1:
                    TabTeam2.DataContext = mAppLogic.Data.TeamsData[teamId];

                    if (numPlayers > 0)
                    {
                        Team2Spot1Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[0];
                    }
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
                    if (mAppLogic.Data.PlayersPerTeamDropDownIndex > 3 && numPlayers > 4)
                    {
                        Team10Spot5Group.DataContext = mAppLogic.Data.TeamsData[teamId].Players[4];
                    }
                    break;
                default:
                    break;

            }
        }
        #endregion
        
        /** UI<->Model synce items. */
        internal System.Windows.Controls.TabItem TabTeam1;
        internal System.Windows.Controls.StackPanel Team1Spot1Group;
        internal System.Windows.Controls.StackPanel Team1Spot2Group;
        internal System.Windows.Controls.StackPanel Team1Spot3Group;
        internal System.Windows.Controls.StackPanel Team1Spot4Group;
        internal System.Windows.Controls.StackPanel Team1Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam2;
        internal System.Windows.Controls.StackPanel Team2Spot1Group;
        internal System.Windows.Controls.StackPanel Team2Spot2Group;
        internal System.Windows.Controls.StackPanel Team2Spot3Group;
        internal System.Windows.Controls.StackPanel Team2Spot4Group;
        internal System.Windows.Controls.StackPanel Team2Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam3;
        internal System.Windows.Controls.StackPanel Team3Spot1Group;
        internal System.Windows.Controls.StackPanel Team3Spot2Group;
        internal System.Windows.Controls.StackPanel Team3Spot3Group;
        internal System.Windows.Controls.StackPanel Team3Spot4Group;
        internal System.Windows.Controls.StackPanel Team3Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam4;
        internal System.Windows.Controls.StackPanel Team4Spot1Group;
        internal System.Windows.Controls.StackPanel Team4Spot2Group;
        internal System.Windows.Controls.StackPanel Team4Spot3Group;
        internal System.Windows.Controls.StackPanel Team4Spot4Group;
        internal System.Windows.Controls.StackPanel Team4Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam5;
        internal System.Windows.Controls.StackPanel Team5Spot1Group;
        internal System.Windows.Controls.StackPanel Team5Spot2Group;
        internal System.Windows.Controls.StackPanel Team5Spot3Group;
        internal System.Windows.Controls.StackPanel Team5Spot4Group;
        internal System.Windows.Controls.StackPanel Team5Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam6;
        internal System.Windows.Controls.StackPanel Team6Spot1Group;
        internal System.Windows.Controls.StackPanel Team6Spot2Group;
        internal System.Windows.Controls.StackPanel Team6Spot3Group;
        internal System.Windows.Controls.StackPanel Team6Spot4Group;
        internal System.Windows.Controls.StackPanel Team6Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam7;
        internal System.Windows.Controls.StackPanel Team7Spot1Group;
        internal System.Windows.Controls.StackPanel Team7Spot2Group;
        internal System.Windows.Controls.StackPanel Team7Spot3Group;
        internal System.Windows.Controls.StackPanel Team7Spot4Group;
        internal System.Windows.Controls.StackPanel Team7Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam8;
        internal System.Windows.Controls.StackPanel Team8Spot1Group;
        internal System.Windows.Controls.StackPanel Team8Spot2Group;
        internal System.Windows.Controls.StackPanel Team8Spot3Group;
        internal System.Windows.Controls.StackPanel Team8Spot4Group;
        internal System.Windows.Controls.StackPanel Team8Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam9;
        internal System.Windows.Controls.StackPanel Team9Spot1Group;
        internal System.Windows.Controls.StackPanel Team9Spot2Group;
        internal System.Windows.Controls.StackPanel Team9Spot3Group;
        internal System.Windows.Controls.StackPanel Team9Spot4Group;
        internal System.Windows.Controls.StackPanel Team9Spot5Group;
        internal System.Windows.Controls.TabItem TabTeam10;
        internal System.Windows.Controls.StackPanel Team10Spot1Group;
        internal System.Windows.Controls.StackPanel Team10Spot2Group;
        internal System.Windows.Controls.StackPanel Team10Spot3Group;
        internal System.Windows.Controls.StackPanel Team10Spot4Group;
        internal System.Windows.Controls.StackPanel Team10Spot5Group;
        internal System.Windows.Controls.StackPanel Person1;
        internal System.Windows.Controls.ComboBox IndPerson1;
        internal System.Windows.Controls.StackPanel Person2;
        internal System.Windows.Controls.ComboBox IndPerson2;
        internal System.Windows.Controls.StackPanel Person3;
        internal System.Windows.Controls.ComboBox IndPerson3;
        internal System.Windows.Controls.StackPanel Person4;
        internal System.Windows.Controls.ComboBox IndPerson4;
        internal System.Windows.Controls.StackPanel Person5;
        internal System.Windows.Controls.ComboBox IndPerson5;
        internal System.Windows.Controls.StackPanel Person6;
        internal System.Windows.Controls.ComboBox IndPerson6;
        internal System.Windows.Controls.StackPanel Person7;
        internal System.Windows.Controls.ComboBox IndPerson7;
        internal System.Windows.Controls.StackPanel Person8;
        internal System.Windows.Controls.ComboBox IndPerson8;
        internal System.Windows.Controls.StackPanel Person9;
        internal System.Windows.Controls.ComboBox IndPerson9;
        internal System.Windows.Controls.StackPanel Person10;
        internal System.Windows.Controls.ComboBox IndPerson10;
        internal System.Windows.Controls.StackPanel Person11;
        internal System.Windows.Controls.ComboBox IndPerson11;
        internal System.Windows.Controls.StackPanel Person12;
        internal System.Windows.Controls.ComboBox IndPerson12;
        internal System.Windows.Controls.StackPanel Person13;
        internal System.Windows.Controls.ComboBox IndPerson13;
        internal System.Windows.Controls.StackPanel Person14;
        internal System.Windows.Controls.ComboBox IndPerson14;
        internal System.Windows.Controls.StackPanel Person15;
        internal System.Windows.Controls.ComboBox IndPerson15;
        internal System.Windows.Controls.StackPanel Person16;
        internal System.Windows.Controls.ComboBox IndPerson16;
        internal System.Windows.Controls.StackPanel Person17;
        internal System.Windows.Controls.ComboBox IndPerson17;
        internal System.Windows.Controls.StackPanel Person18;
        internal System.Windows.Controls.ComboBox IndPerson18;
        internal System.Windows.Controls.StackPanel Person19;
        internal System.Windows.Controls.ComboBox IndPerson19;
        internal System.Windows.Controls.StackPanel Person20;
        internal System.Windows.Controls.ComboBox IndPerson20;
        internal System.Windows.Controls.StackPanel Person21;
        internal System.Windows.Controls.ComboBox IndPerson21;
        internal System.Windows.Controls.StackPanel Person22;
        internal System.Windows.Controls.ComboBox IndPerson22;
        internal System.Windows.Controls.StackPanel Person23;
        internal System.Windows.Controls.ComboBox IndPerson23;
        internal System.Windows.Controls.StackPanel Person24;
        internal System.Windows.Controls.ComboBox IndPerson24;
        internal System.Windows.Controls.StackPanel Person25;
        internal System.Windows.Controls.ComboBox IndPerson25;
        internal System.Windows.Controls.StackPanel Person26;
        internal System.Windows.Controls.ComboBox IndPerson26;
        internal System.Windows.Controls.StackPanel Person27;
        internal System.Windows.Controls.ComboBox IndPerson27;
        internal System.Windows.Controls.StackPanel Person28;
        internal System.Windows.Controls.ComboBox IndPerson28;
        internal System.Windows.Controls.StackPanel Person29;
        internal System.Windows.Controls.ComboBox IndPerson29;
        internal System.Windows.Controls.StackPanel Person30;
        internal System.Windows.Controls.ComboBox IndPerson30;
        internal System.Windows.Controls.StackPanel Person31;
        internal System.Windows.Controls.ComboBox IndPerson31;
        internal System.Windows.Controls.StackPanel Person32;
        internal System.Windows.Controls.ComboBox IndPerson32;
        internal System.Windows.Controls.StackPanel Person33;
        internal System.Windows.Controls.ComboBox IndPerson33;
        internal System.Windows.Controls.StackPanel Person34;
        internal System.Windows.Controls.ComboBox IndPerson34;
        internal System.Windows.Controls.StackPanel Person35;
        internal System.Windows.Controls.ComboBox IndPerson35;
        internal System.Windows.Controls.StackPanel Person36;
        internal System.Windows.Controls.ComboBox IndPerson36;
        internal System.Windows.Controls.StackPanel Person37;
        internal System.Windows.Controls.ComboBox IndPerson37;
        internal System.Windows.Controls.StackPanel Person38;
        internal System.Windows.Controls.ComboBox IndPerson38;
        internal System.Windows.Controls.StackPanel Person39;
        internal System.Windows.Controls.ComboBox IndPerson39;
        internal System.Windows.Controls.StackPanel Person40;
        internal System.Windows.Controls.ComboBox IndPerson40;
    }
}
