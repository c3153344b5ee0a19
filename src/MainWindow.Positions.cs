/*
 * Lays out the team score displays for the chosen team count, both on the operator window's
 * TeamCanvas and on the public window's TeamCanvasP, reached through PublicWindow.gInstance.
 * RefreshPositions turns NumTeamsDropDownIndex into a count from 2 to 10, sizes both canvases, and
 * places each team control in up to two rows with Canvas.SetLeft and SetTop. The operator grid
 * steps 350 across and 300 down; the public grid steps 400 across and 350 down for five or more
 * teams, and 350 by 300 for fewer. IsFlipped mirrors only the public window's column order.
 * Positions change only when this method runs, and it needs both windows' team controls to exist
 * already.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.ComponentModel.Design;
using System.Timers;

using QuizBowlMatch.Views;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using System.Security.Cryptography;
using Xceed.Wpf.Toolkit;

namespace QuizBowlMatch
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// A row holds at most five teams, so ten teams make two rows of five. With an odd count,
        /// the extra team goes in the top row, and the bottom row shifts half a column so it sits
        /// centred under the top one.
        /// </summary>
        public void RefreshPositions()
        {
            // Index 0 of the team-count drop-down means two teams, so adding 2 gives the count. An
            // index outside 0 to 8, such as -1 when nothing is selected, matches no case and
            // leaves every size and position untouched.
            switch (mData.NumTeamsDropDownIndex + 2)
            {
                // Ten teams: two full rows of five on both canvases.
                case 10:
                    // 1750 is five operator columns of 350; the second row starts at top 300,
                    // inside the height of 620.
                    TeamCanvas.Width = 1750;
                    TeamCanvas.Height = 620;
                    // The public canvas is wider, at 1950, because its columns step 400 rather
                    // than 350.
                    PublicWindow.gInstance.TeamCanvasP.Width = 1950;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    // Operator positions never depend on IsFlipped in any case; only the public
                    // window mirrors.
                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    Canvas.SetLeft(Team3, 700);
                    Canvas.SetTop(Team3, 0);
                    Canvas.SetLeft(Team4, 1050);
                    Canvas.SetTop(Team4, 0);
                    Canvas.SetLeft(Team5, 1400);
                    Canvas.SetTop(Team5, 0);
                    // Team6 starts the second row at left 0, top 300, directly under Team1.
                    Canvas.SetLeft(Team6, 0);
                    Canvas.SetTop(Team6, 300);
                    Canvas.SetLeft(Team7, 350);
                    Canvas.SetTop(Team7, 300);
                    Canvas.SetLeft(Team8, 700);
                    Canvas.SetTop(Team8, 300);
                    Canvas.SetLeft(Team9, 1050);
                    Canvas.SetTop(Team9, 300);
                    Canvas.SetLeft(Team10, 1400);
                    Canvas.SetTop(Team10, 300);

                    // When flipped, each public column's left becomes 1600 minus its unflipped
                    // left: Team1p moves from 0 to 1600 and Team5p from 1600 to 0, while every
                    // team keeps its row.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 1600);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 0);
                        // The second public row sits at top 350, the public row step, in both
                        // branches.
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 1600);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team8p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team8p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team9p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team9p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team10p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team10p, 350);
                    }
                    else
                    {
                        // Unflipped public columns step 400: 0, 400, 800, 1200 and 1600.
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 1600);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team8p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team8p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team9p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team9p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team10p, 1600);
                        Canvas.SetTop(PublicWindow.gInstance.Team10p, 350);
                    }

                    // Every case ends this way, so team controls numbered above the count are not
                    // touched and keep whatever positions they last had.
                    break;

                // Nine teams: five on top and four below, using the same canvas sizes as ten.
                case 9:
                    TeamCanvas.Width = 1750;
                    TeamCanvas.Height = 620;
                    PublicWindow.gInstance.TeamCanvasP.Width = 1950;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    Canvas.SetLeft(Team3, 700);
                    Canvas.SetTop(Team3, 0);
                    Canvas.SetLeft(Team4, 1050);
                    Canvas.SetTop(Team4, 0);
                    Canvas.SetLeft(Team5, 1400);
                    Canvas.SetTop(Team5, 0);
                    // The bottom row is offset by half an operator column, 175, which centres four
                    // teams under five at 175, 525, 875 and 1225.
                    Canvas.SetLeft(Team6, 175);
                    Canvas.SetTop(Team6, 300);
                    Canvas.SetLeft(Team7, 525);
                    Canvas.SetTop(Team7, 300);
                    Canvas.SetLeft(Team8, 875);
                    Canvas.SetTop(Team8, 300);
                    Canvas.SetLeft(Team9, 1225);
                    Canvas.SetTop(Team9, 300);

                    // The flipped top row uses the same 1600-minus mirror as ten teams.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 1600);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 0);
                        // The flipped bottom row is also 1600 minus the unflipped lefts: Team6p's
                        // 200 becomes 1400 and Team9p's 1400 becomes 200.
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 1400);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 1000);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team8p, 600);
                        Canvas.SetTop(PublicWindow.gInstance.Team8p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team9p, 200);
                        Canvas.SetTop(PublicWindow.gInstance.Team9p, 350);
                    }
                    else
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 1600);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 0);
                        // The public bottom row is offset by half a public column, 200, giving
                        // 200, 600, 1000 and 1400.
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 200);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 600);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team8p, 1000);
                        Canvas.SetTop(PublicWindow.gInstance.Team8p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team9p, 1400);
                        Canvas.SetTop(PublicWindow.gInstance.Team9p, 350);
                    }

                    break;

                // Eight teams: two rows of four.
                case 8:
                    // Four operator columns of 350 give 1400; the public canvas narrows to 1550
                    // for four columns of 400.
                    TeamCanvas.Width = 1400;
                    TeamCanvas.Height = 620;
                    PublicWindow.gInstance.TeamCanvasP.Width = 1550;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    Canvas.SetLeft(Team3, 700);
                    Canvas.SetTop(Team3, 0);
                    Canvas.SetLeft(Team4, 1050);
                    Canvas.SetTop(Team4, 0);
                    // Team5 wraps to the second row under Team1, because each row holds four here.
                    Canvas.SetLeft(Team5, 0);
                    Canvas.SetTop(Team5, 300);
                    Canvas.SetLeft(Team6, 350);
                    Canvas.SetTop(Team6, 300);
                    Canvas.SetLeft(Team7, 700);
                    Canvas.SetTop(Team7, 300);
                    Canvas.SetLeft(Team8, 1050);
                    Canvas.SetTop(Team8, 300);

                    // With four public columns, the mirror is 1200 minus the left: 0, 400, 800 and
                    // 1200 become 1200, 800, 400 and 0.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        // Team5p heads the flipped second row at the right edge, in the same
                        // column as flipped Team1p.
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team8p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team8p, 350);
                    }
                    else
                    {
                        // Unflipped, the second public row repeats the top row's lefts 0 to 1200
                        // at top 350.
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team8p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team8p, 350);
                    }
                    break;

                // Seven teams: four on top and three centred below, with the same canvas sizes as
                // eight.
                case 7:
                    TeamCanvas.Width = 1400;
                    TeamCanvas.Height = 620;
                    PublicWindow.gInstance.TeamCanvasP.Width = 1550;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    Canvas.SetLeft(Team3, 700);
                    Canvas.SetTop(Team3, 0);
                    Canvas.SetLeft(Team4, 1050);
                    Canvas.SetTop(Team4, 0);
                    // The half-column offset again: 175, 525 and 875 centre three operator teams
                    // under four.
                    Canvas.SetLeft(Team5, 175);
                    Canvas.SetTop(Team5, 300);
                    Canvas.SetLeft(Team6, 525);
                    Canvas.SetTop(Team6, 300);
                    Canvas.SetLeft(Team7, 875);
                    Canvas.SetTop(Team7, 300);

                    // The flipped top row mirrors as 1200 minus the left, as for eight teams.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        // The flipped bottom row is 1200 minus 200, 600 and 1000, giving 1000, 600
                        // and 200.
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 1000);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 600);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 200);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                    }
                    else
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 1200);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 0);
                        // The public bottom row is offset by 200: 200, 600 and 1000.
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 200);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 600);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team7p, 1000);
                        Canvas.SetTop(PublicWindow.gInstance.Team7p, 350);
                    }

                    break;

                // Six teams: two rows of three.
                case 6:
                    // Three operator columns of 350 give 1050; the public canvas is 1150.
                    TeamCanvas.Width = 1050;
                    TeamCanvas.Height = 620;
                    PublicWindow.gInstance.TeamCanvasP.Width = 1150;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    Canvas.SetLeft(Team3, 700);
                    Canvas.SetTop(Team3, 0);
                    // Team4 starts the second row under Team1.
                    Canvas.SetLeft(Team4, 0);
                    Canvas.SetTop(Team4, 300);
                    Canvas.SetLeft(Team5, 350);
                    Canvas.SetTop(Team5, 300);
                    Canvas.SetLeft(Team6, 700);
                    Canvas.SetTop(Team6, 300);

                    // Three public columns mirror as 800 minus the left, so 0, 400 and 800 become
                    // 800, 400 and 0.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        // Flipped Team4p at 800 stays in the same column as flipped Team1p, so
                        // each column still pairs the same two teams.
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                    }
                    else
                    {
                        // Unflipped, both public rows use lefts 0, 400 and 800, with the second
                        // row at top 350.
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team6p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team6p, 350);
                    }

                    break;

                // Five teams: three on top and two below, with the same canvas sizes as six.
                case 5:
                    TeamCanvas.Width = 1050;
                    TeamCanvas.Height = 620;
                    PublicWindow.gInstance.TeamCanvasP.Width = 1150;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    Canvas.SetLeft(Team3, 700);
                    Canvas.SetTop(Team3, 0);
                    // The bottom pair is offset by 175, at 175 and 525, centred under the three
                    // columns at 0, 350 and 700.
                    Canvas.SetLeft(Team4, 175);
                    Canvas.SetTop(Team4, 300);
                    Canvas.SetLeft(Team5, 525);
                    Canvas.SetTop(Team5, 300);

                    // Flipped, the public top row mirrors as 800 minus the left.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        // The flipped public bottom pair is 800 minus 200 and 600, giving 600 and
                        // 200.
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 600);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 200);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                    }
                    else
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 400);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 800);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 0);
                        // The public bottom pair is offset by half a public column: 200 and 600.
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 200);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 350);
                        Canvas.SetLeft(PublicWindow.gInstance.Team5p, 600);
                        Canvas.SetTop(PublicWindow.gInstance.Team5p, 350);
                    }

                    break;

                // Four teams: a two-by-two grid. From here down, the public window uses the
                // operator's 350 by 300 spacing instead of 400 by 350.
                case 4:
                    TeamCanvas.Width = 700;
                    TeamCanvas.Height = 620;
                    // Both canvases are 700 wide, two columns of 350.
                    PublicWindow.gInstance.TeamCanvasP.Width = 700;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    Canvas.SetLeft(Team3, 0);
                    Canvas.SetTop(Team3, 300);
                    Canvas.SetLeft(Team4, 350);
                    Canvas.SetTop(Team4, 300);

                    // The mirror here is 350 minus the left, which swaps the two columns in each
                    // row.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 300);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 300);
                    }
                    else
                    {
                        // Unflipped public positions match the operator's exactly.
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team3p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team3p, 300);
                        Canvas.SetLeft(PublicWindow.gInstance.Team4p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team4p, 300);
                    }

                    break;

                // Three teams: two on top and one centred below.
                case 3:
                    TeamCanvas.Width = 700;
                    TeamCanvas.Height = 620;
                    PublicWindow.gInstance.TeamCanvasP.Width = 700;
                    PublicWindow.gInstance.TeamCanvasP.Height = 620;

                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);
                    // 175 is half of 350, which centres Team3 under the two columns at 0 and 350.
                    Canvas.SetLeft(Team3, 175);
                    Canvas.SetTop(Team3, 300);

                    // Only the top pair swaps when flipped.
                    if (mData.IsFlipped)
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                    }
                    else
                    {
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                    }

                    // Team3p is alone in its row and centred, so flipping would leave it at 175
                    // either way; it is set once, after the branch.
                    Canvas.SetLeft(PublicWindow.gInstance.Team3p, 175);
                    Canvas.SetTop(PublicWindow.gInstance.Team3p, 300);

                    break;

                // Two teams: a single row.
                case 2:
                    TeamCanvas.Width = 700;
                    // Height drops to 320 because no team is placed in a second row at 300.
                    TeamCanvas.Height = 320;
                    PublicWindow.gInstance.TeamCanvasP.Width = 700;
                    PublicWindow.gInstance.TeamCanvasP.Height = 320;

                    // Operator lefts 0 and 350, the same two columns used by every case.
                    Canvas.SetLeft(Team1, 0);
                    Canvas.SetTop(Team1, 0);
                    Canvas.SetLeft(Team2, 350);
                    Canvas.SetTop(Team2, 0);

                    if (mData.IsFlipped)
                    {
                        // Flipped swaps the pair: Team1p goes to 350 and Team2p to 0.
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                    }
                    else
                    {
                        // Unflipped, the public pair matches the operator's lefts, 0 and 350.
                        Canvas.SetLeft(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetTop(PublicWindow.gInstance.Team1p, 0);
                        Canvas.SetLeft(PublicWindow.gInstance.Team2p, 350);
                        Canvas.SetTop(PublicWindow.gInstance.Team2p, 0);
                    }

                    break;
            }
        }
    }
}
