/*
 * Keeps the mutable state of a quiz bowl match as public fields, read and written directly by
 * callers. TeamQueue pairs a team id with a player name and id, and GameState collects those
 * entries in teamsInQueue. Reset returns a subset of the fields to their starting values.
 */
using System.Collections.Generic;

namespace QuizBowlMatch
{
    /// <summary>
    /// Plain data holder whose constructor copies its three arguments into public fields without
    /// checks.
    /// </summary>
    public class TeamQueue
    {
        public int teamId;
        public string playerName;
        public int playerId;

        public TeamQueue(int _teamId, string _playerName, int _playerId)
        {
            teamId = _teamId;
            playerName = _playerName;
            playerId = _playerId;
        }
    }
    public class GameState
    {
        public int questionId;
        public int bonusPartId;
        public bool userQuestion;
        public bool isPlayingTossUp; // true if ALL active players are playing toss up, false if players are playing reading questions
        public bool hasPlayedTossup;
        public bool hasPlayedTeam;
        public bool hasPlayedBonus;
        public int potentialPoints;
        public int potentialPenalty;
        /// <summary>
        /// Passes straight through to _winningTeam with no validation, so any int, including -1,
        /// can be stored.
        /// </summary>
        public int winningTeam
        {
            get
            {
                return _winningTeam;
            }
            set
            {
                _winningTeam = value;
            }
        }
        /// <summary>
        /// Starts at -1, as do _winningTeam, controllingBonusTeam and lastBonusTeam; Reset puts
        /// only ringinTeam and winningTeam back to -1.
        /// </summary>
        public int ringinTeam = -1;
        public bool didPlayAtAll;
        public string winningPlayer;

        private int _winningTeam = -1;
        public int bonusChance;
        public int controllingBonusTeam = -1;
        public int lastBonusTeam = -1;
        public bool curAnswerRight;
        public bool lastPlayedTossup; // true if we played a toss up, false if we played a question - used for undos
        public bool show2HalfRounds;
        public bool show3PointRounds;
        public bool keepRoundTimerRunning;
        public bool keepRingInTimerRunning;
        public bool hasStarted;
        public List<int> questionsLost = new List<int>();
        public bool playingLostQuestions;
        public List<TeamQueue> teamsInQueue = new List<TeamQueue>();
        public int ringinsPerQuestion; // Number of actively "ringing in" teams
        public bool computationOn; // are computations happening right now?
        public int curComptationTime; // current computation time
        public bool deliberationStarted;
        /// <summary>
        /// Leaves isPlayingTossUp, didPlayAtAll, winningPlayer, controllingBonusTeam,
        /// lastBonusTeam, teamsInQueue, ringinsPerQuestion, computationOn, curComptationTime and
        /// deliberationStarted unchanged.
        /// </summary>
        public void Reset()
        {
            questionId = 0;
            bonusPartId = 0;
            userQuestion = false;
            hasPlayedTossup = false;
            hasPlayedTeam = false;
            hasPlayedBonus = false;
            potentialPoints = 0;
            potentialPenalty = 0;
            winningTeam = -1;
            ringinTeam = -1;
            bonusChance = 0;
            curAnswerRight = false;
            lastPlayedTossup = false;
            show2HalfRounds = false;
            show3PointRounds = false;
            keepRoundTimerRunning = false;
            hasStarted = false;
            keepRingInTimerRunning = false;
            // Clear empties the existing list rather than replacing it, so any other holder of
            // this reference also sees it empty.
            questionsLost.Clear();
            playingLostQuestions = false;

        }
    }
}
