/*
 * Menu handlers for the scoring program. They change display settings held on AppData.gInstance
 * and on the team and player objects it owns, refresh the main and public windows, load and save
 * settings files, and move match scores between ScoreManager.Instance and an Excel workbook
 * through ClosedXML. OnExport and OnImport share a fixed sheet layout: three header cells, then
 * one block per team every 14 + maxBonusParts rows. Reading a file back means recomputing the same
 * row and column offsets, so the two methods must change together. The control owns one hidden
 * PublicWindow for its whole lifetime and publishes itself through the static Instance field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using QuizBowlMatch.ViewModel;
using QuizBowlMatch.Views;
using QuizBowlMatch.Model;
using ClosedXML;
using ClosedXML.Excel;

namespace QuizBowlMatch.Controls
{
    /// <summary>
    /// Interaction logic for MainMenu.xaml
    /// </summary>
    public partial class MainMenu : UserControl
    {
        /// <summary>
        /// Operator-side font limits. Each text button steps sizes by mIncFont and clamps the
        /// result into this 8 to 24 range.
        /// </summary>
        private static int mMinFont = 8;
        private static int mMaxFont = 24;

        /// <summary>
        /// Limits for the public-window font sizes (FontSizePub and PubFontSize), kept separate
        /// from the operator limits but with the same values. mIncFont is the step shared by all
        /// four text handlers.
        /// </summary>
        private static int mMinPubFont = 8;
        private static int mMaxPubFont = 24;
        private static int mIncFont = 4;

        /// <summary>
        /// The single public window, created in the constructor. Afterwards it is only shown or
        /// hidden, so its state survives between toggles. It is closed only when this control
        /// unloads.
        /// </summary>
        private PublicWindow mPubWindow;
        /// <summary>
        /// Set by every constructor call, so it refers to the most recently created MainMenu.
        /// </summary>
        public static MainMenu Instance;
        public MainMenu()
        {
            InitializeComponent();
            Instance = this;
            // Created hidden up front so that OnPubWindow and OnPubWindowClose only toggle
            // visibility on this same object.
            mPubWindow = new PublicWindow();
            mPubWindow.Hide();

            this.Unloaded += new RoutedEventHandler(MainMenu_Unloaded);

            // If it's a 3.0 Version hide the "Devices" menu, otherwise display it
            if (AppLogic.mVersion.StartsWith("3"))
                this.Devices.Visibility = Visibility.Collapsed;
            else
                this.Devices.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Clears the static PublicWindow.mCanCancel flag before closing the window this control
        /// created, so the close runs with that flag off.
        /// </summary>
        private void MainMenu_Unloaded(object sender, RoutedEventArgs e)
        {
            PublicWindow.mCanCancel = false;
            mPubWindow.Close();            
        }

        /// <summary>
        /// Shuts the whole application down only when the confirmation dialog returns true.
        /// Cancelling or closing the dialog leaves everything running.
        /// </summary>
        private void OnExit(object sender, RoutedEventArgs e)
        {
            var confirm = new ConfirmWindow("Are you sure you want to exit the program?");
            if (confirm.ShowDialog() == true)
            {
                Application.Current.Shutdown();
            }
        }

        private void OnSupport(object sender, RoutedEventArgs e)
        {
            // UseShellExecute passes the address to the operating system's default handler instead
            // of trying to start it as an executable.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("www.vendor.example/support.html") { UseShellExecute = true });
        }

        private void OnAbout(object sender, RoutedEventArgs e)
        {
            // Opened non-modally, so each click opens another HelpWindow alongside the main
            // window.
            HelpWindow help = new HelpWindow();
            help.Show();
        }

        /// <summary>
        /// Shows the shared public window; repeated clicks reuse it and never create a second one.
        /// </summary>
        private void OnPubWindow(object sender, RoutedEventArgs e)
        {
            mPubWindow.Show();
        }

        private void OnPubWindowClose(object sender, RoutedEventArgs e)
        {
            mPubWindow.Hide();
        }

        /// <summary>
        /// Raises every operator font by mIncFont and clamps each value to mMaxFont. The order is
        /// loose individuals, then each team and its players, then the global AppData size.
        /// Example: 22 + 4 = 26, which is set back to 24; at 24 the button changes nothing.
        /// </summary>
        private void OnLargeText(object sender, RoutedEventArgs e)
        {         
            foreach (PersonsData data in AppData.gInstance.IndividualsData.GetAll())
            {
                data.FontSize += mIncFont;
                if (data.FontSize > mMaxFont)
                    data.FontSize = mMaxFont;
            }

            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.FontSize += mIncFont;
                if (data.FontSize > mMaxFont)
                    data.FontSize = mMaxFont;

                foreach (PersonsData player in data.Players)
                {
                    player.FontSize += mIncFont;
                    if (player.FontSize > mMaxFont)
                        player.FontSize = mMaxFont;
                }
            }

            AppData.gInstance.FontSize += mIncFont;
            if (AppData.gInstance.FontSize > mMaxFont)
                AppData.gInstance.FontSize = mMaxFont;            
        }

        /// <summary>
        /// Mirror of OnLargeText: subtracts mIncFont and clamps at mMinFont. For example, 10
        /// becomes 6 and is then set to 8.
        /// </summary>
        private void OnSmallText(object sender, RoutedEventArgs e)
        {            
            foreach (PersonsData data in AppData.gInstance.IndividualsData.GetAll())
            {
                data.FontSize -= mIncFont;
                if (data.FontSize <= mMinFont)
                    data.FontSize = mMinFont;
            }

            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.FontSize -= mIncFont;
                if (data.FontSize <= mMinFont)
                    data.FontSize = mMinFont;

                foreach (PersonsData player in data.Players)
                {
                    player.FontSize -= mIncFont;
                    if (player.FontSize <= mMinFont)
                        player.FontSize = mMinFont;
                }
            }

            AppData.gInstance.FontSize -= mIncFont;
            if (AppData.gInstance.FontSize < mMinFont)
                AppData.gInstance.FontSize = mMinFont;            
        }

        /// <summary>
        /// Same stepping for the public-window sizes. Individuals and players use FontSizePub
        /// against mMaxPubFont. Team and global PubFontSize clamp to mMaxFont, which has the same
        /// value of 24.
        /// </summary>
        private void OnLargeTextPub(object sender, RoutedEventArgs e)
        {
            foreach (PersonsData data in AppData.gInstance.IndividualsData.GetAll())
            {
                data.FontSizePub += mIncFont;
                if (data.FontSizePub > mMaxPubFont)
                    data.FontSizePub = mMaxPubFont;
            }

            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.PubFontSize += mIncFont;
                if (data.PubFontSize > mMaxFont)
                    data.PubFontSize = mMaxFont;

                foreach (PersonsData player in data.Players)
                {
                    player.FontSizePub += mIncFont;
                    if (player.FontSizePub > mMaxPubFont)
                        player.FontSizePub = mMaxPubFont;
                }
            }

            AppData.gInstance.PubFontSize += mIncFont;
            if (AppData.gInstance.PubFontSize > mMaxFont)
                AppData.gInstance.PubFontSize = mMaxFont;        
        }

        /// <summary>
        /// Lowers public-window sizes by mIncFont with a floor of 8. The floor comes from
        /// mMinPubFont for people and from mMinFont for teams and the global size.
        /// </summary>
        private void OnSmallTextPub(object sender, RoutedEventArgs e)
        {           
            foreach (PersonsData data in AppData.gInstance.IndividualsData.GetAll())
            {
                data.FontSizePub -= mIncFont;
                if (data.FontSizePub <= mMinPubFont)
                    data.FontSizePub = mMinPubFont;
            }

            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.PubFontSize -= mIncFont;
                if (data.PubFontSize <= mMinFont)
                    data.PubFontSize = mMinFont;

                foreach (PersonsData player in data.Players)
                {
                    player.FontSizePub -= mIncFont;
                    if (player.FontSizePub <= mMinPubFont)
                        player.FontSizePub = mMinPubFont;
                }
            }

            AppData.gInstance.PubFontSize -= mIncFont;
            if (AppData.gInstance.PubFontSize < mMinFont)
                AppData.gInstance.PubFontSize = mMinFont;        
        }

        #region Team Size Toggles

        /// <summary>
        /// Shrinks the operator-side size of every team by 10, down to a floor of 30. From 35 it
        /// goes to 25 and is then set to 30. Players are not touched.
        /// </summary>
        private void OnSmallTeam(object sender, RoutedEventArgs e)
        {
            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.TeamDimensions -= 10;
                if (data.TeamDimensions <= 30)
                    data.TeamDimensions = 30;
            }
        }

        /// <summary>
        /// Grows every team's operator-side size by 10, up to 80. A value of 75 becomes 85 and is
        /// then set to 80.
        /// </summary>
        private void OnLargeTeam(object sender, RoutedEventArgs e)
        {
            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.TeamDimensions += 10;
                if (data.TeamDimensions >= 80)
                    data.TeamDimensions = 80;
            }
        }

        /// <summary>
        /// Same 10 step and 30 floor, applied to TeamDimensionsPub so the public window is sized
        /// independently of the operator view.
        /// </summary>
        private void OnSmallTeamPub(object sender, RoutedEventArgs e)
        {
            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.TeamDimensionsPub -= 10;
                if (data.TeamDimensionsPub <= 30)
                    data.TeamDimensionsPub = 30;
            }
        }

        /// <summary>
        /// Grows TeamDimensionsPub by 10, capped at 80. It does not change the operator-side
        /// TeamDimensions.
        /// </summary>
        private void OnLargeTeamPub(object sender, RoutedEventArgs e)
        {
            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.TeamDimensionsPub += 10;
                if (data.TeamDimensionsPub >= 80)
                    data.TeamDimensionsPub = 80;
            }
        }
        #endregion

        /// <summary>
        /// Public so it can be called from outside the menu. It resets the stored positions of
        /// every team and player, then tells the ten fixed team controls in each window to re-read
        /// them. The number of controls refreshed is fixed at ten per window, however many teams
        /// TeamsData holds.
        /// </summary>
        public void OnResetPositions(object sender, RoutedEventArgs e)
        {
            foreach (TeamData data in AppData.gInstance.TeamsData)
            {
                data.ResetPos( );

                foreach (PersonsData player in data.Players)
                {
                    player.ResetPos();

                    // Refresh their position.
                    player.ForceUpdatePos();
                }
            }

            // Force the refresh of all the teams in the Main window...
            MainWindow.gInstance.Team1.UpdatePos();
            MainWindow.gInstance.Team2.UpdatePos();
            MainWindow.gInstance.Team3.UpdatePos();
            MainWindow.gInstance.Team4.UpdatePos();
            MainWindow.gInstance.Team5.UpdatePos();
            MainWindow.gInstance.Team6.UpdatePos();
            MainWindow.gInstance.Team7.UpdatePos();
            MainWindow.gInstance.Team8.UpdatePos();
            MainWindow.gInstance.Team9.UpdatePos();
            MainWindow.gInstance.Team10.UpdatePos();

            // Force the refresh of all the teams in the Public window...
            PublicWindow.gInstance.Team1p.UpdatePos();
            PublicWindow.gInstance.Team2p.UpdatePos();
            PublicWindow.gInstance.Team3p.UpdatePos();
            PublicWindow.gInstance.Team4p.UpdatePos();
            PublicWindow.gInstance.Team5p.UpdatePos();
            PublicWindow.gInstance.Team6p.UpdatePos();
            PublicWindow.gInstance.Team7p.UpdatePos();
            PublicWindow.gInstance.Team8p.UpdatePos();
            PublicWindow.gInstance.Team9p.UpdatePos();
            PublicWindow.gInstance.Team10p.UpdatePos();
        }

        /// <summary>
        /// Rebuilds ScoreManager from the results workbook that OnExport writes. It reads the
        /// header counts, then walks each team block in turn: starting score and modifier, player
        /// question cells, bonus part rows and the team question row. After the loop it recomputes
        /// team scores.
        /// </summary>
        public void OnImport(object sender, RoutedEventArgs e)
        {
            ClosedXML.Excel.XLWorkbook wb;
            try
            {
                // Reads the same Results path that OnExport saves to. A missing or locked file
                // shows the exception text and returns before Clear runs, so the current scores
                // survive a failed import.
                wb = new ClosedXML.Excel.XLWorkbook(AppLogic.gInstance.GetAppPath() + "Results/" + AppLogic.mResultsFilename);
            } catch (Exception ex)
            {
                MessageBox.Show("Cannot import the results file.  " + ex.Message);
                return;
            }

            var data = wb.Worksheet(1);
            // Existing scores are discarded only after the workbook has opened.
            ScoreManager.Instance.Clear();

            int numTeams = 0;
            int numPlayers = 0;
            int numQuestions = 0;
            int maxBonusParts = 0;

            // Header cells written by OnExport: A1 is the question count, B1 the bonus parts per
            // question, A3 the team count. A failed parse leaves 0, so a sheet without a number in
            // A3 imports no teams.
            int.TryParse(data.Cell(1, 1).Value.ToString(), out numQuestions);
            int.TryParse(data.Cell(1, 2).Value.ToString(), out maxBonusParts);
            int.TryParse(data.Cell(3, 1).Value.ToString(), out numTeams);

            int TeamBuffer = 3;
            // Row stride between team blocks; it must match OnExport. With maxBonusParts = 2 it is
            // 16, so team 0 starts at row 3 and team 1 at row 19.
            int TeamOffset = 5 + 8 + maxBonusParts + 1;

            for (int i = 0; i < numTeams; ++i)
            {
                int TeamDataStart = TeamBuffer + (i * TeamOffset);
                // First player row of this team. The cell just above it in column A holds the
                // team's player count.
                int row = TeamDataStart + 3;

                int.TryParse(data.Cell( row - 1, 1).Value.ToString(), out numPlayers);
                // lastRow is the team question row, which follows the player rows and the bonus
                // part rows. The starting score sits three rows below it and the modifier four
                // rows below, both in column A. With a block starting at row 3, 4 players and 2
                // parts, lastRow is 12 and the scores are read from rows 15 and 16.
                int lastRow = TeamDataStart + 3 + numPlayers + maxBonusParts;
                int startingScoreRow = lastRow + 3;
                string tempStartingVal = data.Cell(startingScoreRow, 1).Value.ToString();
                int tempStart = 0;
                if (int.TryParse(tempStartingVal, out tempStart))
                {
                    ScoreManager.Instance.SetInitScore(i, tempStart);
                    // StartingScore is overwritten for each team whose cell parses, so it ends up
                    // holding the last such team's value.
                    AppData.gInstance.StartingScore = tempStart;
                }
                string tempModVal = data.Cell(startingScoreRow + 1, 1).Value.ToString();
                int TempMod = 0;
                if (int.TryParse(tempModVal, out TempMod))
                    ScoreManager.Instance.SetModScore(i, TempMod);

                // Each player row holds the name in column B and one cell per question, starting
                // at column C.
                for (int j = 0; j < numPlayers; ++j)
                {
                    string tempPlayerName = data.Cell(row + j, 2).Value.ToString();
                    for (int k = 0; k < numQuestions; ++k)
                    {
                        string tempValue = data.Cell(row + j, 3 + k).Value.ToString();
                        // Called for every cell read, including '-' cells, so it runs once per
                        // player of each team for every question.
                        ScoreManager.Instance.AddQuestionPlayed(k);
                        
                        // Cell encoding mirrors OnExport. '-' means not heard and is skipped. An
                        // empty cell means heard but not played, so only AddPlayerBeginQuestion
                        // runs. A number is also recorded as the outcome through
                        // AddPlayerQuestion.
                        if (tempValue == "-")
                            continue;

                        ScoreManager.Instance.AddPlayerBeginQuestion(i, k, tempPlayerName);
                        int outCome = 0;
                        if (int.TryParse(tempValue, out outCome))
                        {
                            ScoreManager.Instance.AddPlayerQuestion(i, k, tempPlayerName, outCome);
                        }
                    }
                }

                for (int j = 0; j < numQuestions; ++j)
                {
                    for (int k = 0; k < maxBonusParts; ++k)
                    {
                        // Bonus part k of question j lives in row TeamDataStart + 3 + numPlayers +
                        // k, column 3 + j. Empty cells fail to parse and add nothing.
                        int tempRow = TeamDataStart + 3 + numPlayers + k;
                        int tempValue = 0;
                        if (int.TryParse(data.Cell(tempRow, 3 + j).Value.ToString(), out tempValue))
                        {
                            ScoreManager.Instance.AddBonus(i, j, k, tempValue);
                        }

                    }
                }

                for (int j = 0; j < numQuestions; ++j)
                {
                    int tempValue = 0;
                    // The team question row comes directly after the last bonus part row. Only
                    // cells holding an integer become team bonuses.
                    if (int.TryParse(data.Cell(TeamDataStart + 3 + numPlayers + maxBonusParts, 3 + j).Value.ToString(), out tempValue))
                    {
                        ScoreManager.Instance.AddTeamBonus(i, j, tempValue);
                    }
                }

                // Runs once per imported team, after that team's cells are loaded.
                MainWindow.gInstance.ImportUpdateQuestionNum();
            }
            // The workbook is released before scores are recomputed. RefreshTeamScore then runs
            // for every team in TeamsData, whether or not the file had a block for it.
            wb.Dispose();
            foreach (TeamData subData in AppData.gInstance.TeamsData)
            {
                subData.RefreshTeamScore();
            }
        }

        /// <summary>
        /// Rebuilds the whole results workbook from ScoreManager and saves it over the Results
        /// file. It writes the header counts, then for each team a labelled block of question
        /// cells, statistic columns and Excel formulas. Totals are computed by Excel from formulas
        /// rather than written as fixed numbers.
        /// </summary>
        public void OnExport(object sender, RoutedEventArgs e)
        {
            var wb = new XLWorkbook();
            var data = wb.Worksheets.Add("Slam-In");

            int numTeams = ScoreManager.Instance.GetNumTeams();
            int numQuestions = ScoreManager.Instance.GetNumQuestions();
            int maxBonusParts = ScoreManager.Instance.GetMaxBonusParts();

            // Fill for data and total cells, set against the black fill of label cells.
            XLColor tanColor = XLColor.FromArgb(47, 117, 181);

            // The three counts are written in white so they do not stand out on the sheet, while
            // OnImport can still read them at A1, B1 and A3.
            data.Cell(1, 1).Value = numQuestions;
            data.Cell(1, 1).Style.Font.FontColor = XLColor.White;
            data.Cell(1, 2).Value = maxBonusParts;
            data.Cell(1, 2).Style.Font.FontColor = XLColor.White;
            data.Cell(3, 1).Value = numTeams;
            data.Cell(3, 1).Style.Font.FontColor = XLColor.White;

            for (int i = 0; i < numTeams; ++i)
            {
                int numPlayers = ScoreManager.Instance.GetNumPlayersOnTeam(i);

                int TeamBuffer = 3;
                // Same stride as OnImport. A block's last row is TeamDataStart + 7 + numPlayers +
                // maxBonusParts, so with up to six players it ends before the next block starts.
                int TeamOffset = 5 + 8 + maxBonusParts + 1;

                int TeamDataStart = TeamBuffer + (i * TeamOffset);
                int startRow = TeamDataStart + 3;

                // Column widths are set again on every team pass, always with the same values.
                data.Column(1).Width = 13;
                data.Column(2).Width = 13.43;
                for (int j = 0; j < numQuestions; ++j)
                    data.Column(3 + j).Width = 3;

                // Three label rows open the block: the team name, then "TeamName", then "Players"
                // with the question header beside it.
                data.Cell(TeamDataStart, 2).Value = AppLogic.gInstance.GetTeamData(i).Name;
                data.Cell(TeamDataStart, 2).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart, 2).Style.Font.FontColor = XLColor.White;

                data.Cell(TeamDataStart + 1, 2).Value = "TeamName";
                data.Cell(TeamDataStart + 1, 2).Style.Fill.BackgroundColor = tanColor;
                data.Cell(TeamDataStart + 1, 2).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 2, 2).Value = "Players";
                data.Cell(TeamDataStart + 2, 2).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart + 2, 2).Style.Font.FontColor = XLColor.White;


                data.Cell(TeamDataStart + 2, 3).Value = "Standard Match Questions";
                data.Cell(TeamDataStart + 2, 3).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart + 2, 3).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 2, 3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 2, 3).Style.Alignment.Vertical = ClosedXML.Excel.XLAlignmentVerticalValues.Center;

                // Points
                data.Cell(TeamDataStart, 3 + numQuestions).Value = "Player";
                data.Cell(TeamDataStart, 3 + numQuestions).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(TeamDataStart, 3 + numQuestions).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart, 3 + numQuestions).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 1, 3 + numQuestions).Value = "Toss-Ups";
                data.Cell(TeamDataStart + 1, 3 + numQuestions).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(TeamDataStart + 1, 3 + numQuestions).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 1, 3 + numQuestions).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 2, 3 + numQuestions).Value = "Heard";
                data.Cell(TeamDataStart + 2, 3 + numQuestions).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(TeamDataStart + 2, 3 + numQuestions).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 2, 3 + numQuestions).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                // Point values are sorted ascending so the per-value count columns appear in
                // increasing order. The same sorted list later drives the COUNTIF formulas, which
                // keeps each header aligned with its formula.
                List<int> tempPoints = ScoreManager.Instance.GetPossiblePointValues();
                tempPoints = tempPoints.OrderBy(x => x).ToList();

                for (int j = 0; j < tempPoints.Count; ++j)
                {
                    // One count column per point value, starting just after the Heard column. Its
                    // three header rows read "Number", "Of" and the value with an "s" appended,
                    // such as "10s".
                    data.Cell(TeamDataStart, 3 + numQuestions + j + 1).Value = "Number";
                    data.Cell(TeamDataStart, 3 + numQuestions + j + 1).Style.Fill.BackgroundColor = XLColor.Black; 
                    data.Cell(TeamDataStart, 3 + numQuestions + j + 1).Style.Font.FontColor = XLColor.White;
                    data.Cell(TeamDataStart, 3 + numQuestions + j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                    data.Cell(TeamDataStart + 1, 3 + numQuestions + j + 1).Value = "Of";
                    data.Cell(TeamDataStart + 1, 3 + numQuestions + j + 1).Style.Fill.BackgroundColor = XLColor.Black; 
                    data.Cell(TeamDataStart + 1, 3 + numQuestions + j + 1).Style.Font.FontColor = XLColor.White;
                    data.Cell(TeamDataStart + 1, 3 + numQuestions + j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                    data.Cell(TeamDataStart + 2, 3 + numQuestions + j + 1).Value = tempPoints[j].ToString() + "s";
                    data.Cell(TeamDataStart + 2, 3 + numQuestions + j + 1).Style.Fill.BackgroundColor = XLColor.Black;
                    data.Cell(TeamDataStart + 2, 3 + numQuestions + j + 1).Style.Font.FontColor = XLColor.White;
                    data.Cell(TeamDataStart + 2, 3 + numQuestions + j + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                }

                // After the value columns come the per-player toss-up points column, then
                // SubTotals at +2 and Final Score at +3 relative to the question columns' end.
                data.Cell(TeamDataStart, 3 + numQuestions + tempPoints.Count + 1).Value = "Player";
                data.Cell(TeamDataStart, 3 + numQuestions + tempPoints.Count + 1).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart, 3 + numQuestions + tempPoints.Count + 1).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart, 3 + numQuestions + tempPoints.Count + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 1).Value = "Toss-Up";
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 1).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 1).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 1).Value = "Points";
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 1).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 1).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 2).Value = "SubTotals";
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 2).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 2).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 3).Value = "Final";
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 3).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 3).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 1, 3 + numQuestions + tempPoints.Count + 3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 3).Value = "Score";
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 3).Style.Fill.BackgroundColor = XLColor.Black;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 3).Style.Font.FontColor = XLColor.White;
                data.Cell(TeamDataStart + 2, 3 + numQuestions + tempPoints.Count + 3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                // Shades the player rows of the statistic area, from the Heard column through the
                // player points column.
                IXLRange rng = data.Range(startRow, 3 + numQuestions, startRow + numPlayers - 1, 3 + numQuestions + tempPoints.Count + 1);
                rng.Style.Fill.BackgroundColor = tanColor;
                rng.Style.Font.FontColor = XLColor.White;

                // Merges the "Standard Match Questions" label across every question column, from C
                // to the last question column.
                data.Range(TeamDataStart + 2, 3, TeamDataStart + 2, 3 + numQuestions - 1).Merge();

                // Player count placed just above the first player row, in white, for OnImport to
                // read back.
                data.Cell(startRow - 1, 1).Value = numPlayers;
                data.Cell(startRow - 1, 1).Style.Font.FontColor = XLColor.White;

                for (int j = 0; j < numPlayers; ++j)
                {
                    int tempStartRow = startRow + j;
                    string name = ScoreManager.Instance.GetPlayerName(i, j);
                    

                    data.Cell(tempStartRow, 1).Value = "Player " + (j + 1);
                    data.Cell(tempStartRow, 1).Style.Fill.BackgroundColor = XLColor.Black; 
                    data.Cell(tempStartRow, 1).Style.Font.FontColor = XLColor.White;
                    data.Cell(tempStartRow, 2).Value = name;
                    data.Cell(tempStartRow, 2).Style.Fill.BackgroundColor = tanColor; 
                    data.Cell(tempStartRow, 2).Style.Font.FontColor = XLColor.White;

                    for (int k = 0; k < numQuestions; ++k)
                    {
                        // Cell encoding: '-' when not heard, empty when heard but not played,
                        // otherwise the score as text. OnImport decodes these three cases.
                        if (ScoreManager.Instance.WasPlayerQuestionHeard(i, j, k))
                        {
                            if (ScoreManager.Instance.WasPlayerQuestionPlayed(i, j, k))
                            {
                                data.Cell(tempStartRow, 3 + k).Value = ScoreManager.Instance.GetPlayerQuestionScore(i, j, k).ToString();
                            }
                            else
                                data.Cell(tempStartRow, 3 + k).Value = "";
                        } else
                            data.Cell(tempStartRow, 3 + k).Value = "-";

                        data.Cell(tempStartRow, 3 + k).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; 
                        
                    }
                }


                for (int k = 0; k < numQuestions; ++k)
                {
                    for (int l = 0; l < maxBonusParts; ++l)
                    {
                        // Bonus part l of question k; only parts the team was given receive a
                        // score, and all others are left empty.
                        if (ScoreManager.Instance.WasTeamGivenBonusPartQuestion(i, k, l))
                            data.Cell(TeamDataStart + 3 + numPlayers + l, 3 + k).Value = ScoreManager.Instance.GetBonusQuestionScore(i, k, l).ToString();
                        else
                            data.Cell(TeamDataStart + 3 + numPlayers + l, 3 + k).Value = "";
                        
                        data.Cell(TeamDataStart + 3 + numPlayers + l, 3 + k).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center; 
                    }
                }

                for (int j = 0; j < numQuestions; ++j)
                {
                    // The team question row holds a score only for questions that were team bonus
                    // questions.
                    if (ScoreManager.Instance.IsTeamBonusQuestion(i, j))
                        data.Cell(TeamDataStart + 3 + numPlayers + maxBonusParts, 3 + j).Value = ScoreManager.Instance.GetTeamBonusQuestionScore(i, j).ToString();
                    else
                        data.Cell(TeamDataStart + 3 + numPlayers + maxBonusParts, 3 + j).Value = "";

                    data.Cell(TeamDataStart + 3 + numPlayers + maxBonusParts, 3 + j).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                }

                // Labels the bonus part rows "Bonus Part 1" and so on, in column B.
                for (int j = 0; j < maxBonusParts; ++j)
                {
                    data.Cell(TeamDataStart + 3 + numPlayers + j, 2).Value = "Bonus Part " + (j + 1);
                    data.Cell(TeamDataStart + 3 + numPlayers + j, 2).Style.Fill.BackgroundColor = XLColor.Black; 
                    data.Cell(TeamDataStart + 3 + numPlayers + j, 2).Style.Font.FontColor = XLColor.White;
                }

                // Team question row. The next four rows hold bonus points, question totals,
                // running total and question numbers. Column A of the last two rows holds the
                // starting score and the modifier.
                int tempLastRow = TeamDataStart + 3 + numPlayers + maxBonusParts;

                // Last Write
                data.Cell(tempLastRow + 3, 1).Value = ScoreManager.Instance.GetInitScore(i);
                data.Cell(tempLastRow + 3, 1).Style.Fill.BackgroundColor = tanColor; 
                data.Cell(tempLastRow + 3, 1).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 3, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                data.Cell(tempLastRow + 4, 1).Value = ScoreManager.Instance.GetModScore(i);
                data.Cell(tempLastRow + 4, 1).Style.Fill.BackgroundColor = tanColor; 
                data.Cell(tempLastRow + 4, 1).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 4, 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                data.Cell(tempLastRow, 2).Value = "Team Question";
                data.Cell(tempLastRow, 2).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(tempLastRow, 2).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 1, 2).Value = "Bonus Points";
                data.Cell(tempLastRow + 1, 2).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(tempLastRow + 1, 2).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 2, 1).Value = "Starting Score";
                data.Cell(tempLastRow + 2, 1).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(tempLastRow + 2, 1).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 2, 2).Value = "Question Total";
                data.Cell(tempLastRow + 2, 2).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(tempLastRow + 2, 2).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 3, 2).Value = "Running Total";
                data.Cell(tempLastRow + 3, 2).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(tempLastRow + 3, 2).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 4, 2).Value = "Question";
                data.Cell(tempLastRow + 4, 2).Style.Fill.BackgroundColor = XLColor.Black; 
                data.Cell(tempLastRow + 4, 2).Style.Font.FontColor = XLColor.White;

                for (int j = 0; j < numPlayers; ++j)
                {
                    int tempStartRow = startRow + j;

                    string tempStr = "";
                    // Letter of the last question column. With 10 questions it is column 12, which
                    // is "L", so each player's range runs from C to L.
                    tempStr = GetExcelColumnName(3 + numQuestions - 1);
                    // Heard count: counts every question cell that is not '-', so empty
                    // heard-but-unplayed cells are included.
                    data.Cell(tempStartRow, 3 + numQuestions).FormulaA1 = "COUNTIF(C" + tempStartRow + ":" + tempStr + tempStartRow + ",\"<>-\")";
                    data.Cell(tempStartRow, 3 + numQuestions).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // Do rest of it...
                    for (int k = 0; k < tempPoints.Count; ++k)
                    {
                        // Counts the player's cells equal to each point value; for a value of 10
                        // the criterion is "=10".
                        data.Cell(tempStartRow, 3 + numQuestions + k + 1).FormulaA1 = "COUNTIF(C" + tempStartRow + ":" + tempStr + tempStartRow + ",\"=" + tempPoints[k] + "\")";
                        data.Cell(tempStartRow, 3 + numQuestions + k + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                    }

                    // Per-player toss-up points: a SUM over that player's question cells.
                    data.Cell(tempStartRow, 3 + numQuestions + tempPoints.Count + 1).FormulaA1 = "SUM(C" + tempStartRow + ":" + tempStr + tempStartRow + ")";
                    data.Cell(tempStartRow, 3 + numQuestions + tempPoints.Count + 1).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                }

                string TossUpsColQ = GetExcelColumnName(3 + numQuestions + tempPoints.Count + 1);
                // Toss-up SubTotals for the team: sums the player points column over all player
                // rows, written beside the first player.
                data.Cell(startRow, 3 + numQuestions + tempPoints.Count + 2).FormulaA1 = "SUMIF(" + TossUpsColQ + startRow + ":" + TossUpsColQ + (startRow + numPlayers - 1) +", \"<>\")";
                data.Cell(startRow, 3 + numQuestions + tempPoints.Count + 2).Style.Fill.BackgroundColor = tanColor;
                data.Cell(startRow, 3 + numQuestions + tempPoints.Count + 2).Style.Font.FontColor = XLColor.White;
                data.Cell(startRow, 3 + numQuestions + tempPoints.Count + 2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                

                for (int j = 0; j < numQuestions; ++j)
                {
                    string ColQ = "";
                    ColQ = GetExcelColumnName(3 + j);

                    // The Bonus Points row gets a formula only when bonus parts exist. With zero
                    // parts the range would end above its start, so the cell is only styled.
                    if (maxBonusParts > 0)
                    {
                        data.Cell(tempLastRow + 1, 3 + j).FormulaA1 = "SUMIF(" + ColQ + (startRow + numPlayers) + ":" + ColQ + (startRow + numPlayers + maxBonusParts - 1) + ", \"<>\")";
                        data.Cell(tempLastRow + 1, 3 + j).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                    }
                    data.Cell(tempLastRow + 1, 3 + j).Style.Fill.BackgroundColor = tanColor;
                    data.Cell(tempLastRow + 1, 3 + j).Style.Font.FontColor = XLColor.White;                    

                    // Question Total sums the question's column from the first player row through
                    // the team question row. That covers players, bonus parts and the team
                    // question, but not the Bonus Points row below.
                    data.Cell(tempLastRow + 2, 3 + j).FormulaA1 = "SUMIF(" + ColQ + startRow + ":" + ColQ + (startRow + numPlayers - 1 + maxBonusParts + 1) + ", \"<>\")";
                    data.Cell(tempLastRow + 2, 3 + j).Style.Fill.BackgroundColor = tanColor;
                    data.Cell(tempLastRow + 2, 3 + j).Style.Font.FontColor = XLColor.White;
                    data.Cell(tempLastRow + 2, 3 + j).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // Running total: the first question adds its total to the starting score in
                    // column A of the same row. Each later question adds its total to the previous
                    // column's running total, so column D holds C plus D's question total.
                    if (j == 0)
                        data.Cell(tempLastRow + 3, 3 + j).FormulaA1 = "A" + (tempLastRow + 3) + "+" + ColQ + (tempLastRow + 2);
                    else
                    {
                        string tLet = GetExcelColumnName(3 + j - 1);
                        data.Cell(tempLastRow + 3, 3 + j).FormulaA1 = tLet + (tempLastRow + 3) + "+" + ColQ + (tempLastRow + 2);
                    }

                    data.Cell(tempLastRow + 3, 3 + j).Style.Fill.BackgroundColor = tanColor;
                    data.Cell(tempLastRow + 3, 3 + j).Style.Font.FontColor = XLColor.White;
                    data.Cell(tempLastRow + 3, 3 + j).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;

                    // Question numbers are 1-based labels under the running totals.
                    data.Cell(tempLastRow + 4, 3 + j).Value = (j + 1).ToString();
                    data.Cell(tempLastRow + 4, 3 + j).Style.Fill.BackgroundColor = XLColor.Black; 
                    data.Cell(tempLastRow + 4, 3 + j).Style.Font.FontColor = XLColor.White;
                    data.Cell(tempLastRow + 4, 3 + j).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;
                }

                string tempEndColStr = "";
                tempEndColStr = GetExcelColumnName(3 + numQuestions - 1);
                // Bonus SubTotals: the Bonus Points row plus the team question row, summed across
                // all question columns.
                data.Cell(tempLastRow + 1, 3 + numQuestions + tempPoints.Count + 2).FormulaA1 = "SUMIF(C" + (tempLastRow + 1) + ":" + tempEndColStr + (tempLastRow + 1) + ", \"<>\") + SUMIF(C" + (tempLastRow) + ":" + tempEndColStr + (tempLastRow) + ", \"<>\")";
                data.Cell(tempLastRow + 1, 3 + numQuestions + tempPoints.Count + 2).Style.Fill.BackgroundColor = tanColor; 
                data.Cell(tempLastRow + 1, 3 + numQuestions + tempPoints.Count + 2).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 1, 3 + numQuestions + tempPoints.Count + 2).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;


                string tempTotalRow = GetExcelColumnName(3 + numQuestions + tempPoints.Count + 2);
                // Final Score is the starting score plus the modifier plus the toss-up subtotal.
                // The bonus subtotal is added only when its cell is not blank.
                string tempFormula = "=A" + (tempLastRow + 3) + "+A" + (tempLastRow + 4) + "+IF(ISBLANK(" + tempTotalRow + (tempLastRow + 1) + "), " + tempTotalRow + (startRow) + ", " + tempTotalRow + (tempLastRow + 1) + " + " + tempTotalRow + (startRow) + ")";

                data.Cell(tempLastRow + 3, 3 + numQuestions + tempPoints.Count + 3).FormulaA1 = tempFormula;
                data.Cell(tempLastRow + 3, 3 + numQuestions + tempPoints.Count + 3).Style.Fill.BackgroundColor = tanColor; 
                data.Cell(tempLastRow + 3, 3 + numQuestions + tempPoints.Count + 3).Style.Font.FontColor = XLColor.White;
                data.Cell(tempLastRow + 3, 3 + numQuestions + tempPoints.Count + 3).Style.Alignment.Horizontal = XLAlignmentHorizontalValues.Center;



            }

            try
            {
                // Saves over the same path that OnImport reads. Any exception during the save is
                // reported as the file being open, and the export is lost.
                wb.SaveAs(AppLogic.gInstance.GetAppPath() + "Results/" + AppLogic.mResultsFilename);
            } catch
            {
                MessageBox.Show("Cannot save scoring data.  Please close the current results excel file.");
            }
        }

        /// <summary>
        /// Converts a 1-based column number to Excel letters by repeated base-26 steps with no zero
        /// digit. For 28: (27 % 26) = 1 gives "B", then (28 - 1) / 26 = 1 gives "A", so the result
        /// is "AB". Zero or a negative number returns an empty string.
        /// </summary>
        private string GetExcelColumnName(int columnNumber)
        {
            int dividend = columnNumber;
            string columnName = String.Empty;
            int modulo;

            while (dividend > 0)
            {
                // Subtracting 1 makes the digits 1-based, so 26 yields "Z" instead of wrapping to
                // "A" with a carry.
                modulo = (dividend - 1) % 26;
                columnName = Convert.ToChar(65 + modulo).ToString() + columnName;
                dividend = (dividend - modulo) / 26;
            }
            return columnName;
        }

        private void BtnLoad_Click(object sender, RoutedEventArgs e)
        {
            // Create OpenFileDialog 
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();

            // Get's the directory where the data is stored.
            dlg.Filter = "Slam-In Settings (*.qbs)|*.qbs";
            // Opens in the Settings folder under the application path and shows only .qbs files.
            dlg.InitialDirectory = AppLogic.gInstance.GetAppPath() + "Settings";
            dlg.DefaultExt = ".qbs"; // Default file extension

            // Display OpenFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Load the settings from the selected file
            if (result == true)
            {
                // Loads only when the user confirmed a file; cancelling makes ShowDialog return
                // false and nothing changes.
                AppData.gInstance.Load(dlg.FileName, false);
            }
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();

            // Get's the directory where the data is stored.
            dlg.Filter = "Slam-In Settings (*.qbs)|*.qbs";
            // Same Settings folder and .qbs filter as loading, so saved files appear in the load
            // dialog.
            dlg.InitialDirectory = AppLogic.gInstance.GetAppPath() + "Settings";
            dlg.DefaultExt = ".qbs"; // Default file extension

            // Display SaveFileDialog by calling ShowDialog method 
            Nullable<bool> result = dlg.ShowDialog();

            // Save the settings to the selected file
            if (result == true)
            {
                // Writes the current AppData to the chosen file only after the dialog is
                // confirmed.
                AppData.gInstance.Save(dlg.FileName);
            }
        }

        /// <summary>
        /// Switches the global IsPro flag on, then refreshes each window title, every team's
        /// pro-dependent state and the logo. Each window is skipped if it does not exist yet.
        /// </summary>
        private void OnPro(object sender, RoutedEventArgs e)
        {
            QuizBowlMatch.ViewModel.AppLogic.IsPro = true;

            if (MainWindow.gInstance != null)
                MainWindow.gInstance.UpdateTitle();
            if (QuizBowlMatch.Views.PublicWindow.gInstance != null)
                QuizBowlMatch.Views.PublicWindow.gInstance.UpdateTitle();

            for (int i = 0; i < AppLogic.gInstance.GetNumTeams(); ++i)
            {
                AppLogic.gInstance.GetTeamData(i).OnProChange();
            }

            AppData.gInstance.UpdateLogo();
        }

        private void OnUsers(object sender, RoutedEventArgs e)
        {
            var win = new BootWindow();
            win.ShowDialog();
        }

        /// <summary>
        /// Runs the same refresh sequence as OnPro, without changing IsPro.
        /// </summary>
        private void OnLite(object sender, RoutedEventArgs e)
        {
            if (MainWindow.gInstance != null)
                MainWindow.gInstance.UpdateTitle();
            if (QuizBowlMatch.Views.PublicWindow.gInstance != null)
                QuizBowlMatch.Views.PublicWindow.gInstance.UpdateTitle();

            for (int i = 0; i < AppLogic.gInstance.GetNumTeams(); ++i)
            {
                AppLogic.gInstance.GetTeamData(i).OnProChange();
            }

            AppData.gInstance.UpdateLogo();     
        }
        /// <summary>
        /// Asks the main window to recompute its positions. Unlike OnResetPositions, it does not
        /// reset stored team or player positions.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.gInstance.RefreshPositions();
        }

        /// <summary>
        /// Opens the device choice window modally, so the menu waits until it closes.
        /// </summary>
        private void OnChangeDevices(object sender, RoutedEventArgs e)
        {
            var win = new SlammersOrBuzzersWindow();
            win.ShowDialog();
        }
    }
}
