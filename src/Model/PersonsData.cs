/*
 * Models one player or individual competitor and publishes it to WPF through PropertyChanged. It
 * holds the name, team, player and keypad ids, ring-in state, font sizes fitted to the name, and
 * ten-slot screen positions. A constructor team of -1 marks an individual, whose Team then holds
 * the player id and whose spot lies on a five-wide grid; other players are placed relative to
 * their team's coordinates. Setting Name refits the font, setting KeypadId runs the app's
 * duplicate-keypad check, and setting Status refreshes the owning TeamData so the team's winner
 * color and name follow. Name and keypad changes set the dirty flag that TeamData.IsDirty
 * collects.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Model
{
    [DataContract]
    class PersonsData : INotifyPropertyChanged
    {
        #region Local Members
        //Network Local Members
        private QuizBowlMatch.ViewModel.NetworkUser _networkUser;

        //Person Internal Data
        [DataMember]
        int _playerId;

        [DataMember]
        int _keypadId = -1;
        [DataMember]
        string _name;
        [DataMember]
        int _team;
        int _refPlayerId = -1;

        [DataMember]
        int _fontSize = 20;
        [DataMember]
        int _fontSizePub = 20;
 
        //Person Position Data

        [DataMember]
        public double[] _posX = new double[10];
        [DataMember]
        public double[] _posY = new double[10];

        [DataMember]
        public double[] _pubX = new double[10];
        [DataMember]
        public double[] _pubY = new double[10];

        //Application Data
        bool OnTeam;
        /// <summary>
        /// OnTeam, PlayersPerTeam, TeamX and TeamY are not serialized; the constructor sets them,
        /// and ResetPos uses them to choose grid or team layout.
        /// </summary>
        int PlayersPerTeam;
        double TeamX;
        double TeamY;

        //Slammer Data
        string _status;
        /// <summary>
        /// Starts true; the setter re-raises this player's TeamStateColor.
        /// </summary>
        bool _allowedToRingIn = true;

        bool _isDirty;

        #endregion

        #region Events

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Published Network Properties

        /// <summary>
        /// The NetworkUser instance used for network data serialization
        /// </summary>
        public QuizBowlMatch.ViewModel.NetworkUser mNetworkUser
        {
            get { return _networkUser; }
            set
            {
                // IsConnected is derived from whether a network user is set, so it is raised here
                // too.
                _networkUser = value;
                OnPropertyChanged("NetworkUser");
                OnPropertyChanged("IsConnected");

            }
        }

        #endregion

        /// <summary>
        /// Re-raises all four position properties so bound views re-read them without any value
        /// changing.
        /// </summary>
        public void ForceUpdatePos()
        {
            OnPropertyChanged("PosX");
            OnPropertyChanged("PosY");
            OnPropertyChanged("PubX");
            OnPropertyChanged("PubY");
        }

        public PersonsCollection IndividualsData { get { return AppLogic.gInstance.Data.IndividualsData; } }

        public PersonsCollection IndividualsRosterData { get { return AppLogic.gInstance.Data.RosterData.RosterIndividuals; } }

        #region Player Coordinates
        
        public double PosY
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PosY");
            }
        }

        public double PosX
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PosX");
            }
        }

        public double PubY
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PubY");
            }
        }

        public double PubX
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PubX");
            }
        }

        #endregion
        #region Slammer Specifics

        public bool AllowedToRingIn
        {
            get { return _allowedToRingIn; }
            set
            {
                if (_allowedToRingIn == value)
                    return;
                _allowedToRingIn = value;
                OnPropertyChanged("AllowedToRingIn");
                OnPropertyChanged("TeamStateColor");
            }
        }


        #endregion

        /// <summary>
        /// Re-raises identity and label properties. PlayerIdPlus1 depends on a display setting held
        /// in app data, so it needs this nudge when that setting changes.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("PlayerId");
            OnPropertyChanged("Name");
            OnPropertyChanged("FirstLetter");
            OnPropertyChanged("PlayerIdPlus1");
        }
        
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                    return;
                _name = value;
                // Fits the font before notifying so bindings get a size that suits the new name;
                // FirstLetter is re-raised because it is taken from the name.
                CalculateSize();
                OnPropertyChanged("Name");
                OnPropertyChanged("FirstLetter");
                _isDirty = true;
            }
        }

        public string FirstLetter
        { 
            get
            {
                return _name[0].ToString();
            }
        }

        public int PlayerId
        {
            get { return _playerId; }
            set
            {
                if (_playerId == value)
                    return;
                _playerId = value;
                OnPropertyChanged("PlayerId"); 
                OnPropertyChanged("PlayerIdPlus1");
            }
        }

        /// <summary>
        /// Shows the 1-based player id when DisplayScoreboxesIndex is 0, so player id 3 shows 4;
        /// any other index shows the raw keypad id.
        /// </summary>
        public int PlayerIdPlus1
        {
            get
            {
                if (AppLogic.gInstance.Data.DisplayScoreboxesIndex == 0)
                   return PlayerId+1;
                return KeypadId;
            }
        }

        public int KeypadId
        {
            get { return _keypadId; }
            set
            {
                if (_keypadId == value)
                    return;
                _keypadId = value;
               
                // Runs the app-wide duplicate check with the new keypad number before notifying
                // and marking dirty.
                AppLogic.gInstance.CheckForSlammerDupes2(value);
                
                OnPropertyChanged("KeypadId");
                OnPropertyChanged("PlayerIdPlus1");
                _isDirty = true;
            }
        }

        public int RefPlayerId
        {
            get { return _refPlayerId; }
            set
            {
                if (_refPlayerId == value)
                    return;
                _refPlayerId = value;
                OnPropertyChanged("RefPlayerId");
            }
        }

        [DataMember]
        public int Team
        {
            get { return _team; }
            set
            {
                if (_team == value)
                    return;
                _team = value;
                OnPropertyChanged("Team");
            }
        }
        
        public string Status
        {
            get { return _status; }
            set
            {
                if (_status == value)
                    return;
                _status = value;

                // Uses the team number as an index into AppLogic's teams. The owning team's
                // Refresh re-raises WinningName and its players' labels, which read this Status.
                if (Team >= 0)
                {
                    TeamData teamData = AppLogic.gInstance.GetTeamData(Team);
                    if (teamData != null)
                        teamData.Refresh();
                }

                OnPropertyChanged("Status");
            }
        }
        
        public int FontSize
        {
            get { return _fontSize; }
            set
            {
                if (_fontSize == value)
                    return;
                _fontSize = value;
                OnPropertyChanged("FontSize");
            }
        }

        public int FontSizePub
        {
            get { return _fontSizePub; }
            set
            {
                if (_fontSizePub == value)
                    return;
                _fontSizePub = value;
                OnPropertyChanged("FontSizePub");
            }
        }


        public bool IsConnected
        {
            get { return this.mNetworkUser != null; }
        }

        public void WinnerChanged() {
            OnPropertyChanged("TeamStateColor"); 
        }

        /// <summary>
        /// A blocked player is Black whatever the status; otherwise a Status containing Winner
        /// gives LightGreen and anything else Transparent.
        /// </summary>
        public string TeamStateColor
        {
            get
            {
                if (!_allowedToRingIn)
                    return "Black";
                if (Status.Contains("Winner"))
                    return "LightGreen";

                return "Transparent";
            }
        }

        public void Clear()
        {
            Name = "Empty";
            Status = "Empty";
        }

        #region Constructors and Initialization

        /// <summary>
        /// Assignments go through the setters, so Name fits the font and KeypadId triggers the
        /// duplicate check. The final CalculateSize replaces the passed font sizes with fitted
        /// ones. Only individuals take the status argument; team players keep "Empty".
        /// </summary>
        public PersonsData(string name, int team, int playerId, int keypadId, string status, int fontSize, int pubFontSize, double teamX = 0, double teamY = 0, int playersPerTeam = 0)
        {
            Name = name;
            Status = "Empty";
            KeypadId = keypadId;
            PlayerId = playerId;
            PlayersPerTeam = playersPerTeam;
            TeamX = teamX;
            TeamY = teamY;

            // Individuals sit five per row, 160 apart across and 60 down: playerId 7 is column 2,
            // row 1, giving (-40, -40).
            if (team == -1)
            {
                OnTeam = false;
                Team = playerId;
                Status = status;
                FontSize = fontSize;
                FontSizePub = pubFontSize;

                int currentPlayer = playerId % 5;
                int plusRow = playerId / 5;
                PosX = -360 + 160 * (currentPlayer);
                PosY = -100 + 60 * (plusRow);
            }
            else
            {
                OnTeam = true;
                Team = team;
                FontSize = fontSize;
                FontSizePub = pubFontSize;

                int currentPlayer = playerId % 5;
                int plusRow = playerId / 5;
                
                // Centers the row by team size, shifting the start 44 right for each place below
                // five. With 4 players the start is -88, so player 1 sits at -8 plus teamX. Clear
                // passes 0 players per team, which gives 88. Rows are 160 apart.
                int startingPos = -132 + (4 + 1 - PlayersPerTeam) * 44;

                PosX = startingPos + currentPlayer * 80 + teamX;
                PosY = 170 + plusRow * 160 + TeamY;
            }
            PubX = PosX;
            PubY = PosY;
            CalculateSize();
        }

        // reset personal posiions
       public void ResetPos()
        {
            // Individuals recompute their grid spot from Team, which the constructor set to the
            // player id.
            if (!OnTeam)
            {
                int currentPlayer = Team % 5;
                int plusRow = Team / 5;
                PosX = -360 + 160 * (currentPlayer);
                PosY = -100 + 60 * (plusRow);
                PubX=PosX;
                PubY=PosY;
                return;
            }

            // Team players rebuild all ten slots from the matching slots of their team in
            // AppData.TeamsData, using the constructor's offsets, so the team's ResetPos must run
            // first.
            for (int i = 0; i < 10; i++)
            {
                TeamX = AppData.gInstance.TeamsData[Team]._posX[i];
                TeamY = AppData.gInstance.TeamsData[Team]._posY[i];
                int currentPlayer = PlayerId % 5;
                int plusRow = PlayerId / 5;

                int startingPos = -132 + (4 + 1 - PlayersPerTeam) * 44;

                _posX[i] = startingPos + currentPlayer * 80 + TeamX;
                _posY[i] = 170 + plusRow * 160 + TeamY;
                _pubX[i] = _posX[i];
                _pubY[i] = _posY[i];
            }
        }

        /// <summary>
        /// Writes fields directly, so no notifications are raised, font fitting and the dirty flag
        /// are skipped, and the owning team is not refreshed. Player id, keypad and positions keep
        /// their current values.
        /// </summary>
        public void CopyFrom(PersonsData data)
        {
            _networkUser = data._networkUser;
            _name = data._name;
            _team = data._team;
            _fontSize = data._fontSize;
            _fontSizePub = data._fontSizePub;
            _status = data._status;

        }

        public void ResetDefaults()
        {
            // Goes through the Status setter, so the owning team refreshes as well.
            Status = "";

          
        }

        #endregion Constructors and Initialization

        /// <summary>
        /// Only Name and KeypadId changes set this flag; TeamData.IsDirty polls it.
        /// </summary>
        public bool IsDirty()
        {
            return _isDirty;
        }

        public void ClearDirty()
        {
            _isDirty = false;
        }

        #region Methods

        // This method is called by the Set accessor of each property.
        protected void OnPropertyChanged(string name)
        {
            // Copying the delegate first keeps a concurrent unsubscribe from causing a null
            // invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        /// <summary>
        /// Starts both sizes at 24 and steps them down together until the name rendered in Arial at
        /// that size is at most 70 wide. The loop stops after trying 10, so a name that never fits
        /// ends at 9. Both sizes always finish equal.
        /// </summary>
        private void CalculateSize()
        {
            FontSize = 24;
            FontSizePub = 24;
            do
            {
                // Culture and typeface are fixed, so the measured width does not depend on the
                // machine's language settings.
                System.Windows.Media.FormattedText myFormattedText = new System.Windows.Media.FormattedText(
                    Name,
                    System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                    System.Windows.FlowDirection.LeftToRight,
                    new System.Windows.Media.Typeface("Arial"),
                    FontSize,
                    System.Windows.Media.Brushes.Black);

                if (myFormattedText.Width <= 70)
                    break;
                else
                {
                    FontSizePub--;
                    FontSize--;
                }
            }
            while (FontSize >= 10);
        }

        #endregion //Methods
    }
}
