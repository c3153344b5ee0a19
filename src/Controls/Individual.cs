/*
 * Shows a contestant card built from its XAML label, holding a per-card answer timer and a flag
 * that records whether the card serves the audience screen.
 */
using System.Windows;
using System.Windows.Controls;
using QuizBowlMatch.Model;
using QuizBowlMatch.Utilities;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for Individual.xaml
    /// </summary>
    public partial class Individual : UserControl
    {
        private Label mLblTeamName = null;
        private System.Windows.Shapes.Rectangle mLblAnswerTimeBg = null;
        private Label mLblAnswerTimeHeader = null;
        private Label mLblAnswerTime = null;


        /// <summary>
        /// Each card owns its own ClockTicker instance, so timers on different cards run
        /// independently.
        /// </summary>
        private ClockTicker mAnswerTimer = new ClockTicker();

        bool mInvertX = false;
        bool mInvertY = false;
        bool mIsPublic = false;

        private delegate void OnDataChange();
        /// <summary>
        /// Static, so one delegate field is shared by every Individual instance rather than kept
        /// per card.
        /// </summary>
        private static OnDataChange mDataChange;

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

        public Individual()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Stores whether the card is for the audience screen (true) or the host's screen (false).
        /// The last call wins.
        /// </summary>
        public void IsPublic(bool isPublic)
        {
            mIsPublic = isPublic;
        }
    }
}
