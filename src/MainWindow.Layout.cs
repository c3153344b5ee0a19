/*
 * Builds the operator window entirely in code: a tab control with a Setup tab for settings, team
 * and individual rosters, point values, sound and banner, and a Game tab for status labels,
 * timers, player and team displays and scoring buttons. InitializeComponent creates each control
 * through small helpers that attach it to its parent and hand it back, so it can be kept in one of
 * the internal fields that other parts of this partial class read, such as TeamCanvas and Team1 to
 * Team10 in RefreshPositions. Bindings give only a path, so they resolve against each element's
 * inherited DataContext; the team roster selectors are the exception and are given their own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using QuizBowlMatch.Model;

namespace QuizBowlMatch
{
	/// <summary>
	/// Layout of the main window
	/// </summary>
	public partial class MainWindow : Window
	{
		//setup tabs
		internal TabItem Tab1, Tab1_1, Tab2_1, Tab2_1_1, Tab2_1_2, Tab2_1_3, Tab3_1, Tab4_1, Tab2;
		/// <summary>
		/// One tab per team inside TeamLayoutTabs, created in this order by AddTeamTab; each tab's
		/// header and background come from bindings to Name and TeamColor, not from a fixed
		/// caption.
		/// </summary>
		internal TabItem TabTeam1, TabTeam2, TabTeam3, TabTeam4, TabTeam5, TabTeam6, TabTeam7, TabTeam8, TabTeam9, TabTeam10;
		/// <summary>
		/// SubItems holds the Teams and Individuals tabs, whose IsSelected is bound two-way to
		/// UseTeams and UseIndividuals; TeamLayoutTabs holds the ten team tabs.
		/// </summary>
		internal TabControl SubItems, TeamLayoutTabs;
		/// <summary>
		/// TxtIndividualCount is bound two-way to NumPlayersIndividual, and its typed input first
		/// passes through PrevTextInput; BannerPath1 only displays BannerPath, because its binding
		/// is one-way.
		/// </summary>
		internal TextBox AgendaPath1, TxtIndividualCount, TxtClock, BannerPath1, TxtQuestionNum;

		//team rosters
		internal ComboBox Team1RosterSelector, Team2RosterSelector, Team3RosterSelector, Team4RosterSelector, Team5RosterSelector,
			Team6RosterSelector, Team7RosterSelector, Team8RosterSelector, Team9RosterSelector, Team10RosterSelector;

		/// <summary>
		/// Each group is the StackPanel that AddSpot returns, stacking one spot's name label above
		/// its roster selector, so a single group holds both controls.
		/// </summary>
		internal StackPanel Team1Spot1Group, Team1Spot2Group, Team1Spot3Group, Team1Spot4Group, Team1Spot5Group,
			Team2Spot1Group, Team2Spot2Group, Team2Spot3Group, Team2Spot4Group, Team2Spot5Group,
			Team3Spot1Group, Team3Spot2Group, Team3Spot3Group, Team3Spot4Group, Team3Spot5Group,
			Team4Spot1Group, Team4Spot2Group, Team4Spot3Group, Team4Spot4Group, Team4Spot5Group,
			Team5Spot1Group, Team5Spot2Group, Team5Spot3Group, Team5Spot4Group, Team5Spot5Group,
			Team6Spot1Group, Team6Spot2Group, Team6Spot3Group, Team6Spot4Group, Team6Spot5Group,
			Team7Spot1Group, Team7Spot2Group, Team7Spot3Group, Team7Spot4Group, Team7Spot5Group,
			Team8Spot1Group, Team8Spot2Group, Team8Spot3Group, Team8Spot4Group, Team8Spot5Group,
			Team9Spot1Group, Team9Spot2Group, Team9Spot3Group, Team9Spot4Group, Team9Spot5Group,
			Team10Spot1Group, Team10Spot2Group, Team10Spot3Group, Team10Spot4Group, Team10Spot5Group;

		/// <summary>
		/// Spot labels show the Name of whatever DataContext they inherit; no DataContext is set
		/// for them here.
		/// </summary>
		internal Label Team1Spot1, Team1Spot2, Team1Spot3, Team1Spot4, Team1Spot5,
			Team2Spot1, Team2Spot2, Team2Spot3, Team2Spot4, Team2Spot5,
			Team3Spot1, Team3Spot2, Team3Spot3, Team3Spot4, Team3Spot5,
			Team4Spot1, Team4Spot2, Team4Spot3, Team4Spot4, Team4Spot5,
			Team5Spot1, Team5Spot2, Team5Spot3, Team5Spot4, Team5Spot5,
			Team6Spot1, Team6Spot2, Team6Spot3, Team6Spot4, Team6Spot5,
			Team7Spot1, Team7Spot2, Team7Spot3, Team7Spot4, Team7Spot5,
			Team8Spot1, Team8Spot2, Team8Spot3, Team8Spot4, Team8Spot5,
			Team9Spot1, Team9Spot2, Team9Spot3, Team9Spot4, Team9Spot5,
			Team10Spot1, Team10Spot2, Team10Spot3, Team10Spot4, Team10Spot5;

		/// <summary>
		/// Roster selectors display each item's Name, but no items source is given here, so they
		/// stay empty until one is supplied.
		/// </summary>
		internal ComboBox RosterTeam1Spot1, RosterTeam1Spot2, RosterTeam1Spot3, RosterTeam1Spot4, RosterTeam1Spot5,
			RosterTeam2Spot1, RosterTeam2Spot2, RosterTeam2Spot3, RosterTeam2Spot4, RosterTeam2Spot5,
			RosterTeam3Spot1, RosterTeam3Spot2, RosterTeam3Spot3, RosterTeam3Spot4, RosterTeam3Spot5,
			RosterTeam4Spot1, RosterTeam4Spot2, RosterTeam4Spot3, RosterTeam4Spot4, RosterTeam4Spot5,
			RosterTeam5Spot1, RosterTeam5Spot2, RosterTeam5Spot3, RosterTeam5Spot4, RosterTeam5Spot5,
			RosterTeam6Spot1, RosterTeam6Spot2, RosterTeam6Spot3, RosterTeam6Spot4, RosterTeam6Spot5,
			RosterTeam7Spot1, RosterTeam7Spot2, RosterTeam7Spot3, RosterTeam7Spot4, RosterTeam7Spot5,
			RosterTeam8Spot1, RosterTeam8Spot2, RosterTeam8Spot3, RosterTeam8Spot4, RosterTeam8Spot5,
			RosterTeam9Spot1, RosterTeam9Spot2, RosterTeam9Spot3, RosterTeam9Spot4, RosterTeam9Spot5,
			RosterTeam10Spot1, RosterTeam10Spot2, RosterTeam10Spot3, RosterTeam10Spot4, RosterTeam10Spot5;

		//individual players
		internal StackPanel Person1, Person2, Person3, Person4, Person5, Person6, Person7, Person8, Person9, Person10,
			Person11, Person12, Person13, Person14, Person15, Person16, Person17, Person18, Person19, Person20,
			Person21, Person22, Person23, Person24, Person25, Person26, Person27, Person28, Person29, Person30,
			Person31, Person32, Person33, Person34, Person35, Person36, Person37, Person38, Person39, Person40;

		/// <summary>
		/// Forty individual selectors, one in each Person panel, built by AddPerson with the same
		/// Name display and no items source.
		/// </summary>
		internal ComboBox IndPerson1, IndPerson2, IndPerson3, IndPerson4, IndPerson5, IndPerson6, IndPerson7, IndPerson8, IndPerson9, IndPerson10,
			IndPerson11, IndPerson12, IndPerson13, IndPerson14, IndPerson15, IndPerson16, IndPerson17, IndPerson18, IndPerson19, IndPerson20,
			IndPerson21, IndPerson22, IndPerson23, IndPerson24, IndPerson25, IndPerson26, IndPerson27, IndPerson28, IndPerson29, IndPerson30,
			IndPerson31, IndPerson32, IndPerson33, IndPerson34, IndPerson35, IndPerson36, IndPerson37, IndPerson38, IndPerson39, IndPerson40;

		//settings
		internal Button MultiRoundSetup, BtnRightAnswerPoints, BtnWrongAnswerPoints, BtnTimerSettings, BtnRingInIdentOpt,
			BtnPointValues, BtnTimeSettings, BtnReboundBounceBack;
		/// <summary>
		/// Bound two-way to SndStandard, SndTeamSpecific and SndPlayerSpecific respectively.
		/// </summary>
		internal CheckBox SndStandard, SndTeam, SndPlayer;
		/// <summary>
		/// Its selected index, 0 to 2, picks one of the three playback choices added in
		/// InitializeComponent and is bound two-way to SndPlaybackOn.
		/// </summary>
		internal ComboBox SndPlaybackOn;
		/// <summary>
		/// Shares the BannerPath binding with BannerPath1, so the image source and the displayed
		/// path follow the same value.
		/// </summary>
		internal Image Banner1;
		internal Xceed.Wpf.Toolkit.ColorPicker ColorPicker1, ColorPicker2;

		//game
		internal Grid MainWindowBackground;
		internal Border GameBorder;
		/// <summary>
		/// BtnStartTimerLabel becomes the Content of BtnStartTimer, which is created with a null
		/// caption, so that button's text is changed through this label.
		/// </summary>
		internal Label LblIp, LblSelectedHalf, LblRound, LblQuestion, LblBonusPart, BtnStartTimerLabel, LblQuestionName,
			LblQuestionNum, LblStatus;
		internal Controls.Timer GameTimer;
		internal Controls.AnswerTimer GameAnswerTimer;
		internal Controls.TimerRingIn GameTimerRingIn;
		/// <summary>
		/// Viewbox that scales the wrap panel holding Individual1 to Individual40, so all forty fit
		/// within the space the Viewbox is given.
		/// </summary>
		internal Viewbox IndividualSection;

		internal Controls.Individual Individual1, Individual2, Individual3, Individual4, Individual5, Individual6, Individual7,
			Individual8, Individual9, Individual10, Individual11, Individual12, Individual13, Individual14, Individual15,
			Individual16, Individual17, Individual18, Individual19, Individual20, Individual21, Individual22, Individual23,
			Individual24, Individual25, Individual26, Individual27, Individual28, Individual29, Individual30, Individual31,
			Individual32, Individual33, Individual34, Individual35, Individual36, Individual37, Individual38, Individual39,
			Individual40;

		/// <summary>
		/// Team controls are placed on this canvas only by RefreshPositions, which also sets its
		/// width and height to suit the team count.
		/// </summary>
		internal Canvas TeamCanvas;
		internal Controls.Team3 Team1, Team2, Team3, Team4, Team5, Team6, Team7, Team8, Team9, Team10;

		internal CheckBox ChkEarly;
		internal ComboBox QuestionType;
		/// <summary>
		/// Scoring and match-flow buttons, each wired to its click handler by AddButton inside
		/// InitializeComponent.
		/// </summary>
		internal Button BtnStartScores, BtnPower, BtnRight, BtnWrong, BtnNeg, BtnUndo, BtnEnterScores, BtnComputation,
			BtnStartTimer, BtnStartAnswerTimer, BtnEndDelib, BtnPlayQ, BtnEndQ, BtnRingInTest, BtnEndRingInTest, BtnReset,
			BtnTimeout, BtnEndTimeout, BtnEditScores, BtnSelectRound, BtnEndMatch;

		/// <summary>
		/// Builds the window layout and connects its events.
		/// </summary>
		public void InitializeComponent()
		{
			MouseDown += Window_MouseDown_1;
			Activated += Window_Activated;
			Deactivated += Window_Deactivated;

			//button styles
			Resources["MyButtonStyle"] = new Style(typeof(Button));
			var red = new Style(typeof(Button));
			red.Setters.Add(new Setter(Button.BackgroundProperty, Brushes.Red));
			Resources["MyButtonStyleRed"] = red;
			var green = new Style(typeof(Button));
			green.Setters.Add(new Setter(Button.BackgroundProperty, Brushes.Green));
			Resources["MyButtonStyleGreen"] = green;

			//menu
			var root = new DockPanel();
			Content = root;
			var menu = Add(root, new Controls.MainMenu());
			DockPanel.SetDock(menu, Dock.Top);

			var mainTabs = new TabControl();
			mainTabs.SelectionChanged += TabControl_SelectionChanged;
			root.Children.Add(mainTabs);

			//setup
			var setupPanel = new StackPanel();
			Tab1 = AddTab(mainTabs, setupPanel, "Setup");
			AgendaPath1 = Add(setupPanel, new TextBox());
			AddButton(setupPanel, "Load Settings…", BtnLoad_Click);
			AddButton(setupPanel, "Save Settings…", BtnSave_Click);

			var setupTabs = Add(setupPanel, new TabControl());
			var matchPanel = new StackPanel();
			Tab1_1 = AddTab(setupTabs, matchPanel, "Match");
			AddButton(matchPanel, "Timeouts…", BtnTimeout_Click);
			BtnStartScores = AddButton(matchPanel, "Starting Scores…", BtnStartScores_Click);
			SubItems = Add(matchPanel, new TabControl());

			//teams
			var teamsPanel = new StackPanel();
			var teamsTab = AddTab(SubItems, teamsPanel, "Teams");
			var numTeams = Add(teamsPanel, new ComboBox());
			for (int i = 2; i <= 10; i++)
				numTeams.Items.Add(i.ToString());
			numTeams.SelectionChanged += NumTeams_SelectionChanged;
			var numPlayers = Add(teamsPanel, new ComboBox());
			for (int i = 1; i <= 5; i++)
				numPlayers.Items.Add(i.ToString());
			numPlayers.SelectionChanged += NumPlayers_SelectionChanged;
			AddButton(teamsPanel, "Team Rosters…", BtnTeams_Click);
			TeamLayoutTabs = Add(teamsPanel, new TabControl());
			TeamLayoutTabs.SelectionChanged += Team1LayoutTabs_SelectionChanged;

			StackPanel spots;
			TabTeam1 = AddTeamTab(TeamLayoutTabs, out Team1RosterSelector, Team1Selector_SelectionChanged, out spots);
			Team1Spot1Group = AddSpot(spots, out Team1Spot1, out RosterTeam1Spot1, RosterTeam1Spot1_SelectionChanged);
			Team1Spot2Group = AddSpot(spots, out Team1Spot2, out RosterTeam1Spot2, RosterTeam1Spot2_SelectionChanged);
			Team1Spot3Group = AddSpot(spots, out Team1Spot3, out RosterTeam1Spot3, RosterTeam1Spot3_SelectionChanged);
			Team1Spot4Group = AddSpot(spots, out Team1Spot4, out RosterTeam1Spot4, RosterTeam1Spot4_SelectionChanged);
			Team1Spot5Group = AddSpot(spots, out Team1Spot5, out RosterTeam1Spot5, RosterTeam1Spot5_SelectionChanged);

			TabTeam2 = AddTeamTab(TeamLayoutTabs, out Team2RosterSelector, Team2Selector_SelectionChanged, out spots);
			Team2Spot1Group = AddSpot(spots, out Team2Spot1, out RosterTeam2Spot1, RosterTeam2Spot1_SelectionChanged);
			Team2Spot2Group = AddSpot(spots, out Team2Spot2, out RosterTeam2Spot2, RosterTeam2Spot2_SelectionChanged);
			Team2Spot3Group = AddSpot(spots, out Team2Spot3, out RosterTeam2Spot3, RosterTeam2Spot3_SelectionChanged);
			Team2Spot4Group = AddSpot(spots, out Team2Spot4, out RosterTeam2Spot4, RosterTeam2Spot4_SelectionChanged);
			Team2Spot5Group = AddSpot(spots, out Team2Spot5, out RosterTeam2Spot5, RosterTeam2Spot5_SelectionChanged);

			TabTeam3 = AddTeamTab(TeamLayoutTabs, out Team3RosterSelector, Team3Selector_SelectionChanged, out spots);
			Team3Spot1Group = AddSpot(spots, out Team3Spot1, out RosterTeam3Spot1, RosterTeam3Spot1_SelectionChanged);
			Team3Spot2Group = AddSpot(spots, out Team3Spot2, out RosterTeam3Spot2, RosterTeam3Spot2_SelectionChanged);
			Team3Spot3Group = AddSpot(spots, out Team3Spot3, out RosterTeam3Spot3, RosterTeam3Spot3_SelectionChanged);
			Team3Spot4Group = AddSpot(spots, out Team3Spot4, out RosterTeam3Spot4, RosterTeam3Spot4_SelectionChanged);
			Team3Spot5Group = AddSpot(spots, out Team3Spot5, out RosterTeam3Spot5, RosterTeam3Spot5_SelectionChanged);

			TabTeam4 = AddTeamTab(TeamLayoutTabs, out Team4RosterSelector, Team4Selector_SelectionChanged, out spots);
			Team4Spot1Group = AddSpot(spots, out Team4Spot1, out RosterTeam4Spot1, RosterTeam4Spot1_SelectionChanged);
			Team4Spot2Group = AddSpot(spots, out Team4Spot2, out RosterTeam4Spot2, RosterTeam4Spot2_SelectionChanged);
			Team4Spot3Group = AddSpot(spots, out Team4Spot3, out RosterTeam4Spot3, RosterTeam4Spot3_SelectionChanged);
			Team4Spot4Group = AddSpot(spots, out Team4Spot4, out RosterTeam4Spot4, RosterTeam4Spot4_SelectionChanged);
			Team4Spot5Group = AddSpot(spots, out Team4Spot5, out RosterTeam4Spot5, RosterTeam4Spot5_SelectionChanged);

			TabTeam5 = AddTeamTab(TeamLayoutTabs, out Team5RosterSelector, Team5Selector_SelectionChanged, out spots);
			Team5Spot1Group = AddSpot(spots, out Team5Spot1, out RosterTeam5Spot1, RosterTeam5Spot1_SelectionChanged);
			Team5Spot2Group = AddSpot(spots, out Team5Spot2, out RosterTeam5Spot2, RosterTeam5Spot2_SelectionChanged);
			Team5Spot3Group = AddSpot(spots, out Team5Spot3, out RosterTeam5Spot3, RosterTeam5Spot3_SelectionChanged);
			Team5Spot4Group = AddSpot(spots, out Team5Spot4, out RosterTeam5Spot4, RosterTeam5Spot4_SelectionChanged);
			Team5Spot5Group = AddSpot(spots, out Team5Spot5, out RosterTeam5Spot5, RosterTeam5Spot5_SelectionChanged);

			TabTeam6 = AddTeamTab(TeamLayoutTabs, out Team6RosterSelector, Team6Selector_SelectionChanged, out spots);
			Team6Spot1Group = AddSpot(spots, out Team6Spot1, out RosterTeam6Spot1, RosterTeam6Spot1_SelectionChanged);
			Team6Spot2Group = AddSpot(spots, out Team6Spot2, out RosterTeam6Spot2, RosterTeam6Spot2_SelectionChanged);
			Team6Spot3Group = AddSpot(spots, out Team6Spot3, out RosterTeam6Spot3, RosterTeam6Spot3_SelectionChanged);
			Team6Spot4Group = AddSpot(spots, out Team6Spot4, out RosterTeam6Spot4, RosterTeam6Spot4_SelectionChanged);
			Team6Spot5Group = AddSpot(spots, out Team6Spot5, out RosterTeam6Spot5, RosterTeam6Spot5_SelectionChanged);

			TabTeam7 = AddTeamTab(TeamLayoutTabs, out Team7RosterSelector, Team7Selector_SelectionChanged, out spots);
			Team7Spot1Group = AddSpot(spots, out Team7Spot1, out RosterTeam7Spot1, RosterTeam7Spot1_SelectionChanged);
			Team7Spot2Group = AddSpot(spots, out Team7Spot2, out RosterTeam7Spot2, RosterTeam7Spot2_SelectionChanged);
			Team7Spot3Group = AddSpot(spots, out Team7Spot3, out RosterTeam7Spot3, RosterTeam7Spot3_SelectionChanged);
			Team7Spot4Group = AddSpot(spots, out Team7Spot4, out RosterTeam7Spot4, RosterTeam7Spot4_SelectionChanged);
			Team7Spot5Group = AddSpot(spots, out Team7Spot5, out RosterTeam7Spot5, RosterTeam7Spot5_SelectionChanged);

			TabTeam8 = AddTeamTab(TeamLayoutTabs, out Team8RosterSelector, Team8Selector_SelectionChanged, out spots);
			Team8Spot1Group = AddSpot(spots, out Team8Spot1, out RosterTeam8Spot1, RosterTeam8Spot1_SelectionChanged);
			Team8Spot2Group = AddSpot(spots, out Team8Spot2, out RosterTeam8Spot2, RosterTeam8Spot2_SelectionChanged);
			Team8Spot3Group = AddSpot(spots, out Team8Spot3, out RosterTeam8Spot3, RosterTeam8Spot3_SelectionChanged);
			Team8Spot4Group = AddSpot(spots, out Team8Spot4, out RosterTeam8Spot4, RosterTeam8Spot4_SelectionChanged);
			Team8Spot5Group = AddSpot(spots, out Team8Spot5, out RosterTeam8Spot5, RosterTeam8Spot5_SelectionChanged);

			TabTeam9 = AddTeamTab(TeamLayoutTabs, out Team9RosterSelector, Team9Selector_SelectionChanged, out spots);
			Team9Spot1Group = AddSpot(spots, out Team9Spot1, out RosterTeam9Spot1, RosterTeam9Spot1_SelectionChanged);
			Team9Spot2Group = AddSpot(spots, out Team9Spot2, out RosterTeam9Spot2, RosterTeam9Spot2_SelectionChanged);
			Team9Spot3Group = AddSpot(spots, out Team9Spot3, out RosterTeam9Spot3, RosterTeam9Spot3_SelectionChanged);
			Team9Spot4Group = AddSpot(spots, out Team9Spot4, out RosterTeam9Spot4, RosterTeam9Spot4_SelectionChanged);
			Team9Spot5Group = AddSpot(spots, out Team9Spot5, out RosterTeam9Spot5, RosterTeam9Spot5_SelectionChanged);

			TabTeam10 = AddTeamTab(TeamLayoutTabs, out Team10RosterSelector, Team10Selector_SelectionChanged, out spots);
			Team10Spot1Group = AddSpot(spots, out Team10Spot1, out RosterTeam10Spot1, RosterTeam10Spot1_SelectionChanged);
			Team10Spot2Group = AddSpot(spots, out Team10Spot2, out RosterTeam10Spot2, RosterTeam10Spot2_SelectionChanged);
			Team10Spot3Group = AddSpot(spots, out Team10Spot3, out RosterTeam10Spot3, RosterTeam10Spot3_SelectionChanged);
			Team10Spot4Group = AddSpot(spots, out Team10Spot4, out RosterTeam10Spot4, RosterTeam10Spot4_SelectionChanged);
			Team10Spot5Group = AddSpot(spots, out Team10Spot5, out RosterTeam10Spot5, RosterTeam10Spot5_SelectionChanged);

			//individuals
			var individualsPanel = new StackPanel();
			var individualsTab = AddTab(SubItems, individualsPanel, "Individuals");
			TxtIndividualCount = Add(individualsPanel, new TextBox());
			TxtIndividualCount.LostFocus += IndividualPlayers_LostFocus;
			TxtIndividualCount.PreviewTextInput += PrevTextInput;
			TxtIndividualCount.TextChanged += TxtIndividualCount_TextChanged;
			AddButton(individualsPanel, "Individual Roster…", BtnIndividual_Click);

			var persons = Add(individualsPanel, new WrapPanel());
			Person1 = AddPerson(persons, out IndPerson1, IndPerson1_SelectionChanged);
			Person2 = AddPerson(persons, out IndPerson2, IndPerson2_SelectionChanged);
			Person3 = AddPerson(persons, out IndPerson3, IndPerson3_SelectionChanged);
			Person4 = AddPerson(persons, out IndPerson4, IndPerson4_SelectionChanged);
			Person5 = AddPerson(persons, out IndPerson5, IndPerson5_SelectionChanged);
			Person6 = AddPerson(persons, out IndPerson6, IndPerson6_SelectionChanged);
			Person7 = AddPerson(persons, out IndPerson7, IndPerson7_SelectionChanged);
			Person8 = AddPerson(persons, out IndPerson8, IndPerson8_SelectionChanged);
			Person9 = AddPerson(persons, out IndPerson9, IndPerson9_SelectionChanged);
			Person10 = AddPerson(persons, out IndPerson10, IndPerson10_SelectionChanged);
			Person11 = AddPerson(persons, out IndPerson11, IndPerson11_SelectionChanged);
			Person12 = AddPerson(persons, out IndPerson12, IndPerson12_SelectionChanged);
			Person13 = AddPerson(persons, out IndPerson13, IndPerson13_SelectionChanged);
			Person14 = AddPerson(persons, out IndPerson14, IndPerson14_SelectionChanged);
			Person15 = AddPerson(persons, out IndPerson15, IndPerson15_SelectionChanged);
			Person16 = AddPerson(persons, out IndPerson16, IndPerson16_SelectionChanged);
			Person17 = AddPerson(persons, out IndPerson17, IndPerson17_SelectionChanged);
			Person18 = AddPerson(persons, out IndPerson18, IndPerson18_SelectionChanged);
			Person19 = AddPerson(persons, out IndPerson19, IndPerson19_SelectionChanged);
			Person20 = AddPerson(persons, out IndPerson20, IndPerson20_SelectionChanged);
			Person21 = AddPerson(persons, out IndPerson21, IndPerson21_SelectionChanged);
			Person22 = AddPerson(persons, out IndPerson22, IndPerson22_SelectionChanged);
			Person23 = AddPerson(persons, out IndPerson23, IndPerson23_SelectionChanged);
			Person24 = AddPerson(persons, out IndPerson24, IndPerson24_SelectionChanged);
			Person25 = AddPerson(persons, out IndPerson25, IndPerson25_SelectionChanged);
			Person26 = AddPerson(persons, out IndPerson26, IndPerson26_SelectionChanged);
			Person27 = AddPerson(persons, out IndPerson27, IndPerson27_SelectionChanged);
			Person28 = AddPerson(persons, out IndPerson28, IndPerson28_SelectionChanged);
			Person29 = AddPerson(persons, out IndPerson29, IndPerson29_SelectionChanged);
			Person30 = AddPerson(persons, out IndPerson30, IndPerson30_SelectionChanged);
			Person31 = AddPerson(persons, out IndPerson31, IndPerson31_SelectionChanged);
			Person32 = AddPerson(persons, out IndPerson32, IndPerson32_SelectionChanged);
			Person33 = AddPerson(persons, out IndPerson33, IndPerson33_SelectionChanged);
			Person34 = AddPerson(persons, out IndPerson34, IndPerson34_SelectionChanged);
			Person35 = AddPerson(persons, out IndPerson35, IndPerson35_SelectionChanged);
			Person36 = AddPerson(persons, out IndPerson36, IndPerson36_SelectionChanged);
			Person37 = AddPerson(persons, out IndPerson37, IndPerson37_SelectionChanged);
			Person38 = AddPerson(persons, out IndPerson38, IndPerson38_SelectionChanged);
			Person39 = AddPerson(persons, out IndPerson39, IndPerson39_SelectionChanged);
			Person40 = AddPerson(persons, out IndPerson40, IndPerson40_SelectionChanged);

			//point values & ring-in settings
			var pointsPanel = new StackPanel();
			Tab2_1 = AddTab(setupTabs, pointsPanel, "Point Values & Ring-In");
			MultiRoundSetup = AddButton(pointsPanel, "Multi-Round Setup…", MultiRoundSetup_Click);
			var pointsTabs = Add(pointsPanel, new TabControl());

			var tossUpPanel = new StackPanel();
			Tab2_1_1 = AddTab(pointsTabs, tossUpPanel, "Toss-Up");
			BtnRightAnswerPoints = AddButton(tossUpPanel, "Right Answer Points…", BtnRightAnswerPoints_Click);
			BtnWrongAnswerPoints = AddButton(tossUpPanel, "Wrong Answer Points…", BtnWrongAnswerPoints_Click);
			BtnTimerSettings = AddButton(tossUpPanel, "Toss-Up Timers…", BtnTimerSettings_Click);
			BtnRingInIdentOpt = AddButton(tossUpPanel, "Ring-In Identification…", BtnRingInIdentOpt_Click);

			var bonusPanel = new StackPanel();
			Tab2_1_2 = AddTab(pointsTabs, bonusPanel, "Bonus");
			BtnPointValues = AddButton(bonusPanel, "Bonus Point Values…", BtnPointValues_Click);
			BtnTimeSettings = AddButton(bonusPanel, "Bonus Timers…", BtnTimeSettings_Click);
			BtnReboundBounceBack = AddButton(bonusPanel, "Rebounding / Bounce-Back…", BtnReboundBounceBack_Click);

			var clockPanel = new StackPanel();
			Tab2_1_3 = AddTab(pointsTabs, clockPanel, "Clock");
			TxtClock = Add(clockPanel, new TextBox());
			TxtClock.LostFocus += TxtClock_LostFocus;

			//sound
			var soundPanel = new StackPanel();
			Tab3_1 = AddTab(setupTabs, soundPanel, "Sound");
			SndStandard = Add(soundPanel, new CheckBox { Content = "Standard sounds" });
			SndPlaybackOn = Add(soundPanel, new ComboBox());
			SndPlaybackOn.Items.Add("This computer");
			SndPlaybackOn.Items.Add("Devices");
			SndPlaybackOn.Items.Add("Both");
			SndTeam = Add(soundPanel, new CheckBox { Content = "Team sounds" });
			SndPlayer = Add(soundPanel, new CheckBox { Content = "Player sounds" });

			//banner & images
			var bannerPanel = new StackPanel();
			Tab4_1 = AddTab(setupTabs, bannerPanel, "Banner & Colours");
			BannerPath1 = Add(bannerPanel, new TextBox());
			AddButton(bannerPanel, "Load Banner…", BtnLoadBanner_Click);
			Banner1 = Add(bannerPanel, new Image());
			ColorPicker1 = Add(bannerPanel, new Xceed.Wpf.Toolkit.ColorPicker());
			ColorPicker2 = Add(bannerPanel, new Xceed.Wpf.Toolkit.ColorPicker());

			//game
			MainWindowBackground = new Grid();
			Tab2 = AddTab(mainTabs, MainWindowBackground, "Game");
			GameBorder = Add(MainWindowBackground, new Border { BorderThickness = new Thickness(10) });
			var gamePanel = new StackPanel();
			GameBorder.Child = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Content = gamePanel };

			LblIp = Add(gamePanel, new Label());
			LblIp.MouseLeftButtonUp += LblIp_MouseLeftButtonUp;
			LblSelectedHalf = Add(gamePanel, new Label());
			LblRound = Add(gamePanel, new Label());
			LblQuestion = Add(gamePanel, new Label());
			LblBonusPart = Add(gamePanel, new Label());
			GameTimer = Add(gamePanel, new Controls.Timer());
			GameAnswerTimer = Add(gamePanel, new Controls.AnswerTimer());
			GameTimerRingIn = Add(gamePanel, new Controls.TimerRingIn());

			IndividualSection = Add(gamePanel, new Viewbox());
			var individuals = new WrapPanel();
			IndividualSection.Child = individuals;
			Individual1 = Add(individuals, new Controls.Individual());
			Individual2 = Add(individuals, new Controls.Individual());
			Individual3 = Add(individuals, new Controls.Individual());
			Individual4 = Add(individuals, new Controls.Individual());
			Individual5 = Add(individuals, new Controls.Individual());
			Individual6 = Add(individuals, new Controls.Individual());
			Individual7 = Add(individuals, new Controls.Individual());
			Individual8 = Add(individuals, new Controls.Individual());
			Individual9 = Add(individuals, new Controls.Individual());
			Individual10 = Add(individuals, new Controls.Individual());
			Individual11 = Add(individuals, new Controls.Individual());
			Individual12 = Add(individuals, new Controls.Individual());
			Individual13 = Add(individuals, new Controls.Individual());
			Individual14 = Add(individuals, new Controls.Individual());
			Individual15 = Add(individuals, new Controls.Individual());
			Individual16 = Add(individuals, new Controls.Individual());
			Individual17 = Add(individuals, new Controls.Individual());
			Individual18 = Add(individuals, new Controls.Individual());
			Individual19 = Add(individuals, new Controls.Individual());
			Individual20 = Add(individuals, new Controls.Individual());
			Individual21 = Add(individuals, new Controls.Individual());
			Individual22 = Add(individuals, new Controls.Individual());
			Individual23 = Add(individuals, new Controls.Individual());
			Individual24 = Add(individuals, new Controls.Individual());
			Individual25 = Add(individuals, new Controls.Individual());
			Individual26 = Add(individuals, new Controls.Individual());
			Individual27 = Add(individuals, new Controls.Individual());
			Individual28 = Add(individuals, new Controls.Individual());
			Individual29 = Add(individuals, new Controls.Individual());
			Individual30 = Add(individuals, new Controls.Individual());
			Individual31 = Add(individuals, new Controls.Individual());
			Individual32 = Add(individuals, new Controls.Individual());
			Individual33 = Add(individuals, new Controls.Individual());
			Individual34 = Add(individuals, new Controls.Individual());
			Individual35 = Add(individuals, new Controls.Individual());
			Individual36 = Add(individuals, new Controls.Individual());
			Individual37 = Add(individuals, new Controls.Individual());
			Individual38 = Add(individuals, new Controls.Individual());
			Individual39 = Add(individuals, new Controls.Individual());
			Individual40 = Add(individuals, new Controls.Individual());

			TeamCanvas = Add(gamePanel, new Canvas());
			Team1 = Add(TeamCanvas, new Controls.Team3());
			Team2 = Add(TeamCanvas, new Controls.Team3());
			Team3 = Add(TeamCanvas, new Controls.Team3());
			Team4 = Add(TeamCanvas, new Controls.Team3());
			Team5 = Add(TeamCanvas, new Controls.Team3());
			Team6 = Add(TeamCanvas, new Controls.Team3());
			Team7 = Add(TeamCanvas, new Controls.Team3());
			Team8 = Add(TeamCanvas, new Controls.Team3());
			Team9 = Add(TeamCanvas, new Controls.Team3());
			Team10 = Add(TeamCanvas, new Controls.Team3());

			ChkEarly = Add(gamePanel, new CheckBox { Content = "Early" });
			BtnPower = AddButton(gamePanel, "Power", BtnPower_Click);
			BtnRight = AddButton(gamePanel, "Right", BtnRight_Click);
			BtnWrong = AddButton(gamePanel, "Wrong", BtnWrong_Click);
			BtnNeg = AddButton(gamePanel, "Neg", BtnNeg_Click);
			BtnUndo = AddButton(gamePanel, "Undo", BtnUndo_Click);
			BtnEnterScores = AddButton(gamePanel, "Enter Scores", BtnEnterScores_Click);
			BtnComputation = AddButton(gamePanel, "Computation", BtnComputation_Click);
			BtnStartTimer = AddButton(gamePanel, null, BtnStartTimer_Click);
			BtnStartTimerLabel = new Label();
			BtnStartTimer.Content = BtnStartTimerLabel;
			BtnStartAnswerTimer = AddButton(gamePanel, "Start Answer Timer", BtnStartAnswerTimer_Click);
			BtnEndDelib = AddButton(gamePanel, "End Deliberation", BtnEndDelib_Click);
			BtnPlayQ = AddButton(gamePanel, "Play Question", BtnPlayQ_Click);

			QuestionType = Add(gamePanel, new ComboBox());
			QuestionType.SelectionChanged += OnQuestionTypeSelectionChanged;
			LblQuestionName = Add(gamePanel, new Label { Content = "Question" });
			LblQuestionNum = Add(gamePanel, new Label());
			LblQuestionNum.MouseDoubleClick += LblQuestionNum_MouseDoubleClick;
			TxtQuestionNum = Add(gamePanel, new TextBox { Visibility = Visibility.Collapsed });
			TxtQuestionNum.KeyDown += TxtQuestion_KeyDown;
			TxtQuestionNum.LostFocus += TxtQuestion_LostFocus;

			BtnEndQ = AddButton(gamePanel, "End Question", BtnEndQ_Click);
			BtnRingInTest = AddButton(gamePanel, "Ring-In Test", BtnRingInTest_Click);
			BtnEndRingInTest = AddButton(gamePanel, "End Ring-In Test", BtnEndRingInTest_Click);
			BtnReset = AddButton(gamePanel, "Reset", OnReset);
			BtnTimeout = AddButton(gamePanel, "Timeout", BtnTimeout_Click_1);
			BtnEndTimeout = AddButton(gamePanel, "End Timeout", BtnEndTimeout_Click_1);
			BtnEditScores = AddButton(gamePanel, "Edit Scores", BtnEditScores_Click);
			BtnSelectRound = AddButton(gamePanel, "Select Round", BtnSelectRound_Click);
			BtnEndMatch = AddButton(gamePanel, "End Match", BtnEndMatch_Click);
			LblStatus = Add(gamePanel, new Label());

			//bindings, attached once every control exists
			Bind(numTeams, ComboBox.SelectedIndexProperty, "NumTeamsDropDownIndex", BindingMode.TwoWay);
			Bind(numPlayers, ComboBox.SelectedIndexProperty, "PlayersPerTeamDropDownIndex", BindingMode.TwoWay);
			Bind(teamsTab, TabItem.IsSelectedProperty, "UseTeams", BindingMode.TwoWay);
			Bind(individualsTab, TabItem.IsSelectedProperty, "UseIndividuals", BindingMode.TwoWay);
			Bind(TxtIndividualCount, TextBox.TextProperty, "NumPlayersIndividual", BindingMode.TwoWay);
			Bind(SndStandard, CheckBox.IsCheckedProperty, "SndStandard", BindingMode.TwoWay);
			Bind(SndPlaybackOn, ComboBox.SelectedIndexProperty, "SndPlaybackOn", BindingMode.TwoWay);
			Bind(SndTeam, CheckBox.IsCheckedProperty, "SndTeamSpecific", BindingMode.TwoWay);
			Bind(SndPlayer, CheckBox.IsCheckedProperty, "SndPlayerSpecific", BindingMode.TwoWay);
			Bind(BannerPath1, TextBox.TextProperty, "BannerPath", BindingMode.OneWay);
			Bind(Banner1, Image.SourceProperty, "BannerPath", BindingMode.OneWay);
		}

		/// <summary>
		/// Adds an element to a panel.
		/// </summary>
		private static T Add<T>(Panel parent, T element) where T : UIElement
		{
			parent.Children.Add(element);
			// Returning the element typed as T lets a caller create, attach and store a control in
			// one statement.
			return element;
		}

		/// <summary>
		/// Binds a property of an element to a path of its data context.
		/// </summary>
		private static void Bind(FrameworkElement element, DependencyProperty property, string path, BindingMode mode)
		{
			// No Source is set, so the path resolves against the element's DataContext; the path
			// "." binds to the DataContext object itself.
			element.SetBinding(property, new Binding(path) { Mode = mode });
		}

		/// <summary>
		/// Adds a tab page with the given header and content.
		/// </summary>
		private static TabItem AddTab(ItemsControl tabs, UIElement content, string header)
		{
			// Header may be null, as it is when called from AddTeamTab, which then binds it
			// instead.
			var tab = new TabItem { Header = header, Content = content };
			tabs.Items.Add(tab);
			return tab;
		}

		/// <summary>
		/// Adds a button with its caption and click handler.
		/// </summary>
		private static Button AddButton(Panel parent, string caption, RoutedEventHandler click)
		{
			// A null caption leaves the button empty for the caller to fill, as BtnStartTimer does
			// with a label.
			var button = new Button { Content = caption };
			button.Click += click;
			parent.Children.Add(button);
			return button;
		}

		/// <summary>
		/// Adds a team tab, named and coloured by its team, holding the roster selector and the player spots.
		/// </summary>
		private static TabItem AddTeamTab(TabControl tabs, out ComboBox rosterSelector,
			SelectionChangedEventHandler selectionChanged, out StackPanel spots)
		{
			spots = new StackPanel();
			// Reads AppData.gInstance while the layout is being built, so that instance and its
			// RosterData must exist before MainWindow is constructed, or this line throws.
			rosterSelector = new ComboBox { DataContext = AppData.gInstance.RosterData.RosterTeamData, DisplayMemberPath = "Name" };
			// Path "." makes the roster team data itself the items source, so that object must be
			// enumerable; each item then shows its Name.
			Bind(rosterSelector, ComboBox.ItemsSourceProperty, ".", BindingMode.OneWay);
			rosterSelector.SelectionChanged += selectionChanged;
			spots.Children.Add(rosterSelector);
			// The selector's own DataContext does not flow up to its parent tab, so the tab's Name
			// and TeamColor bindings resolve against whatever context the tab inherits.
			var tab = AddTab(tabs, spots, null);
			Bind(tab, TabItem.HeaderProperty, "Name", BindingMode.OneWay);
			Bind(tab, TabItem.BackgroundProperty, "TeamColor", BindingMode.OneWay);
			return tab;
		}

		/// <summary>
		/// Adds a team player spot with its name label and roster selector.
		/// </summary>
		private static StackPanel AddSpot(Panel parent, out Label spot, out ComboBox roster,
			SelectionChangedEventHandler selectionChanged)
		{
			var group = new StackPanel();
			spot = new Label();
			// Name resolves against the inherited DataContext, not against the selector's selected
			// item.
			Bind(spot, Label.ContentProperty, "Name", BindingMode.OneWay);
			roster = new ComboBox { DisplayMemberPath = "Name" };
			roster.SelectionChanged += selectionChanged;
			group.Children.Add(spot);
			group.Children.Add(roster);
			parent.Children.Add(group);
			return group;
		}

		/// <summary>
		/// Adds an individual player's name label and selector.
		/// </summary>
		private static StackPanel AddPerson(Panel parent, out ComboBox person, SelectionChangedEventHandler selectionChanged)
		{
			var group = new StackPanel();
			var name = new Label();
			// As with team spots, the label's Name comes from the inherited DataContext, not from
			// the selection in the combo box beside it.
			Bind(name, Label.ContentProperty, "Name", BindingMode.OneWay);
			person = new ComboBox { DisplayMemberPath = "Name" };
			person.SelectionChanged += selectionChanged;
			group.Children.Add(name);
			group.Children.Add(person);
			parent.Children.Add(group);
			return group;
		}
	}
}
