/*
 * A team card sits on a canvas and can be dragged by its thumb, and its player thumbs can be
 * dragged on their own. Each drag adds its deltas to either the private or the public coordinate
 * set of TeamData and PersonsData, chosen by the IsPublic flag. A static callback links every
 * loaded instance, so moving one team, or calling UpdatePos, makes all loaded cards reposition
 * their team thumb. Named parts are taken from the thumb's template in OnApplyTemplate, and the
 * name editor and answer-timer methods depend on them. A per-control countdown writes its
 * remaining time into the team's AnswerTime and plays a sound on expiry.
 */
using QuizBowlMatch.Model;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using QuizBowlMatch.Utilities;
using System.Windows.Controls.Primitives;
using System.Windows.Shapes;
using Microsoft.Win32;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for Team2.xaml
    /// </summary>
    public partial class Team2 : UserControl
    {
        private TextBox mTxtTeamName;
        private Label mLblTeamName;
        private Rectangle mLblAnswerTimeBg;
        private Label mLblAnswerTimeHeader;
        private Label mLblAnswerTime;
        private bool mInvertX;
        private bool mInvertY;
        /// <summary>
        /// Selects which coordinates drags update and OnDataChanged reads: PubX/PubY and
        /// PubPosX/PubPosY when set, otherwise PosX/PosY.
        /// </summary>
        private bool mIsPublic;

        private delegate void OnDataChange();
        /// <summary>
        /// Static, so it is shared by every Team2; each instance joins on Loaded and leaves on
        /// Unloaded.
        /// </summary>
        private static OnDataChange mDataChange;

        protected bool isDragging;
        private Point clickPosition;

        /// <summary>
        /// Each control owns its own countdown; its events are wired in the constructor.
        /// </summary>
        ClockTicker mAnswerTimer = new ClockTicker();

        /// <summary>
        /// Only the dragged player's stored coordinates change; its thumb's DataContext must be a
        /// PersonsData.
        /// </summary>
        private void OnDragDeltaPlayer(object sender, DragDeltaEventArgs e)
        {
            PersonsData person = (PersonsData)((FrameworkElement)sender).DataContext;
            if (mIsPublic)
            {
                person.PubX += e.HorizontalChange;
                person.PubY += e.VerticalChange;
            }
            else
            {
                person.PosX += e.HorizontalChange;
                person.PosY += e.VerticalChange;
            }

        }

        private void OnDragDeltaTeam(object sender, DragDeltaEventArgs e)
        {
            // Any failure while moving the team or running the shared callback is swallowed, so
            // the loop below still runs.
            try
            {
                TeamData team = (TeamData)((FrameworkElement)sender).DataContext;
                if (mIsPublic)
                {
                    team.PubPosX += e.HorizontalChange;
                    team.PubPosY += e.VerticalChange;
                }
                else
                {
                    team.PosX += e.HorizontalChange;
                    team.PosY += e.VerticalChange;
                }

                // Repositions the team thumb on every loaded Team2, not only this one.
                if (mDataChange != null)
                    mDataChange();
            }
            catch
            {
            }
            
        
            // Every player is moved by the same delta so the players travel with their team.
            for (int i = 0; i < PlayerThumbs.Items.Count; i++)
            {
                // The player's thumb is looked up inside the generated container's template, then
                // its PersonsData is updated.
                ContentPresenter myContentPresent = (ContentPresenter)PlayerThumbs.ItemContainerGenerator.ContainerFromItem(PlayerThumbs.Items[i]);

                var thumb = myContentPresent.ContentTemplate.FindName("myThumb1", myContentPresent) as Thumb;

                PersonsData person = thumb.DataContext as PersonsData;

                if(mIsPublic)
                {
                    person.PubX += e.HorizontalChange;
                    person.PubY += e.VerticalChange;
                }
                else
                {
                    person.PosX += e.HorizontalChange;
                    person.PosY += e.VerticalChange;
                }


            }
        }

        /// <summary>
        /// Lets callers push model changes to all loaded cards, for example after switching
        /// IsPublic or editing coordinates.
        /// </summary>
        public void UpdatePos()
        {
            if(mDataChange != null)
                mDataChange();
        }

        public void Refresh()
        {

            // Besides invalidating, hiding and then showing the canvas in one call pushes it back
            // through layout and rendering.
            myCanvas.InvalidateVisual();
            myThumb2.InvalidateVisual();
            myCanvas.Visibility = Visibility.Hidden;
            myCanvas.Visibility = Visibility.Visible;

        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The thumb's template is built first so the FindName lookups below can find its
            // parts.
            myThumb2.ApplyTemplate();

            // Any part missing from the template comes back null, and the methods that use these
            // fields expect them to be present.
            mTxtTeamName = myThumb2.Template.FindName("EdtTeamName", myThumb2) as TextBox;
            mLblTeamName = myThumb2.Template.FindName("LblTeamName", myThumb2) as Label;

            mLblAnswerTimeBg = myThumb2.Template.FindName("LblAnswerTimeBg", myThumb2) as Rectangle;
            mLblAnswerTimeHeader = myThumb2.Template.FindName("LblAnswerTimeHeader", myThumb2) as Label;
            mLblAnswerTime = myThumb2.Template.FindName("LblAnswerTime", myThumb2) as Label;

            // The name starts as a label; the edit box appears on double-click.
            mTxtTeamName.Visibility = Visibility.Hidden;
        }

        private void OnDataChanged()
        {
   
            TeamData team_data = this.DataContext as TeamData;
            // Nothing is placed until a TeamData is bound.
            if (team_data == null)
                return;

            // Example: with IsPublic set and PubPosX 120, PubPosY 40, the team thumb goes to left
            // 120, top 40 on the canvas.
            if (mIsPublic)
            {
                Canvas.SetLeft(myThumb2, team_data.PubPosX);
                Canvas.SetTop(myThumb2, team_data.PubPosY);
            }
            else
            {
                Canvas.SetLeft(myThumb2, team_data.PosX);
                Canvas.SetTop(myThumb2, team_data.PosY);
            }
        }

        public void ChangeAnswerTimeHeader(string header)
        {
            // Needs OnApplyTemplate to have run so the header label exists.
            mLblAnswerTimeHeader.Content = header;
        }

        public Team2()
        {

            InitializeComponent();
            // Every layout pass reapplies the stored position, so the thumb follows the model even
            // without an explicit UpdatePos.
            this.LayoutUpdated += Team2_LayoutUpdated;

            // Joining the static callback only while loaded keeps controls that are no longer
            // shown from being moved.
            Loaded += (sender, e) => mDataChange += OnDataChanged;
            Unloaded += (sender, e) => mDataChange -= OnDataChanged;
            // The tick handler writes to the bound TeamData, so one must be bound while the timer
            // runs.
            mAnswerTimer.mTick += RefreshAnswerTimer;
            mAnswerTimer.mTimeExpired += OnTimeExpired;
        }

        private void Team2_LayoutUpdated(object sender, EventArgs e)
        {
            OnDataChanged();
        }

        private void OnTimeExpired()
        {
            // The sound plays only when that setting's index is 0.
            if (AppData.gInstance.BonusquestiontimerPlayAnswerExpSoundIndex == 0)
                MainWindow.PlaySoundNew("Sounds/AnswerTimeUp.wav");
        }

        private void RefreshAnswerTimer(int time, bool running)
        {
            // The remaining time is stored as text in AnswerTime; the running flag is not used
            // here.
            TeamData team = this.DataContext as TeamData;
            team.AnswerTime = time.ToString();
        }

        /// <summary>
        /// Gates entering name-edit mode; once TurnOffEdits clears it, nothing here sets it back.
        /// </summary>
        private bool mAllowEdits = true;

        // Mouse press event for the player list.
        // Handles drag and drop actions.
        private void MousePressed(object sender, MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            // Walking up from the element hit lets clicks on buttons inside an item reach the
            // button instead of starting a drag.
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
                // DoDragDrop returns only when the drag is over, so selection follows the drop.
                listBoxItem.IsSelected = true;
            }
        }

        // Event for dropping players into the player list box.
        private void PlayerList_Drop(object sender, DragEventArgs e)
        {
        }

        private void LblTeamName_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (!mAllowEdits)
                return;

            mTxtTeamName.Visibility = Visibility.Visible;
            mLblTeamName.Visibility = Visibility.Hidden;
            // Focus is moved into the box so typing goes there and leaving it raises LostFocus,
            // which closes the editor.
            mTxtTeamName.Focus();
        }

        private void EdtTeamName_PreviewKeyDown(object sender, KeyEventArgs e)
        {
        }

        private void EdtTeamName_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return closes the editor, but the text is still committed below.
            if (e.Key == Key.Return)
            {
                mTxtTeamName.Visibility = Visibility.Hidden;
                mLblTeamName.Visibility = Visibility.Visible;
            }

            // Committed on every key press, so the label and TeamData.Name follow the text while
            // typing.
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
            // Returns quietly before the template parts have been found.
            if (mTxtTeamName == null)
                return;

            mTxtTeamName.Visibility = Visibility.Hidden;
            mLblTeamName.Visibility = Visibility.Visible;
            mLblTeamName.Content = mTxtTeamName.Text;
            TeamData data = this.DataContext as TeamData;
            if (data != null)
            {
                data.Name = mTxtTeamName.Text;
            }
        }

        public void TurnOffEdits()
        {
            mAllowEdits = false;
        }

        public bool IsEditable()
        {
            // Looks the edit box up again rather than using the cached field, and reports false
            // while the template has no such part.
            TextBox txtTeamName = myThumb2.Template.FindName("EdtTeamName", myThumb2) as TextBox;
            if (txtTeamName == null)
                return false;

            
            return txtTeamName.Visibility == Visibility.Visible;
        }

        public void SetWidth(int w)
        {
        }

        public void SetAnswerTime(int time)
        {
            mAnswerTimer.SetTotalTime(time);
            // Restores the default header in case ChangeAnswerTimeHeader set other text.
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
            // Flips between paused and running according to the timer's current state.
            if (mAnswerTimer.IsRunning())
                mAnswerTimer.Pause();
            else
                mAnswerTimer.Resume();
        }

        public void ShowAnswerTimer()
        {
            // The three parts show and hide together, and all must have been found in
            // OnApplyTemplate.
            mLblAnswerTimeBg.Visibility = Visibility.Visible;
            mLblAnswerTimeHeader.Visibility = Visibility.Visible;
            mLblAnswerTime.Visibility = Visibility.Visible;
        }

        public void HideAnswerTimer()
        {
            mLblAnswerTimeBg.Visibility = Visibility.Hidden;
            mLblAnswerTimeHeader.Visibility = Visibility.Hidden;
            mLblAnswerTime.Visibility = Visibility.Hidden;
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
            // Only stores the flag; the card moves to the other coordinate set on the next layout
            // pass or UpdatePos.
            mIsPublic = isPublic;
        }

    }


}
