/*
 * Handles the main window's setup controls: players per team, number of teams, the individual
 * participant count, and the per-slot person pickers. The players-per-team handler first hides
 * seats 2 to 5 on all ten teams. It then shows the seats the new count needs, refreshes every
 * team's UI, and, when the count grew, calls SyncPlayer for each team and refreshes again. Both
 * the players and teams handlers end in UpdateKeypadIds, which renumbers keypads with
 * AppLogic.CanCheckSlammers held false during the writes. The individual-count handler stores the
 * count, shows that many of the forty person slots and calls SyncIndividuals, while forty small
 * handlers pass a zero-based slot index to SyncIndividualChange.
 */
using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private void NumPlayers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The cast assumes this handler is only wired to a ComboBox; with any other sender cb
            // is null and the next line throws.
            var cb = sender as ComboBox;

            // In a WPF SelectionChanged event the ComboBox Text still shows the item chosen before
            // the change, so this is the old player count. An empty Text, as when nothing was
            // selected yet, leaves the method before int.Parse, which would throw on it. Any
            // non-empty item text must be a whole number for the parse below.
            if (cb.Text == "") return;

            var previousPlayers = int.Parse(cb.Text);

            // The new count comes from the data model's zero-based drop-down index, so index 0
            // means one player and index 4 means five, the most seats a team has here.
            var playersPerTeam = mAppLogic.Data.PlayersPerTeamDropDownIndex + 1;


            // Seats 2 to 5 of every team are hidden first, so shrinking the count leaves no stale
            // seats showing; the blocks below then reveal only what is needed. Seat 1 is never
            // hidden by this method.
            Team1Spot2Group.Visibility = Visibility.Hidden;
            Team1Spot3Group.Visibility = Visibility.Hidden;
            Team1Spot4Group.Visibility = Visibility.Hidden;
            Team1Spot5Group.Visibility = Visibility.Hidden;

            Team2Spot2Group.Visibility = Visibility.Hidden;
            Team2Spot3Group.Visibility = Visibility.Hidden;
            Team2Spot4Group.Visibility = Visibility.Hidden;
            Team2Spot5Group.Visibility = Visibility.Hidden;

            Team3Spot2Group.Visibility = Visibility.Hidden;
            Team3Spot3Group.Visibility = Visibility.Hidden;
            Team3Spot4Group.Visibility = Visibility.Hidden;
            Team3Spot5Group.Visibility = Visibility.Hidden;

            Team4Spot2Group.Visibility = Visibility.Hidden;
            Team4Spot3Group.Visibility = Visibility.Hidden;
            Team4Spot4Group.Visibility = Visibility.Hidden;
            Team4Spot5Group.Visibility = Visibility.Hidden;

            Team5Spot2Group.Visibility = Visibility.Hidden;
            Team5Spot3Group.Visibility = Visibility.Hidden;
            Team5Spot4Group.Visibility = Visibility.Hidden;
            Team5Spot5Group.Visibility = Visibility.Hidden;

            Team6Spot2Group.Visibility = Visibility.Hidden;
            Team6Spot3Group.Visibility = Visibility.Hidden;
            Team6Spot4Group.Visibility = Visibility.Hidden;
            Team6Spot5Group.Visibility = Visibility.Hidden;

            Team7Spot2Group.Visibility = Visibility.Hidden;
            Team7Spot3Group.Visibility = Visibility.Hidden;
            Team7Spot4Group.Visibility = Visibility.Hidden;
            Team7Spot5Group.Visibility = Visibility.Hidden;

            Team8Spot2Group.Visibility = Visibility.Hidden;
            Team8Spot3Group.Visibility = Visibility.Hidden;
            Team8Spot4Group.Visibility = Visibility.Hidden;
            Team8Spot5Group.Visibility = Visibility.Hidden;

            Team9Spot2Group.Visibility = Visibility.Hidden;
            Team9Spot3Group.Visibility = Visibility.Hidden;
            Team9Spot4Group.Visibility = Visibility.Hidden;
            Team9Spot5Group.Visibility = Visibility.Hidden;

            Team10Spot2Group.Visibility = Visibility.Hidden;
            Team10Spot3Group.Visibility = Visibility.Hidden;
            Team10Spot4Group.Visibility = Visibility.Hidden;
            Team10Spot5Group.Visibility = Visibility.Hidden;

            // The four checks are independent and cumulative. For example, with 3 players the
            // first two blocks run and show seats 2 and 3 on all ten teams, while seats 4 and 5
            // stay hidden from the reset above.
            if (playersPerTeam > 1)
            {
                Team1Spot2Group.Visibility = Visibility.Visible;
                Team2Spot2Group.Visibility = Visibility.Visible;
                Team3Spot2Group.Visibility = Visibility.Visible;
                Team4Spot2Group.Visibility = Visibility.Visible;
                Team5Spot2Group.Visibility = Visibility.Visible;
                Team6Spot2Group.Visibility = Visibility.Visible;
                Team7Spot2Group.Visibility = Visibility.Visible;
                Team8Spot2Group.Visibility = Visibility.Visible;
                Team9Spot2Group.Visibility = Visibility.Visible;
                Team10Spot2Group.Visibility = Visibility.Visible;
            }
            if (playersPerTeam > 2)
            {
                Team1Spot3Group.Visibility = Visibility.Visible;
                Team2Spot3Group.Visibility = Visibility.Visible;
                Team3Spot3Group.Visibility = Visibility.Visible;
                Team4Spot3Group.Visibility = Visibility.Visible;
                Team5Spot3Group.Visibility = Visibility.Visible;
                Team6Spot3Group.Visibility = Visibility.Visible;
                Team7Spot3Group.Visibility = Visibility.Visible;
                Team8Spot3Group.Visibility = Visibility.Visible;
                Team9Spot3Group.Visibility = Visibility.Visible;
                Team10Spot3Group.Visibility = Visibility.Visible;
            }
            if (playersPerTeam > 3)
            {
                Team1Spot4Group.Visibility = Visibility.Visible;
                Team2Spot4Group.Visibility = Visibility.Visible;
                Team3Spot4Group.Visibility = Visibility.Visible;
                Team4Spot4Group.Visibility = Visibility.Visible;
                Team5Spot4Group.Visibility = Visibility.Visible;
                Team6Spot4Group.Visibility = Visibility.Visible;
                Team7Spot4Group.Visibility = Visibility.Visible;
                Team8Spot4Group.Visibility = Visibility.Visible;
                Team9Spot4Group.Visibility = Visibility.Visible;
                Team10Spot4Group.Visibility = Visibility.Visible;
            }
            if (playersPerTeam > 4)
            {
                Team1Spot5Group.Visibility = Visibility.Visible;
                Team2Spot5Group.Visibility = Visibility.Visible;
                Team3Spot5Group.Visibility = Visibility.Visible;
                Team4Spot5Group.Visibility = Visibility.Visible;
                Team5Spot5Group.Visibility = Visibility.Visible;
                Team6Spot5Group.Visibility = Visibility.Visible;
                Team7Spot5Group.Visibility = Visibility.Visible;
                Team8Spot5Group.Visibility = Visibility.Visible;
                Team9Spot5Group.Visibility = Visibility.Visible;
                Team10Spot5Group.Visibility = Visibility.Visible;
            }
            
            // Each of the ten teams is refreshed by zero-based index after the visibility change,
            // whether or not that team is in use for the current team count.
            SyncTeamUi(0);
            SyncTeamUi(1);
            SyncTeamUi(2);
            SyncTeamUi(3);
            SyncTeamUi(4);
            SyncTeamUi(5);
            SyncTeamUi(6);
            SyncTeamUi(7);
            SyncTeamUi(8);
            SyncTeamUi(9);

            // Players are pulled in only when the count grew, for example from 2 to 4. A shrink or
            // an unchanged count skips straight to the keypad renumbering.
            if (playersPerTeam > previousPlayers)
            {
                //add players
                var idx = Team1RosterSelector.SelectedIndex;

                // Overwritten on every pass of the loop below, so -1 is never passed to
                // SyncPlayer.
                var refTeamId = -1;

                // All ten teams are walked, not just the selected number of teams. Each call gets
                // the team's TeamId and RefTeamId, with the same seat index as the second and
                // fourth argument. Seat 0 is always synced, and seats 1 to 4 only up to
                // playersPerTeam - 1.
                for (int j = 0; j < 10; j++)
                {
                    refTeamId = mAppLogic.Data.TeamsData[j].RefTeamId;
                    SyncPlayer(mAppLogic.Data.TeamsData[j].TeamId, 0, refTeamId, 0);
                    if (playersPerTeam > 1) SyncPlayer(mAppLogic.Data.TeamsData[j].TeamId, 1, refTeamId, 1);
                    if (playersPerTeam > 2) SyncPlayer(mAppLogic.Data.TeamsData[j].TeamId, 2, refTeamId, 2);
                    if (playersPerTeam > 3) SyncPlayer(mAppLogic.Data.TeamsData[j].TeamId, 3, refTeamId, 3);
                    if (playersPerTeam > 4) SyncPlayer(mAppLogic.Data.TeamsData[j].TeamId, 4, refTeamId, 4);
                }

                // A second refresh of all ten teams, so that the team UI reflects the players
                // SyncPlayer just filled in.
                SyncTeamUi(0);
                SyncTeamUi(1);
                SyncTeamUi(2);
                SyncTeamUi(3);
                SyncTeamUi(4);
                SyncTeamUi(5);
                SyncTeamUi(6);
                SyncTeamUi(7);
                SyncTeamUi(8);
                SyncTeamUi(9);
            }





            // Runs on every accepted selection change, growth or not, because the number of seats
            // per team changes each keypad id.
            UpdateKeypadIds();
        }



        /// <summary>
        /// A change in team count only renumbers keypads; seat visibility and rosters are left as
        /// they are.
        /// </summary>
        private void NumTeams_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateKeypadIds();
        }


        /// <summary>
        /// Gives each active seat a 1-based keypad id in team-major order: 1 + team index * players
        /// per team + seat index. For example, with 3 players per team, team index 1 seat index 2
        /// gets 1 + 3 + 2 = 6, and the ids of all active seats run 1 to teams * players with no
        /// gaps. Seats beyond the active team or player count keep whatever id they had.
        /// </summary>
        private void UpdateKeypadIds()
        {

            // A static flag shared with AppLogic is kept false while the ids change and set back
            // to true only after both loops finish.
            AppLogic.CanCheckSlammers = false;
            // Zero-based drop-down index plus two, so index 0 means two teams; the data model must
            // hold at least this many TeamsData entries, each with Players up to playersPerTeam.
            var teamCount = mAppLogic.Data.NumTeamsDropDownIndex + 2;
            var playersPerTeam = mAppLogic.Data.PlayersPerTeamDropDownIndex + 1;

            for (var j = 0; j < teamCount; j++)
            {
                for (var i = 0; i < playersPerTeam; i++)
                {
                    mAppLogic.Data.TeamsData[j]. Players[i]. KeypadId = 1 + j * playersPerTeam + i;
                }
            }

            AppLogic.CanCheckSlammers = true;
        }

        /// <summary>
        /// Each IndPersonN handler forwards the zero-based slot index N - 1 to
        /// SyncIndividualChange, so IndPerson1 passes 0 and IndPerson40 passes 39; handler and
        /// index must stay paired when slots are added.
        /// </summary>
        private void IndPerson1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(0);
        }

        private void IndPerson2_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(1);
        }

        private void IndPerson3_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(2);
        }

        private void IndPerson4_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(3);
        }
        private void IndPerson5_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(4);
        }
        private void IndPerson6_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(5);
        }
        private void IndPerson7_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(6);
        }
        private void IndPerson8_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(7);
        }
        private void IndPerson9_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(8); 
        }
        private void IndPerson10_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(9);
        }
        private void IndPerson11_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(10);
        }
        private void IndPerson12_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(11);
        }
        private void IndPerson13_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(12);
        }
        private void IndPerson14_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(13);
        }
        private void IndPerson15_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(14);
        }
        private void IndPerson16_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(15);
        }
        private void IndPerson17_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(16);
        }
        private void IndPerson18_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(17);
        }
        private void IndPerson19_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(18);
        }
        private void IndPerson20_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(19);
        }
        private void IndPerson21_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(20);
        }
        private void IndPerson22_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(21);
        }
        private void IndPerson23_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(22);
        }
        private void IndPerson24_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(23);
        }
        private void IndPerson25_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(24);
        }
        private void IndPerson26_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(25);
        }
        private void IndPerson27_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(26);
        }
        private void IndPerson28_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(27);
        }
        private void IndPerson29_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(28);
        }
        private void IndPerson30_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(29);
        }
        private void IndPerson31_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(30);
        }
        private void IndPerson32_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(31);
        }
        private void IndPerson33_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(32);
        }
        private void IndPerson34_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(33);
        }
        private void IndPerson35_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(34);
        }
        private void IndPerson36_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(35);
        }
        private void IndPerson37_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(36);
        }
        private void IndPerson38_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(37);
        }
        private void IndPerson39_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(38);
        }
        private void IndPerson40_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            SyncIndividualChange(39);
        }

        /// <summary>
        /// Shows as many individual person slots as the count typed in the text box, after storing
        /// that count in the data model.
        /// </summary>
        private void TxtIndividualCount_TextChanged(object sender, TextChangedEventArgs e)
        {
            var players = 0;

            // Text that is not a whole number skips the whole block, leaving the stored count and
            // visibility unchanged, but SyncIndividuals below still runs.
            if(int.TryParse(TxtIndividualCount.Text, out players))
            {
                // Counts below 2 return before anything is stored and also skip SyncIndividuals.
                if (players < 2)
                    return;
                // Stored before the control check below, so the data model keeps the new count
                // even when the slots cannot be updated yet. A count above 40 is stored as typed,
                // but only forty slots exist to show.
                mAppLogic.Data.NumPlayersIndividual = players;

                if (Person2 == null)
                    return;

                // All slots except Person1 are hidden first, so lowering the count removes slots
                // that are no longer needed.
                Person2.Visibility = Visibility.Hidden;
                Person3.Visibility = Visibility.Hidden;
                Person4.Visibility = Visibility.Hidden;
                Person5.Visibility = Visibility.Hidden;
                Person6.Visibility = Visibility.Hidden;
                Person7.Visibility = Visibility.Hidden;
                Person8.Visibility = Visibility.Hidden;
                Person9.Visibility = Visibility.Hidden;
                Person10.Visibility = Visibility.Hidden;

                Person11.Visibility = Visibility.Hidden;
                Person12.Visibility = Visibility.Hidden;
                Person13.Visibility = Visibility.Hidden;
                Person14.Visibility = Visibility.Hidden;
                Person15.Visibility = Visibility.Hidden;
                Person16.Visibility = Visibility.Hidden;
                Person17.Visibility = Visibility.Hidden;
                Person18.Visibility = Visibility.Hidden;
                Person19.Visibility = Visibility.Hidden;
                Person20.Visibility = Visibility.Hidden;

                Person21.Visibility = Visibility.Hidden;
                Person22.Visibility = Visibility.Hidden;
                Person23.Visibility = Visibility.Hidden;
                Person24.Visibility = Visibility.Hidden;
                Person25.Visibility = Visibility.Hidden;
                Person26.Visibility = Visibility.Hidden;
                Person27.Visibility = Visibility.Hidden;
                Person28.Visibility = Visibility.Hidden;
                Person29.Visibility = Visibility.Hidden;
                Person30.Visibility = Visibility.Hidden;

                Person31.Visibility = Visibility.Hidden;
                Person32.Visibility = Visibility.Hidden;
                Person33.Visibility = Visibility.Hidden;
                Person34.Visibility = Visibility.Hidden;
                Person35.Visibility = Visibility.Hidden;
                Person36.Visibility = Visibility.Hidden;
                Person37.Visibility = Visibility.Hidden;
                Person38.Visibility = Visibility.Hidden;
                Person39.Visibility = Visibility.Hidden;
                Person40.Visibility = Visibility.Hidden;


                // Person1 is always shown. Because players is at least 2 here, Person2 is also
                // always shown. Slot k is shown when players > k - 1, so 5 shows Person1 through
                // Person5.
                Person1.Visibility = Visibility.Visible;
                if (players > 1) Person2.Visibility = Visibility.Visible;
                if (players > 2) Person3.Visibility = Visibility.Visible;
                if (players > 3) Person4.Visibility = Visibility.Visible;
                if (players > 4) Person5.Visibility = Visibility.Visible;
                if (players > 5) Person6.Visibility = Visibility.Visible;
                if (players > 6) Person7.Visibility = Visibility.Visible;
                if (players > 7) Person8.Visibility = Visibility.Visible;
                if (players > 8) Person9.Visibility = Visibility.Visible;
                if (players > 9) Person10.Visibility = Visibility.Visible;
                if (players > 10) Person11.Visibility = Visibility.Visible;
                if (players > 11) Person12.Visibility = Visibility.Visible;
                if (players > 12) Person13.Visibility = Visibility.Visible;
                if (players > 13) Person14.Visibility = Visibility.Visible;
                if (players > 14) Person15.Visibility = Visibility.Visible;
                if (players > 15) Person16.Visibility = Visibility.Visible;
                if (players > 16) Person17.Visibility = Visibility.Visible;
                if (players > 17) Person18.Visibility = Visibility.Visible;
                if (players > 18) Person19.Visibility = Visibility.Visible;
                if (players > 19) Person20.Visibility = Visibility.Visible;
                if (players > 20) Person21.Visibility = Visibility.Visible;
                if (players > 21) Person22.Visibility = Visibility.Visible;
                if (players > 22) Person23.Visibility = Visibility.Visible;
                if (players > 23) Person24.Visibility = Visibility.Visible;
                if (players > 24) Person25.Visibility = Visibility.Visible;
                if (players > 25) Person26.Visibility = Visibility.Visible;
                if (players > 26) Person27.Visibility = Visibility.Visible;
                if (players > 27) Person28.Visibility = Visibility.Visible;
                if (players > 28) Person29.Visibility = Visibility.Visible;
                if (players > 29) Person30.Visibility = Visibility.Visible;
                if (players > 30) Person31.Visibility = Visibility.Visible;
                if (players > 31) Person32.Visibility = Visibility.Visible;
                if (players > 32) Person33.Visibility = Visibility.Visible;
                if (players > 33) Person34.Visibility = Visibility.Visible;
                if (players > 34) Person35.Visibility = Visibility.Visible;
                if (players > 35) Person36.Visibility = Visibility.Visible;
                if (players > 36) Person37.Visibility = Visibility.Visible;
                if (players > 37) Person38.Visibility = Visibility.Visible;
                if (players > 38) Person39.Visibility = Visibility.Visible;
                if (players > 39) Person40.Visibility = Visibility.Visible;
            }
            // Reached after a valid count of 2 or more, or after text that is not a number; it is
            // not reached on a count below 2 or when the slot controls are missing.
            SyncIndividuals();
        }

        private void MultiRoundSetup_Click(object sender, RoutedEventArgs e)
        {
            // A new dialog instance is built on every click. ShowDialog is modal and blocks here
            // until it closes, and its result is not used.
            var window = new QuizBowlMatch.Views.MultiRoundSetup();
            window.ShowDialog();
        }
    }
}
