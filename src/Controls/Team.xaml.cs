/*
 * A team panel shows its name and lists its players. Double-clicking the name label swaps it for a
 * text box whose text is copied into the label and the bound TeamData. Each list item can be
 * dragged onto another player of the same team to swap their places in the team's Players
 * collection. Presses on a button inside an item, such as the per-player button that disconnects a
 * network user, do not start a drag.
 */
using QuizBowlMatch.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using QuizBowlMatch.Utilities;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for Team.xaml
    /// </summary>
    public partial class Team : UserControl
    {
        /// <summary>
        /// The CLR wrapper below reads and writes through this registration, so XAML and bindings
        /// see one value under the name "Orientation".
        /// </summary>
        public static readonly DependencyProperty MyOrientationProperty = DependencyProperty.Register("Orientation", typeof(string), typeof(Team));
        protected bool isDragging;
        private Point clickPosition;

        public string Orientation
        {
            get { return (string)GetValue(MyOrientationProperty); }
            set { SetValue(MyOrientationProperty, value); }
        }
        /// <summary>
        /// Gates entering name-edit mode; once TurnOffEdits clears it, nothing in this class sets
        /// it back.
        /// </summary>
        private bool mAllowEdits = true;

        public Team()
        {
            InitializeComponent();

            // Allow for drag and drop actions
            Style itemContainerStyle = new Style(typeof(ListBoxItem));
            // Every generated ListBoxItem gets this style, so each one accepts drops and reports
            // left presses and drops to this control.
            itemContainerStyle.Setters.Add(new Setter(ListBoxItem.AllowDropProperty, true));
            itemContainerStyle.Setters.Add(new EventSetter(ListBoxItem.PreviewMouseLeftButtonDownEvent,
                 new MouseButtonEventHandler(MousePressed)));
            itemContainerStyle.Setters.Add(new EventSetter(ListBoxItem.DropEvent, new DragEventHandler(PlayerList_Drop)));
            PlayerList.ItemContainerStyle = itemContainerStyle;
            // The label is shown first; the edit box appears only after a double-click on the
            // label.
            EdtTeamName.Visibility = Visibility.Hidden;

        }

        // Mouse press event for the player list.
        // Handles drag and drop actions.
        private void MousePressed(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // Walking up from the element actually hit lets a click on any button nested in an
            // item reach that button instead of starting a drag.
            DependencyObject parent = (DependencyObject)e.OriginalSource;


            //If the first click hits a button, return
            while (parent != null)
            {
                if (parent is Button)
                    return;
                else
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
            }

            if (sender is ListBoxItem)
            {
                ListBoxItem listBoxItem = sender as ListBoxItem;

                //Initialize the drag & drop operation
                DragDrop.DoDragDrop(listBoxItem, listBoxItem.DataContext, DragDropEffects.Move);
                // DoDragDrop returns only after the drag ends, so the item is selected once the
                // drop is finished.
                listBoxItem.IsSelected = true;
            }
        }

        // Event for dropping players into the player list box.
        private void PlayerList_Drop(object sender, DragEventArgs e)
        {
            // Extract the dragged player and the player it was dropped on.
            PersonsData dataItem1 = e.Data.GetData(typeof(PersonsData)) as PersonsData;
            // The sender is the item under the drop, so its DataContext is the player being
            // replaced.
            PersonsData dataItem2 = (sender as ListBoxItem).DataContext as PersonsData;

            // If data wasn't data that was being dragged, do nothing.
            if (dataItem1 == null || dataItem2 == null || dataItem1.Team != dataItem2.Team)
                return;


            // Indices come from the displayed items but are applied to Players, so this relies on
            // the list showing Players in the same order.
            int index1 = PlayerList.Items.IndexOf(dataItem1);
            int index2 = PlayerList.Items.IndexOf(dataItem2);
            // Example with Players [A,B,C], dragging A (0) onto C (2): insert C at 0 and remove at
            // 1 gives [C,B,C], then insert A at 2 and remove at 3 gives [C,B,A]. Dropping an item
            // on itself inserts and removes the same entry, leaving the list unchanged.
            TeamData parent = PlayerList.DataContext as TeamData;
            // Put dataItem2 in place of dataItem1
            parent.Players.Insert(index1, dataItem2);
            parent.Players.RemoveAt(index1 + 1);

            // Put dataItem1 in place of dataItem2
            parent.Players.Insert(index2, dataItem1);
            parent.Players.RemoveAt(index2 + 1);
        }

        private void LblTeamName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-clicks are ignored once edits are turned off.
            if (!mAllowEdits)
                return;

            EdtTeamName.Visibility = Visibility.Visible;
            LblTeamName.Visibility = Visibility.Hidden;
        }

        private void EdtTeamName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void EdtTeamName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return ends editing but the text is still committed below.
            if (e.Key == Key.Return)
            {
                EdtTeamName.Visibility = Visibility.Hidden;
                LblTeamName.Visibility = Visibility.Visible;
            }

            // The text is committed on every key press, so the label and TeamData.Name follow the
            // edit box while typing.
            LblTeamName.Content  = EdtTeamName.Text;
            (this.DataContext as TeamData).Name = EdtTeamName.Text;
        }

        private void EdtTeamName_LostFocus(object sender, RoutedEventArgs e)
        {
            WeLostFocus();
        }

        private void Boot_Click(object sender, RoutedEventArgs e)
        {
            // The button sits inside a player item, so its DataContext is that player; players
            // without a network user are left alone.
            PersonsData person = (sender as Button).DataContext as PersonsData;
            if (person != null && person.mNetworkUser != null)
            {
                person.mNetworkUser.Disconnect();
            }
        }

        /// <summary>
        /// Leaves edit mode and commits the text; it is public so the owner can close the editor
        /// too, and it skips the model update when no TeamData is bound.
        /// </summary>
        public void WeLostFocus()
        {
            EdtTeamName.Visibility = Visibility.Hidden;
            LblTeamName.Visibility = Visibility.Visible;
            LblTeamName.Content = EdtTeamName.Text;
            TeamData data = this.DataContext as TeamData;
            if (data != null)
            {
                data.Name = EdtTeamName.Text;
            }
        }

        /// <summary>
        /// One-way switch; see mAllowEdits.
        /// </summary>
        public void TurnOffEdits()
        {
            mAllowEdits = false;
        }

        /// <summary>
        /// Reports whether the edit box is open right now, not whether edits are allowed.
        /// </summary>
        public bool IsEditable()
        {
            return EdtTeamName.Visibility == Visibility.Visible;
        }

        public void SetWidth(int w)
        {
            // Only the player list is resized; the rest of the control keeps its own width.
            PlayerList.Width = w;
        }

        public void ShowScore(bool show)
        {
        }

    }


}
