/*
 * Holds one team's roster, name, id, ring-in and bonus state, display sizes and ten-slot screen
 * positions, and exposes them to WPF bindings through PropertyChanged. Several properties are
 * derived from state held elsewhere: TeamStateColor and WinningName read the players' Status
 * strings, TeamScore reads ScoreManager, and TeamVis reads the app's dropdown index. Any setter
 * that feeds one of these also raises the derived property's name. Dirty tracking spans two
 * levels: a Name change marks the team, IsDirty also asks every player, and ClearDirty resets
 * both. Clear builds a fresh player list, ResetPos fills default layout points by team id, and
 * Clone or the copy constructor duplicates the team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Windows;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Model
{
    /// <summary>
    /// With DataContractSerializer only members marked DataMember are written, so score,
    /// orientation, ring-in, bonus and queue state start from their defaults after loading.
    /// </summary>
    [DataContract]
    class TeamData : System.ComponentModel.INotifyPropertyChanged, ICloneable
    {
        #region Serialized Fields
        /// <summary>
        /// Can be null until Clear or the Players setter supplies a list; Refresh checks for that,
        /// the other loops over it do not.
        /// </summary>
        [DataMember]
        public TrulyObservableCollection<PersonsData> _players;

        [DataMember]
        string _name;
        [DataMember]
        int _teamId;
        
        [DataMember]
        int _refteamId = -1;

        /// <summary>
        /// Ten slots per axis; ResetPos writes the same default point into every slot and copies
        /// each slot into _pubPosX/_pubPosY.
        /// </summary>
        [DataMember]
        public double[] _posX = new double[10];
        [DataMember]
        public double[] _posY = new double[10];
        
        [DataMember]
        int _fontSize = 20;
        [DataMember]
        int _pubFontSize = 20;

        [DataMember]
        int _teamDimensions = 40;

        [DataMember]
        int _teamDimensionsPub = 40;
        #endregion

        #region Local Fields

        [DataMember]
        public double[] _pubPosX = new double[10];
        [DataMember]
        public double[] _pubPosY = new double[10];

        string _orientation;
        int _teamScore;
        Visibility _showAnswerTimer;
        string _answerTime;
        bool _isDirty;
        /// <summary>
        /// Starts true so a new team may ring in; the setter also re-raises TeamStateColor.
        /// </summary>
        bool _allowedToRingIn = true;
        bool _inBonusQuestion;
        int _queuePos;
        #endregion

        #region Events

        // The PropertyChanged event.  This is raised when any property value has changed.
        public event PropertyChangedEventHandler PropertyChanged;

        #endregion //Events

        #region Methods

        /// <summary>
        /// True when the name changed since the last ClearDirty or when any player reports its own
        /// flag; the first dirty player ends the scan.
        /// </summary>
        public bool IsDirty()
        {
            if (_isDirty)
                return true;
            foreach (PersonsData p in _players)
            {
                if (p.IsDirty())
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Clears both levels so a following IsDirty returns false until a name or keypad changes
        /// again.
        /// </summary>
        public void ClearDirty()
        {
            _isDirty = false;
            foreach (PersonsData p in _players)
                p.ClearDirty();
        }

        /// <summary>
        /// Players re-raise their own labels first, then the team re-raises properties whose values
        /// come from elsewhere (score, winner, dropdown index), so bindings re-read them.
        /// PersonsData.Status calls this on the owning team.
        /// </summary>
        public void Refresh()
        {
            if (_players != null)
            {
                foreach (PersonsData p in _players)
                {
                    p.Refresh();
                }
            }
            OnPropertyChanged("TeamScore");
            OnPropertyChanged("Players");

            OnPropertyChanged("Name");
            OnPropertyChanged("TeamId");
            OnPropertyChanged("NumTeamsDropDownIndex");
            OnPropertyChanged("WinningName");
        }

        /// <summary>
        /// Finds the team in AppLogic whose TeamId equals this one, which may be a different object
        /// such as a clone, and returns its first player whose Status contains Winner; empty text
        /// when no team matches or nobody has won.
        /// </summary>
        public string WinningName
        {
            get
            {
                int c = AppLogic.gInstance.GetNumTeams();
                for (int i=0;i<c;i++)
                {
                    TeamData team = AppLogic.gInstance.GetTeamData(i);
                    if (TeamId == team.TeamId)
                    {
                        foreach (PersonsData p in team.Players)
                        {
                            if (p.Status.Contains("Winner"))
                            {
                                return p.Name;
                            }
                        }
                    }
                }
                return "";
            }
         }

        public int NumTeamsDropDownIndex
        {
            get { return AppLogic.gInstance.Data.NumTeamsDropDownIndex; }
        }

        /// <summary>
        /// The dropdown index plus two is compared with the zero-based id, so index 0 shows ids 0
        /// and 1, and index 2 shows ids 0 through 3.
        /// </summary>
        public bool TeamVis { get { return (AppLogic.gInstance.Data.NumTeamsDropDownIndex+2) >  _teamId; } }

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

        public int PubFontSize
        {
            get { return _pubFontSize; }
            set
            {
                if (_pubFontSize == value)
                    return;
                _pubFontSize = value;
                OnPropertyChanged("PubFontSize");
            }
        }

        /// <summary>
        /// Only a real change raises Name and marks the team dirty, so assigning the same text
        /// leaves IsDirty unchanged.
        /// </summary>
        [DataMember]
        public string Name
        {
            get { return _name; }
            set
            {
                if (_name == value)
                    return;
                _name = value;
                OnPropertyChanged("Name");
                _isDirty = true;
            }
        }

        /// <summary>
        /// Uses the zero-based id, so team 0 reads "Team 0", while Clear names that team "Team 1".
        /// </summary>
        public string TeamIdName
        {
            get { return "Team " + TeamId.ToString(); }
        }

        public List<TeamData> RosterTeams { get { return AppLogic.gInstance.Data.RosterData.RosterTeamData; } }

        #region Team Coordinates

        [DataMember]
        public double PosX
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PosX");
            }
        }

        [DataMember]
        public double PosY
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PosY");
            }
        }

        public double PubPosX
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PubPosX");
            }
        }

        public double PubPosY
        {
            get { return 0; }
            set
            {
                OnPropertyChanged("PubPosY");
            }
        }
        #endregion

        /// <summary>
        /// TeamColor, TeamVis, ResetPos and the score lookup all depend on this id, but the setter
        /// raises only TeamId.
        /// </summary>
        public int TeamId
        {
            get { return _teamId; }
            set
            {
                if (_teamId == value)
                    return;
                _teamId = value;
                OnPropertyChanged("TeamId");
            }
        }

        public int RefTeamId
        {
            get { return _refteamId; }
            set
            {
                if (_refteamId == value)
                    return;
                _refteamId = value;
                OnPropertyChanged("RefTeamId");
            }
        }

        public int TeamDimensions
        {
            get { return _teamDimensions; }
            set
            {
                if (_teamDimensions == value)
                    return;
                _teamDimensions = value;
                OnPropertyChanged("TeamDimensions");
            }
        }

        public int TeamDimensionsPub
        {
            get { return _teamDimensionsPub; }
            set
            {
                if (_teamDimensionsPub == value)
                    return;
                _teamDimensionsPub = value;
                OnPropertyChanged("TeamDimensionsPub");
            }
        }

        public Visibility ShowAnswerTimer
        {
            get { return _showAnswerTimer; }
            set
            {
                if (_showAnswerTimer == value)
                    return;
                _showAnswerTimer = value;
                OnPropertyChanged("ShowAnswerTimer");
            }
        }

        public string AnswerTime
        {
            get { return _answerTime; }
            set
            {
                if (_answerTime == value)
                    return;
                _answerTime = value;
                OnPropertyChanged("AnswerTime");
            }
        }

        /// <summary>
        /// Read from ScoreManager by team id on every get; bindings pick up a new score only after
        /// a TeamScore notification from the setter, Refresh or RefreshTeamScore.
        /// </summary>
        public int TeamScore
        {
            get { return ScoreManager.Instance.GetTeamScore(_teamId); }
            set
            {
                if (_teamScore == value)
                    return;
                _teamScore = value;
                OnPropertyChanged("TeamScore");
            }
        }

        /// <summary>
        /// Ids 0 to 5 get distinct names, 6 to 8 reuse Blue, Red and Green, and every other id,
        /// negative ones included, falls through to Yellow. TeamStateColor returns these names.
        /// </summary>
        public string TeamColor
        {
            get
            {
                if (_teamId == 0)
                    return "Blue"; 
                if(_teamId == 1)
                    return "Red"; 
                if(_teamId == 2)
                    return "Green"; 
                if(_teamId == 3)
                    return "Yellow";
                if(_teamId == 4)
                    return "Orange"; 
                if(_teamId == 5)
                    return "Purple"; 
                if(_teamId == 6)
                    return "Blue"; 
                if(_teamId == 7)
                    return "Red"; 
                if(_teamId == 8)
                    return "Green"; 
                return "Yellow"; 
            }
        }

        public void RefreshTeamScore()
        {
            OnPropertyChanged("TeamScore");
        }
        
        public TrulyObservableCollection<PersonsData> Players
        {
            get { return _players; }
            set
            {
                if (ReferenceEquals(_players, value))
                    return;
                _players = value;
                OnPropertyChanged("Players");
            }
        }

        
        public string Orientation
        {
            get { return _orientation; }
            set
            {
                if (_orientation == value)
                    return;
                _orientation = value;
                OnPropertyChanged("Orientation");
            }
        }

        /// <summary>
        /// Lets outside code re-raise TeamStateColor, which reads player Status values that the
        /// team does not watch.
        /// </summary>
        public void WinnerChanged()
        { 
            OnPropertyChanged("TeamStateColor"); 
        }

        public void OnProChange() { OnPropertyChanged("TeamProHeight"); }

        /// <summary>
        /// 100 in pro mode and 1 otherwise; OnProChange raises it because AppLogic.IsPro is not
        /// observed here.
        /// </summary>
        public int TeamProHeight
        {
            get
            {
                if (AppLogic.IsPro)
                    return 100;
                return 1;
            }
        }

        /// <summary>
        /// Checks in priority order: a blocked team is Black even during a bonus or with a winner;
        /// a bonus question or any player whose Status contains Winner shows the team color;
        /// otherwise Transparent. Example: team 1 allowed to ring in with a winning player shows
        /// Red.
        /// </summary>
        public string TeamStateColor
        {
            get
            {
                if (!_allowedToRingIn)
                    return "Black";
                if (_inBonusQuestion)
                    return TeamColor;
                foreach (PersonsData p in Players)
                {
                    if (p.Status.Contains("Winner"))
                        return TeamColor;
                }
                return "Transparent";
            }
        }

        public bool AllowedToRingIn
        {
            get { return _allowedToRingIn; }
            set
            {
                if (_allowedToRingIn == value)
                    return;
                _allowedToRingIn = value;
                OnPropertyChanged("AllowedToRingIn");
                // TeamStateColor checks this flag first, so it must be re-raised with it.
                OnPropertyChanged("TeamStateColor");
            }
        }

        public bool InBonusQuestion
        {
            get { return _inBonusQuestion; }
            set
            {
                if (_inBonusQuestion == value)
                    return;
                _inBonusQuestion = value;
                OnPropertyChanged("InBonusQuestion");
                // Also raises TeamStateColor, since a bonus question alone switches it to the team
                // color.
                OnPropertyChanged("TeamStateColor");
            }
        }

        public int QueuePos
        {
            get { return _queuePos; }
            set
            {
                if (_queuePos == value)
                    return;
                _queuePos = value;
                OnPropertyChanged("QueuePos");
            }
        }

        #endregion

        #region Ctor

        /// <summary>
        /// Values go through the setters, so the new team starts dirty when the name is not null.
        /// Players stays null until Clear or the Players setter provides a list.
        /// </summary>
        public TeamData(string name, int id, int refTeamId, int fontSize, int pubFontSize, int numTeams = 0)
        {
            Name = name;
            TeamId = id;
            FontSize = fontSize;
            PubFontSize = pubFontSize;
            RefTeamId = refTeamId;
        }

        /// <summary>
        /// The new collection holds the same PersonsData objects, so editing a player shows in both
        /// teams while adding or removing players does not. Name goes through its setter, so the
        /// copy starts dirty whenever the source name is not null. RefTeamId is written straight to
        /// the field. TeamScore is read from ScoreManager at copy time.
        /// </summary>
        public TeamData(TeamData dataToCopy)
        {
            PersonsData[] players = new PersonsData[dataToCopy.Players.Count];
            dataToCopy.Players.CopyTo(players, 0);
            Players = new TrulyObservableCollection<PersonsData>(players);
            Name = dataToCopy.Name;
            
            TeamId = dataToCopy.TeamId;
            _refteamId = dataToCopy.RefTeamId;

            FontSize = dataToCopy.FontSize;
            PubFontSize = dataToCopy.PubFontSize;

            TeamDimensions = dataToCopy.TeamDimensions;
            TeamDimensionsPub = dataToCopy.TeamDimensionsPub;

            _posX = (double[])dataToCopy._posX.Clone();
            _posY = (double[])dataToCopy._posY.Clone();
            _pubPosX = (double[])dataToCopy._pubPosX.Clone();
            _pubPosY = (double[])dataToCopy._pubPosY.Clone();

            AllowedToRingIn = dataToCopy.AllowedToRingIn;
            InBonusQuestion = dataToCopy.InBonusQuestion;

            Orientation = dataToCopy.Orientation;
            TeamScore = dataToCopy.TeamScore;

            ShowAnswerTimer = dataToCopy.ShowAnswerTimer;
            AnswerTime  = dataToCopy.AnswerTime ;

            QueuePos = dataToCopy.QueuePos;
        }

        /// <summary>
        /// DataContractSerializer skips the field initializers, so a loaded team is set free to ring
        /// in here, as a new team is.
        /// </summary>
        [OnDeserializing]
        void OnDeserializing(StreamingContext context)
        {
            _allowedToRingIn = true;
        }

        /// <summary>
        /// For team ids 0 to 5, writes one fixed point into all ten slots, e.g. team 2 gets (-329,
        /// -44) in every slot. Other ids keep whatever the slots held, and those values are still
        /// mirrored. PersonsData.ResetPos reads these slots from the team in AppData.TeamsData, so
        /// reset the team before its players.
        /// </summary>
        public void ResetPos()
        {
            for (int i = 0; i < 10; i++)
            {
                switch (TeamId)
                {
                    case 0:
                        {
                            _posX[i] = -660;
                            _posY[i] = -172;
                            break;
                        }
                    case 1:
                        {
                            _posX[i] = 462;
                            _posY[i] = -172;
                            break;
                        }
                    case 2:
                        {
                            _posX[i] = -329;
                            _posY[i] = -44;
                            break;
                        }
                    case 3:
                        {
                            _posX[i] = 71;
                            _posY[i] = -44;
                            break;
                        }

                    case 4:
                        {
                            _posX[i] = -668;
                            _posY[i] = 140;
                            break;
                        }
                    case 5:
                        {
                            _posX[i] = 540;
                            _posY[i] = 140;
                            break;
                        }
                }
                _pubPosX[i] = _posX[i];
                _pubPosY[i] = _posY[i];
            }
          

            switch (TeamId)
            {
                case 0:
                    {
                        PosX=-660;
                        PosY=-172;
                        break;
                    }
                case 1:
                    {
                        PosX = 462;
                        PosY = -172;
                        break;
                    }
                case 2:
                    {
                        PosX = -329;
                        PosY = -44;
                        break;
                    }
                case 3:
                    {
                        PosX = 71;
                        PosY = -44;
                        break;
                    }


                case 4:
                      {
                          PosX = -668;
                          PosY = 140;
                          break;
                      }
                case 5:
                      {
                          PosX = 540;
                          PosY = 140;
                          break;
                      }
            }
            PubPosX = PosX;
            PubPosY = PosY;
        }

        public void ResetDefaults()
        {

        }
        #endregion

        #region Methods

        // This method is called by the Set accessor of each property.
        protected void OnPropertyChanged(string name)
        {
            // Copies the delegate first so that a handler removed on another thread between the
            // check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        // Set all the item of this team to empty thereby removing all completed/ongoing member
        // registrations
        public void Clear(int numPlayers)
        {
            // Names the team from 1, so id 2 becomes "Team 3". The list is replaced rather than
            // emptied, so bindings hear the Players change and the old players are dropped.
            Name = "Team " + (this.TeamId + 1);
            Players = new TrulyObservableCollection<PersonsData>();
            for (int i = 0; i < numPlayers; i++)
            {
                // Each player gets a 1-based name, player id i and keypad id TeamId*numPlayers+i,
                // unique across teams of equal size: with 4 players, team 2 gets keypads 8 to 11.
                // Team offsets and players-per-team are passed as 0.
                Players.Add(new PersonsData("Player " + (i + 1),
                    TeamId, i, TeamId * numPlayers + i, "", 8, 8, 0,0,0));
            }
        }

        #endregion //Methods

        #region ICloneable Members

        /// <summary>
        /// Uses the copy constructor, so the clone shares its PersonsData objects with this team.
        /// </summary>
        public object Clone()
        {
            return new TeamData(this);
        }

        #endregion
    }
}
