/*
 * Shows a contestant as a draggable Thumb on a Canvas. Drag offsets are added to the bound
 * PersonsData's audience coordinates (PubX/PubY) or host coordinates (PosX/PosY), as mIsPublic
 * selects. A static delegate then makes every loaded card re-place its thumb from its own
 * data. OnApplyTemplate caches the answer-timer parts, so it must run before the timer is shown or
 * hidden. Each card runs its own ClockTicker countdown.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using QuizBowlMatch.Model;
using QuizBowlMatch.Utilities;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for IndividualPub.xaml
    /// </summary>
    public partial class IndividualPub : UserControl
    {
        /// <summary>
        /// Defaults to true, so a card tracks PubX/PubY until IsPublic(false) switches it to the
        /// host coordinates.
        /// </summary>
        private bool mIsPublic = true;

        private Label mLblTeamName = null;
        private System.Windows.Shapes.Rectangle mLblAnswerTimeBg = null;
        private Label mLblAnswerTimeHeader = null;
        private Label mLblAnswerTime = null;

        private ClockTicker mAnswerTimer = new ClockTicker();

        private delegate void OnDataChange();
        /// <summary>
        /// Static, so one multicast delegate is shared by all cards, and any card's drag makes
        /// every loaded card run OnDataChanged.
        /// </summary>
        private static OnDataChange mDataChange;

        /// <summary>
        /// Always moves the host-screen position, whatever mIsPublic says. The hard cast throws if
        /// the sender's DataContext is not PersonsData.
        /// </summary>
        private void OnDragDeltaPlayer(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            PersonsData person = (PersonsData) ((FrameworkElement)sender).DataContext;
            person.PosX += e.HorizontalChange;
            person.PosY += e.VerticalChange;
        }

        private void OnDragDeltaTeam(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            // Any exception here, such as a DataContext of another type, is caught and dropped, so
            // a bad binding only stops the drag from moving anything.
            try
            {
                PersonsData person = (PersonsData)((FrameworkElement)sender).DataContext;
                if (mIsPublic)
                {
                    // Each DragDelta reports the offset since the previous one, so adding them
                    // adds up the whole drag: PubX 100 with a HorizontalChange of 12.5 becomes
                    // 112.5.
                    person.PubX += e.HorizontalChange;
                    person.PubY += e.VerticalChange;

                }
                else
                {
                    person.PosX += e.HorizontalChange;
                    person.PosY += e.VerticalChange;
                }

                // Invoking it repositions every subscribed card, this one included, from the
                // coordinates just updated.
                if (mDataChange != null)
                {
                    mDataChange();
                }
            }
            catch
            {
            }
        }

        public void Refresh()
        {
            myCanvas.InvalidateVisual();
            myThumb2.InvalidateVisual();

            // Hiding the canvas and making it visible again leaves it shown but makes WPF process
            // the visibility change after the invalidations above.
            myCanvas.Visibility = Visibility.Hidden;
            myCanvas.Visibility = Visibility.Visible;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The Thumb's template is built first so FindName can locate its named parts. A part
            // that is missing or of another type leaves its field null.
            myThumb2.ApplyTemplate();
            mLblTeamName = myThumb2.Template.FindName("LblTeamName", myThumb2) as Label;
            mLblAnswerTimeBg = myThumb2.Template.FindName("LblAnswerTimeBg", myThumb2) as System.Windows.Shapes.Rectangle;
            mLblAnswerTimeHeader = myThumb2.Template.FindName("LblAnswerTimeHeader", myThumb2) as Label;
            mLblAnswerTime = myThumb2.Template.FindName("LblAnswerTime", myThumb2) as Label;
        }

        private void OnDataChanged()
        {
            // Places the thumb from this card's own bound person, reading the same coordinate pair
            // that OnDragDeltaTeam updates, so the host and audience layouts stay separate.
            PersonsData person = this.DataContext as PersonsData;
            if (person == null)
            {
                return;
            }
            if (mIsPublic)
            {
                Canvas.SetLeft(myThumb2, person.PubX);
                Canvas.SetTop(myThumb2, person.PubY);
            }
            else
            {
                Canvas.SetLeft(myThumb2, person.PosX);
                Canvas.SetTop(myThumb2, person.PosY);
            }
        }

        public IndividualPub()
        {
            InitializeComponent();
            // Loading a card enrolls it in drag-driven repositioning and unloading it drops it, so
            // the static delegate keeps no removed card alive. Constructing it enrolls it in its
            // timer's tick events.
            Loaded += (sender, e) => mDataChange += OnDataChanged;
            Unloaded += (sender, e) => mDataChange -= OnDataChanged;
            mAnswerTimer.mTick += RefreshAnswerTimer;
        }


        private void RefreshAnswerTimer(int time, bool running)
        {
            PersonsData person = this.DataContext as PersonsData;
        }

        private void MousePressed(object sender, MouseButtonEventArgs e)
        {
            // The press is forwarded to the preview handler first. The walk up the visual tree
            // then returns early when any ancestor is a Button, so buttons inside an item still
            // get their clicks.
            this.OnPreviewMouseLeftButtonDown(e);

            var originalSource = (DependencyObject) e.OriginalSource;

            while (originalSource != null)
            {
                if (originalSource is System.Windows.Controls.Button)
                {
                    return;
                }
                originalSource = VisualTreeHelper.GetParent(originalSource);
            }

            if (sender is System.Windows.Controls.ListBoxItem)
            {
                System.Windows.Controls.ListBoxItem draggedItem = sender as System.Windows.Controls.ListBoxItem;
                var mousePos = e.MouseDevice.DirectlyOver;
                // DoDragDrop blocks until the drop ends, so the item is selected only after the
                // move finishes.
                DragDrop.DoDragDrop(draggedItem, draggedItem.DataContext, DragDropEffects.Move);
                draggedItem.IsSelected = true;
            }
        }

        private void Boot_Click(object sender, RoutedEventArgs e)
        {

        }

        public void WeLostFocus()
        {
        }

        public void TurnOffEdits()
        {
        }

        public bool IsEditable()
        {
            // The card counts as editable exactly when the template's EdtTeamName box is Visible.
            // Hidden and Collapsed both mean not editable.
            return (myThumb2.Template.FindName("EdtTeamName", myThumb2) as TextBox).Visibility == Visibility.Visible;
        }

        public void SetWidth(int w)
        {
        }

        public void SetAnswerTime(int time)
        {
            mAnswerTimer.SetTotalTime(time);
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
            // Two calls in a row return the timer to its starting state.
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
            // These fields are set only in OnApplyTemplate.
            mLblAnswerTimeBg.Visibility = Visibility.Visible;
            mLblAnswerTimeHeader.Visibility = Visibility.Visible;
            mLblAnswerTime.Visibility = Visibility.Visible;
        }

        public void HideAnswerTimer()
        {
            // Hidden rather than Collapsed keeps the parts' layout space, so the card does not
            // change size.
            mLblAnswerTimeBg.Visibility = Visibility.Hidden;
            mLblAnswerTimeHeader.Visibility = Visibility.Hidden;
            mLblAnswerTime.Visibility = Visibility.Hidden;
        }

        public void InvertX(bool invert)
        {
        }

        public void InvertY(bool invert)
        {
        }

        public void IsPublic(bool isPublic)
        {
            // Only later drags and data-change broadcasts use the new coordinate pair. The thumb
            // does not move now.
            mIsPublic = isPublic;
        }
    }
}
