/*
 * Shows one team with a draggable team thumb and player grids that ring a player in through
 * AppLogic when pressed. Team drags change either the public (PubPosX/PubPosY) or the operator
 * (PosX/PosY) coordinates of the bound TeamData, depending on IsPublic. Each team drag then fires
 * a static delegate shared by all loaded Team3Pub instances. Player drags write PosX/PosY in
 * either mode, and a team drag does not move the players. A per-instance ClockTicker copies its
 * time into TeamData.AnswerTime on each tick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using QuizBowlMatch.Model;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for Team3Pub.xaml
    /// </summary>
    public partial class Team3Pub : UserControl
    {
        Utilities.ClockTicker mAnswerTimer = new Utilities.ClockTicker();

        private bool mInvertX = false;
        private bool mInvertY = false;
        private bool mIsPublic = false;

        private bool mAllowEdits = true;

        private delegate void OnDataChange();
        /// <summary>
        /// Static, so one invocation list serves every Team3Pub instance; each instance joins on
        /// Loaded and leaves on Unloaded.
        /// </summary>
        private static OnDataChange mDataChange = null;

        protected bool isDragging;
        Point clickPosition;

        public Team3Pub()
        {
            InitializeComponent();
            // OnDataChanged runs after every layout pass as well as on shared notifications.
            this.LayoutUpdated += Team3Pub_LayoutUpdated;

            Loaded += (sender, e) => mDataChange += OnDataChanged;
            Unloaded += (sender, e) => mDataChange -= OnDataChanged;

            mAnswerTimer.mTick += RefreshAnswerTimer;
            mAnswerTimer.mTimeExpired += OnTimeExpired;
        }

        private void Team3Pub_LayoutUpdated(object sender, EventArgs e)
        {
            OnDataChanged();
        }

        private void OnTimeExpired()
        {
        }

        void RefreshAnswerTimer(int time, bool running)
        {
            TeamData team = DataContext as TeamData;

            // The tick value is stored as text in the bound team, e.g. 30 becomes "30".
            team.AnswerTime = time.ToString();
        }

        private void OnDragDeltaPlayer(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            PersonsData theData = (PersonsData)(((FrameworkElement)sender).DataContext);

            // Unlike the team drag, this ignores IsPublic and always moves the operator
            // coordinates.
            theData.PosX += e.HorizontalChange;
            theData.PosY += e.VerticalChange;
        }

        private void OnDragDeltaTeam(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            try
            {
                // A failed cast or property write is swallowed, so a bad DataContext simply leaves
                // the team unmoved.
                TeamData theData = (TeamData)(((FrameworkElement)sender).DataContext);

                if (mIsPublic)
                {
                    theData.PubPosX += e.HorizontalChange;
                    theData.PubPosY += e.VerticalChange;
                }
                else
                {
                    theData.PosX += e.HorizontalChange;
                    theData.PosY += e.VerticalChange;
                }

                if (mDataChange != null)
                {
                    // Every loaded Team3Pub, this one included, is notified of the new team
                    // position.
                    mDataChange();
                }
            }
            catch
            {
            }
        }

        public void UpdatePos()
        {
            if (mDataChange != null)
            {
                mDataChange();
            }
        }

        public void Refresh()
        {
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

        private void OnDataChanged()
        {
        }

        /// <summary>
        /// Event handler to start dragging when user presses and holds
        /// the left button over the object.  
        /// </summary>
        private void MousePressed(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);

            // A Button anywhere between the clicked element and the root keeps the press from
            // starting a drag.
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
                // selected only afterwards.
                DragDrop.DoDragDrop(draggedItem, draggedItem.DataContext, DragDropEffects.Move);

                draggedItem.IsSelected = true;
            }
        }

        private void PlayerList_Drop(object sender, DragEventArgs e)
        {

        }

        private void LblTeamName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }


        private void EdtTeamName_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        { }

        private void EdtTeamName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        { }

        private void EdtTeamName_LostFocus(object sender, RoutedEventArgs e)
        {
            WeLostFocus();
        }

        private void Boot_Click(object sender, RoutedEventArgs e)
        { }

        public void WeLostFocus()
        {
        }

        public void TurnOffEdits()
        {
            mAllowEdits = false;
        }

        public bool IsEditable()
        {
            // Always false in this control, whatever TurnOffEdits has set.
            return false;
        }

        public void SetWidth(int w)
        { }

        public void SetAnswerTime(int time)
        {
            // Setting a total also restores the default header through ChangeAnswerTimeHeader.
            mAnswerTimer.SetTotalTime(time);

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
                mAnswerTimer.Pause();
            else
                mAnswerTimer.Resume();
        }


        public void ShowAnswerTimer()
        {
        }

        public void HideAnswerTimer()
        {
        }

        public void InvertX(bool invert)
        {
            mInvertX = invert;
        }

        public void InvertY(bool invert)
        {
            mInvertY = invert;
        }

        public void IsPublic(bool isPublic)
        {
            mIsPublic = isPublic;
        }

        public void ChangeAnswerTimeHeader(string header)
        {
        }

        private void Grid_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            Grid theGrid = (Grid)sender;

            // The player comes from the grid's Tag; a Tag that is not a PersonsData gives null,
            // which is passed to RingIn unchanged.
            PersonsData person = theGrid.Tag as PersonsData;

            ViewModel.AppLogic.gInstance.RingIn(person);
        }
    }
}
