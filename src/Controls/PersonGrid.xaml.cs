/*
 * Shows a roster of PersonsData entries and lets the user rearrange it. A press on a row's Grid
 * starts a move drag carrying that row's DataContext. Dropping it on another row of the same team
 * swaps the two entries in the collection bound as the roster's DataContext. The boot button
 * disconnects that person's network user.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for PersonGrid.xaml
    /// </summary>
    public partial class PersonGrid : UserControl
    {
        public PersonGrid()
        {
            InitializeComponent();
        }

        private void Boot_Click(object sender, RoutedEventArgs e)
        {
            var person = (sender as Button).DataContext as PersonsData;
            if (person != null && person.mNetworkUser != null)
            {
                person.mNetworkUser.Disconnect();
            }
        }

        private void MousePressed(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // Presses that land on a boot button start no drag, leaving the button's own click
            // alone.
            if (e.Source is BootButton)
                return;
            if (sender is Grid)
            {
                var boxcontent = sender as Grid;
                DragDrop.DoDragDrop(boxcontent, boxcontent.DataContext, DragDropEffects.Move);
            }
        }

        private void Player_Drop(object sender, DragEventArgs e)
        {
            var src = e.Data.GetData(typeof(PersonsData)) as PersonsData;
            var tgt = (sender as Grid).DataContext as PersonsData;

            // Drops carrying no PersonsData, or crossing teams, change nothing.
            if (src == null || tgt == null || src.Team != tgt.Team)
                return;

            var total_srcindex = this.RosterContainer.Items.IndexOf(src);
            var total_tgtindex = this.RosterContainer.Items.IndexOf(tgt);

            var items = this.RosterContainer.DataContext as TrulyObservableCollection<PersonsData>;

            // Swaps by insert-then-remove, relying on Items order matching the collection, e.g.
            // [a,S,b,T] with S=1, T=3 goes [a,T,S,b,T], [a,T,b,T], [a,T,b,S,T], [a,T,b,S].
            items.Insert(total_srcindex, tgt);
            items.RemoveAt(total_srcindex + 1);
            items.Insert(total_tgtindex, src);
            items.RemoveAt(total_tgtindex + 1);
        }

        public void TurnOffBootButtons()
        {

        }
    }
}
