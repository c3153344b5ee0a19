/*
 * Shows one team's players in a list box and lets the operator reorder them by dragging one player
 * onto another, rename the team by double-clicking its label, and disconnect a player's network
 * client. The constructor builds an item style in code that hooks each list item's left-button
 * press to start a drag and its drop to swap the two players in the team's Players collection.
 * Renaming switches between a label and a hidden text box, and the text goes into the bound
 * TeamData's Name as keys are pressed and again when the box loses focus. After TurnOffEdits,
 * double-clicking no longer opens the editor.
 */
using QuizBowlMatch.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using QuizBowlMatch.Model;
using Xceed.Wpf.Toolkit;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for TeamPub.xaml
    /// </summary>
    public partial class TeamPub : UserControl
    {
        protected bool isDragging;
        private Point clickPosition;
        /// <summary>
        /// Cleared by TurnOffEdits and never set back to true in this class.
        /// </summary>
        private bool mAllowEdits = true;

        public string OrientationPub
        {
            get { return (string)GetValue(MyOrientationPropertyPub); }
            set { SetValue(MyOrientationPropertyPub, value); }
        }

        // Using a DependencyProperty as the backing store for MyOrientationProperty.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty MyOrientationPropertyPub =
            DependencyProperty.Register("OrientationPub", typeof(string), typeof(TeamPub));

        public TeamPub()
        {
            this.InitializeComponent();

            // The handlers are attached through EventSetters in the item container style, so each
            // generated ListBoxItem, including ones created later, gets the press and drop
            // handlers; AllowDrop makes each item a drop target.
            Style itemContainerStyle = new Style(typeof(ListBoxItem));
            itemContainerStyle.Setters.Add(new Setter(ListBoxItem.AllowDropProperty, true));
            itemContainerStyle.Setters.Add(new EventSetter(ListBoxItem.PreviewMouseLeftButtonDownEvent, new MouseButtonEventHandler(MousePressed)));
            itemContainerStyle.Setters.Add(new EventSetter(ListBoxItem.DropEvent, new DragEventHandler(PlayerList_Drop)));

            PlayerList.ItemContainerStyle = itemContainerStyle;
            EdtTeamName.Visibility = System.Windows.Visibility.Hidden;
        }

        private void MousePressed(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // Walks from the clicked element up the visual tree; if any ancestor is a Button, such
            // as one in the item template, the press is left to that button and no drag starts.
            for (DependencyObject parent = (DependencyObject)e.OriginalSource;
                 parent != null;
                 parent = VisualTreeHelper.GetParent(parent))
            {
                if (parent is Button)
                {
                    return;
                }
            }

            // start the drag and drop if we're not over a child control
            if (sender is ListBoxItem)
            {
                ListBoxItem lbi = sender as ListBoxItem;
                IInputElement item = e.MouseDevice.DirectlyOver;
                // DoDragDrop does not return until the drop finishes or is cancelled, so the item
                // is selected only after the drag ends; the payload is the item's PersonsData,
                // which PlayerList_Drop reads back by type.
                DragDrop.DoDragDrop(lbi, lbi.DataContext, System.Windows.DragDropEffects.Move);
                lbi.IsSelected = true;
            }
        }

        /// <summary>
        /// Handles the drop of an item onto a list box item
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void PlayerList_Drop(object sender, DragEventArgs e)
        {
            // get the actual drop data
            PersonsData moveData = e.Data.GetData(typeof(PersonsData)) as PersonsData;
            PersonsData baseData = (sender as ListBoxItem).DataContext as PersonsData;

            // A drag carrying other data, a drop on an item without a player, or a player from
            // another team is ignored, so swaps stay within one team.
            if (moveData == null || baseData == null || moveData.Team != baseData.Team)
            {
                return;
            }

            // Positions come from the list box items but are applied to td.Players, so the list
            // must show Players in the same order.
            int moveIndex = PlayerList.Items.IndexOf(moveData);
            int baseIndex = PlayerList.Items.IndexOf(baseData);

            TeamData td = PlayerList.DataContext as TeamData;
            // Swaps the two players with two insert-then-remove pairs. Example with [A,B,C], A
            // dropped on C: inserting C at 0 gives [C,A,B,C] and removing index 1 gives [C,B,C];
            // inserting A at 2 gives [C,B,A,C] and removing index 3 gives [C,B,A].
            td.Players.Insert(moveIndex, baseData);
            td.Players.RemoveAt(moveIndex + 1);

            td.Players.Insert(baseIndex, moveData);
            td.Players.RemoveAt(baseIndex + 1);
        }

        private void Control_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void Control_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
        }

        private void Control_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void LblTeamName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!mAllowEdits)
            {
                return;
            }

            EdtTeamName.Visibility = System.Windows.Visibility.Visible;
            LblTeamName.Visibility = System.Windows.Visibility.Hidden;
        }

        private void EdtTeamName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void EdtTeamName_KeyDown(object sender, KeyEventArgs e)
        {
            // Return closes the editor; every key, Return included, also copies the box's current
            // text into the label and the team's Name.
            if (e.Key == Key.Return)
            {
                EdtTeamName.Visibility = System.Windows.Visibility.Hidden;
                LblTeamName.Visibility = System.Windows.Visibility.Visible;
            }
            LblTeamName.Content = EdtTeamName.Text;
            (this.DataContext as TeamData).Name = EdtTeamName.Text;
        }

        private void EdtTeamName_LostFocus(object sender, RoutedEventArgs e)
        {
            WeLostFocus();
        }

        private void Boot_Click(object sender, RoutedEventArgs e)
        {
            // The button's DataContext is the player of the list item it sits in; a player without
            // a network client is left alone.
            PersonsData p = (sender as Button).DataContext as PersonsData;
            if (p != null)
            {
                if (p.mNetworkUser != null)
                {
                    p.mNetworkUser.Disconnect();
                }
            }
        }

        /// <summary>
        /// Public so other code can close the editor; unlike the key handler it checks that
        /// DataContext is a TeamData before writing the name.
        /// </summary>
        public void WeLostFocus()
        {
            EdtTeamName.Visibility = System.Windows.Visibility.Hidden;
            LblTeamName.Visibility = System.Windows.Visibility.Visible;
            LblTeamName.Content = EdtTeamName.Text;
            TeamData t = this.DataContext as TeamData;
            if (t != null)
            {
                t.Name = EdtTeamName.Text;
            }
        }

        public void TurnOffEdits()
        {
            mAllowEdits = false;
        }

        public bool IsEditable()
        {
            // True while the name editor is open.
            return (EdtTeamName.Visibility == System.Windows.Visibility.Visible);
        }

        public void SetWidth(int w)
        {
            PlayerList.Width = w;
        }
    }
}
