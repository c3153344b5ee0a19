/*
 * Lists the networked contestants with a Boot button each, under the number of connections. The
 * list is taken once, from the team players and then the individuals that have a network user.
 */
using System.Collections.Generic;
using System.Windows;
using QuizBowlMatch.Model;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Views
{
    /// <summary>
    /// Interaction logic for BootWindow.xaml
    /// </summary>
    public partial class BootWindow : Window
    {
        public BootWindow()
        {
            InitializeComponent();

            // The listener only updates the count once the view model exists, so the first window
            // creates it and takes the count from the client list.
            if (ConnViewModel.gConnViewModel == null)
            {
                new ConnViewModel();
                ConnViewModel.gConnViewModel.NumConnected = AppLogic.mClients == null ? 0 : AppLogic.mClients.Count;
            }
            DataContext = ConnViewModel.gConnViewModel;

            List<PersonsData> players = new List<PersonsData>();
            foreach (TeamData team in AppData.gInstance.TeamsData)
            {
                foreach (PersonsData player in team.Players)
                {
                    if (player.mNetworkUser != null)
                    {
                        players.Add(player);
                    }
                }
            }
            foreach (PersonsData player in AppData.gInstance.IndividualsData.mPersons)
            {
                if (player.mNetworkUser != null)
                {
                    players.Add(player);
                }
            }
            PlayerList.ItemsSource = players;
        }
    }
}
