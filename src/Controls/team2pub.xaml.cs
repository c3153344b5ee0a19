/*
 * Shows one team on a canvas, with a draggable team thumb and draggable player thumbs whose public
 * coordinates (PubPosX/PubPosY and PubX/PubY) are stored on the bound TeamData and PersonsData.
 * Dragging the team moves the team and every generated player thumb by the same delta. It then
 * fires a static delegate that every loaded Team2Pub has joined, so each public instance re-places
 * its team thumb from the data. Double-clicking the team name swaps the label for an edit box that
 * writes back to TeamData.Name. A ClockTicker feeds the answer time into TeamData.AnswerTime, and
 * OnApplyTemplate must run before the template parts it caches are used.
 */
using QuizBowlMatch.Model;
using QuizBowlMatch.Utilities;
using QuizBowlMatch.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for Team2Pub.xaml
    /// </summary>
    public partial class Team2Pub : UserControl
    {
        ClockTicker mAnswerTimer = new ClockTicker();

        private bool mInvertX = false;
        private bool mInvertY = false;
        private bool mIsPublic = false;

        private bool mAllowEdits = true;

        private delegate void OnDataChange();
        /// <summary>
        /// Static, so one invocation list is shared by all Team2Pub instances: any one of them
        /// calling it repositions every loaded instance, not only itself.
        /// </summary>
        private static OnDataChange mDataChange = null;

        protected bool isDragging;
        Point clickPosition;

        public Team2Pub()
        {
            InitializeComponent();

            // Joining on Loaded and leaving on Unloaded keeps controls that left the visual tree
            // off the shared static list, which would otherwise hold references to them and keep
            // calling them.
            Loaded += (sender, e) => mDataChange += OnDataChanged;
            Unloaded += (sender, e) => mDataChange -= OnDataChanged;

            mAnswerTimer.mTick += RefreshAnswerTimer;
        }

        void RefreshAnswerTimer(int time, bool running)
        {
            TeamData team = DataContext as TeamData;

            // The tick value is stored as text in the bound team's AnswerTime, e.g. 7 becomes "7".
            team.AnswerTime = time.ToString();
        }

        private void OnDragDeltaPlayer(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            PersonsData theData = (PersonsData)(((FrameworkElement)sender).DataContext);

            // The thumb's DataContext is the player; each DragDelta carries only the change since
            // the previous event, so the public coordinates add up over the drag.
            theData.PubX += e.HorizontalChange;
            theData.PubY += e.VerticalChange;
        }

        private void OnDragDeltaTeam(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Any failure here, such as a sender whose DataContext is not a TeamData, is swallowed
            // so the player shift below still runs.
            try
            {
                TeamData theData = (TeamData)(((FrameworkElement)sender).DataContext);

                theData.PubPosX += e.HorizontalChange;
                theData.PubPosY += e.VerticalChange;

                if (mDataChange != null)
                {
                    // Notifies every loaded Team2Pub, this one included, so OnDataChanged moves
                    // the team thumb to the new PubPosX/PubPosY.
                    mDataChange();
                }
            }
            catch
            {
            }

            // Each player gets the same delta so it keeps its offset from the team, e.g. a drag of
            // (+10, -5) adds 10 to every PubX and subtracts 5 from every PubY.
            for (int i = 0; i < PlayerThumbs.Items.Count; i++)
            {
                ContentPresenter container = (ContentPresenter)PlayerThumbs.ItemContainerGenerator.ContainerFromItem(PlayerThumbs.Items[i]);

                // The player thumb lives in the item template, so it is found by name inside the
                // generated ContentPresenter.
                System.Windows.Controls.Primitives.Thumb thumb = (container.ContentTemplate.FindName("myThumb1", container) as System.Windows.Controls.Primitives.Thumb);

                PersonsData p = thumb.DataContext as PersonsData;

                p.PubX += e.HorizontalChange;
                p.PubY += e.VerticalChange;
            }
        }

        public void Refresh()
        {
            myCanvas.InvalidateVisual();
            myThumb2.InvalidateVisual();

            // Setting Hidden and then Visible changes the canvas Visibility twice, which pushes it
            // through a layout change on top of the InvalidateVisual calls.
            myCanvas.Visibility = System.Windows.Visibility.Hidden;
            myCanvas.Visibility = System.Windows.Visibility.Visible;
        }

        TextBox mTxtTeamName = null;
        Label mLblTeamName = null;
        Rectangle mLblAnswerTimeBg = null;
        Label mLblAnswerTimeHeader = null;
        Label mLblAnswerTime = null;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Applying the thumb's template first creates its named parts so the FindName lookups
            // below can find them; the cached fields stay null until this method runs.
            myThumb2.ApplyTemplate();

            mTxtTeamName = myThumb2.Template.FindName("EdtTeamName", myThumb2) as TextBox;
            mLblTeamName = myThumb2.Template.FindName("LblTeamName", myThumb2) as Label;

            mLblAnswerTimeBg = myThumb2.Template.FindName("LblAnswerTimeBg", myThumb2) as Rectangle;
            mLblAnswerTimeHeader = myThumb2.Template.FindName("LblAnswerTimeHeader", myThumb2) as Label;
            mLblAnswerTime = myThumb2.Template.FindName("LblAnswerTime", myThumb2) as Label;

            mTxtTeamName.Visibility = System.Windows.Visibility.Hidden;
        }

        public void UpdatePos()
        {
            if (mDataChange != null)
            {
                mDataChange();
            }
        }

        private void OnDataChanged()
        {
            TeamData td = this.DataContext as TeamData;

            // There is nothing to place when no team is bound, e.g. before a DataContext is set.
            if (td == null)
                return;

            // Only public-mode instances take their position from PubPosX/PubPosY; otherwise
            // Canvas.Left/Top stay as they are.
            if (mIsPublic)
            {
                System.Windows.Controls.Canvas.SetLeft(myThumb2, td.PubPosX);
                System.Windows.Controls.Canvas.SetTop(myThumb2, td.PubPosY);
            }
        }

        /// <summary>
        /// Event handler to start dragging when user presses and holds
        /// the left button over the object.  
        /// </summary>
        private void MousePressed(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // Walks from the clicked element up the visual tree; a Button anywhere on that path
            // means the press belongs to the button, so no drag starts.
            for (var control = e.OriginalSource as DependencyObject; control != null; control = VisualTreeHelper.GetParent(control))
            {
                if (control is Button)
                {
                    return;
                }
            }

            if (sender is ListBoxItem)
            {
                ListBoxItem draggedItem = sender as ListBoxItem;

                // DoDragDrop blocks until the drop completes or is cancelled, so the item is
                // selected only after the drag ends.
                DragDrop.DoDragDrop(draggedItem, draggedItem.DataContext, DragDropEffects.Move);

                draggedItem.IsSelected = true;
            }
        }

        private void PlayerList_Drop(object sender, DragEventArgs e)
        {

        }

        private void LblTeamName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // After TurnOffEdits, a double-click no longer opens the editor.
            if (!mAllowEdits)
                return;

            mTxtTeamName.Visibility = System.Windows.Visibility.Visible;
            mLblTeamName.Visibility = System.Windows.Visibility.Hidden;
        }

        private void EdtTeamName_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void EdtTeamName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                mTxtTeamName.Visibility = System.Windows.Visibility.Hidden;
                mLblTeamName.Visibility = System.Windows.Visibility.Visible;
            }

            // The label and TeamData.Name are updated on every key press, not only when Enter
            // closes the editor.
            mLblTeamName.Content = mTxtTeamName.Text;
            (this.DataContext as TeamData).Name = mTxtTeamName.Text;
        }

        private void EdtTeamName_LostFocus(object sender, RoutedEventArgs e)
        {
            WeLostFocus();
        }

        private void Boot_Click(object sender, RoutedEventArgs e)
        {
        }

        public void WeLostFocus()
        {
            // Before OnApplyTemplate the cached parts are null, so there is nothing to commit.
            if (mTxtTeamName == null)
                return;

            mTxtTeamName.Visibility = System.Windows.Visibility.Hidden;
            mLblTeamName.Visibility = System.Windows.Visibility.Visible;

            mLblTeamName.Content = mTxtTeamName.Text;
            TeamData team = this.DataContext as TeamData;

            // The label is still updated when no team is bound; only the model write is skipped.
            if (team == null)
                return;

            team.Name = mTxtTeamName.Text;
        }

        public void TurnOffEdits()
        {
            mAllowEdits = false;
        }

        public bool IsEditable()
        {
            // Looks the edit box up in the template again instead of using the cached field; the
            // result is true only while the editor is shown.
            return (myThumb2.Template.FindName("EdtTeamName", myThumb2) as TextBox).Visibility == Visibility.Visible;
        }

        public void SetWidth(int w)
        {
        }

        public void SetAnswerTime(int time)
        {
            mAnswerTimer.SetTotalTime(time);

            // Setting a new total also resets the header text, replacing any header set earlier by
            // ChangeAnswerTimeHeader.
            ChangeAnswerTimeHeader("Answer Time");
        }

        public void StartAnswerTimer()
        {
            mAnswerTimer.Resume();
        }

        public void StopAnswerTimer()
        {
            mAnswerTimer.Pause();
        }

        public void ToggleAnswerTimer()
        {
            if (mAnswerTimer.IsRunning())
            {
                mAnswerTimer.Pause();
            }
                
            else
            {
                mAnswerTimer.Resume();
            }
        }


        public void ShowAnswerTimer()
        {
            // Each part is checked on its own because a template lacking that name leaves the
            // field null.
            if (mLblAnswerTimeBg != null)
                mLblAnswerTimeBg.Visibility = System.Windows.Visibility.Visible;

            if (mLblAnswerTimeHeader != null)
                mLblAnswerTimeHeader.Visibility = System.Windows.Visibility.Visible;

            if (mLblAnswerTime != null)
                mLblAnswerTime.Visibility = System.Windows.Visibility.Visible;
        }

        public void HideAnswerTimer()
        {
            if (mLblAnswerTimeBg != null)
                mLblAnswerTimeBg.Visibility = System.Windows.Visibility.Hidden;

            if (mLblAnswerTimeHeader != null)
                mLblAnswerTimeHeader.Visibility = System.Windows.Visibility.Hidden;

            if (mLblAnswerTime != null)
                mLblAnswerTime.Visibility = System.Windows.Visibility.Hidden;
        }

        public void InvertX(bool invert)
        {
            mInvertX = invert;
        }

        public void InvertY(bool invert)
        {
            mInvertY = invert;
        }

        /// <summary>
        /// Read by OnDataChanged; while this is false, shared position updates leave this
        /// instance's team thumb where it is.
        /// </summary>
        public void IsPublic(bool isPublic)
        {
            mIsPublic = isPublic;
        }

        public void ChangeAnswerTimeHeader(string header)
        {
            if (mLblAnswerTimeHeader != null)
                mLblAnswerTimeHeader.Content = header; 
        }
    }
}
