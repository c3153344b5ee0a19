/*
 * Keeps the running score of a quiz match. ScoreManager holds teams indexed by list position. Each
 * ScoreTeams holds players keyed by name, plus bonus-part results, team bonuses and penalties
 * keyed by question id. Each ScorePlayer holds one toss-up record per question. ScoreManager's
 * writers grow the team list so any non-negative team index can be written, then forward to the
 * team, which creates a missing player by name. Totals are summed on every call from the stored
 * records, so overwriting or removing a record changes the total at once. A team's OnScoreChanged
 * is subscribed by ScoreManager when it creates the team and relayed through its own
 * OnScoreChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuizBowlMatch.Model
{
    /// <summary>
    /// Result of one bonus part: the points for part bonusPartId of the bonus on question
    /// bonusQuestionId. AddBonus overwrites an existing pair, so each pair has one record when
    /// filled through it.
    /// </summary>
    class ScoreBonus
    {
        public int bonusQuestionId;
        public int bonusPartId;
        public int score;
    }

    /// <summary>
    /// Team-level points tied to a question rather than to a player. AddTeamBonus keeps one record
    /// per questionId.
    /// </summary>
    class ScoreTeamBonus
    {
        public int questionId;
        public int score;
    }

    /// <summary>
    /// A player's record for one toss-up. When buzzedIn is false, the player heard the question
    /// (AddBeginQuestion). AddQuestion sets it true together with the points.
    /// </summary>
    class ScoreQuestion
    {
        public bool buzzedIn = false;
        public int questionId;
        public int score;
    }

    /// <summary>
    /// GetTotalScore adds negScore as-is, so a deduction only lowers the total when it is stored as
    /// a negative number.
    /// </summary>
    class ScorePenalty
    {
        public int questionId;
        public int negScore;
    }

    /// <summary>
    /// Marks a question id as played at match level. GetNumQuestions derives its count from these
    /// ids.
    /// </summary>
    class GenericQuestion
    {
        public int questionId;
    }

    class ScorePlayer
    {
        /// <summary>
        /// AddBeginQuestion and AddQuestion both look a question up before adding, so this list
        /// holds at most one record per question id.
        /// </summary>
        List<ScoreQuestion> mQuestions = new List<ScoreQuestion>();

        public string mName;

        /// <summary>
        /// Counts every record's score whatever its buzzedIn flag. A heard-only record adds its
        /// score field, which stays 0 unless AddQuestion set it earlier.
        /// </summary>
        public int GetTotalScore()
        {
            int playerScore = 0;

            foreach (ScoreQuestion question in mQuestions)
            {
                playerScore += question.score;
            }

            return playerScore;
        }

        /// <summary>
        /// Walks backward so that RemoveAt does not shift items that are still unvisited. Every
        /// record with the id is removed.
        /// </summary>
        public void RemoveQuestion(int questionId)
        {
            for (int loop = mQuestions.Count - 1; loop >= 0; loop--)
            {
                if (mQuestions[loop].questionId == questionId)
                {
                    mQuestions.RemoveAt(loop);
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first match, or null. Callers use null to decide whether
        /// to create a record.
        /// </summary>
        ScoreQuestion FindQuestionById(int questionId)
        {
            foreach (ScoreQuestion question in mQuestions)
            {
                if (question.questionId == questionId)
                {
                    return question;
                }
            }

            return null;
        }

        /// <summary>
        /// Marks the question as heard. An existing record keeps its score but has buzzedIn
        /// cleared.
        /// </summary>
        public void AddBeginQuestion(int questionId)
        {
            ScoreQuestion question = FindQuestionById(questionId);

            if (question == null)
            {
                question = new ScoreQuestion();
                question.questionId = questionId;
                mQuestions.Add(question);
            }

            question.buzzedIn = false;
        }

        /// <summary>
        /// Creates the record or overwrites it: points replace the old value rather than adding to
        /// it. AddQuestion(3, 10) followed by AddQuestion(3, -5) leaves -5 for question 3.
        /// </summary>
        public void AddQuestion(int questionId, int points)
        {
            ScoreQuestion question = FindQuestionById(questionId);

            if (question == null)
            {
                question = new ScoreQuestion();
                question.questionId = questionId;
                mQuestions.Add(question);
            }

            question.score = points;
            question.buzzedIn = true;
        }

        /// <summary>
        /// Returns the highest question id among the records, or -1 when there are none.
        /// </summary>
        public int GetMaxQuestionId()
        {
            int maxQuestionId = -1;

            foreach (ScoreQuestion question in mQuestions)
            {
                int questionId = question.questionId;

                if (questionId > maxQuestionId)
                {
                    maxQuestionId = questionId;
                }
            }

            return maxQuestionId;
        }

        /// <summary>
        /// Appends each record's score that is not already present, which builds a distinct list in
        /// order of first appearance. Heard-only records contribute 0 unless a score was set.
        /// </summary>
        public void UpdatePossiblePointValues(ref List<int> pointValues)
        {
            foreach (ScoreQuestion question in mQuestions)
            {
                int score = question.score;

                if(pointValues.Contains(score) == false)
                {
                    pointValues.Add(score);
                }
            }
        }

        /// <summary>
        /// Returns 0 both when no record exists and when the stored score is 0. WasQuestionHeard
        /// and WasQuestionPlayed tell these cases apart.
        /// </summary>
        public int GetQuestionScore(int questionId)
        {
            foreach (ScoreQuestion question in mQuestions)
            {
                if (question.questionId == questionId)
                {
                    return question.score;
                }
            }

            return 0;
        }

        /// <summary>
        /// True only for a record whose buzzedIn flag is set, which means AddQuestion was the last
        /// writer.
        /// </summary>
        public bool WasQuestionPlayed(int questionId)
        {
            foreach (ScoreQuestion question in mQuestions)
            {
                if (question.questionId == questionId && question.buzzedIn)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True for any record with the id, whether or not the player buzzed in.
        /// </summary>
        public bool WasQuestionHeard(int questionId)
        {
            foreach (ScoreQuestion question in mQuestions)
            {
                if (question.questionId == questionId)
                {
                    return true;
                }
            }

            return false;
        }
    }

    /// <summary>
    /// One team's score state. The total is mInitScore + mModScore plus the sum of bonus parts,
    /// team bonuses, penalties and player totals.
    /// </summary>
    class ScoreTeams
    {
        /// <summary>
        /// Keyed by the pair (bonusQuestionId, bonusPartId). GetMaxBonusQuestionId and
        /// GetMaxBonusPartId scan it for the highest ids.
        /// </summary>
        public List<ScoreBonus> mBonuses = new List<ScoreBonus>();
        List<ScoreTeamBonus> mScoreTeamBonus = new List<ScoreTeamBonus>();
        List<ScorePenalty> mScorePenalties = new List<ScorePenalty>();
        public List<ScorePlayer> mPlayers = new List<ScorePlayer>();

        /// <summary>
        /// mInitScore is a starting score that SetInitScore replaces. mModScore is a cumulative
        /// adjustment that SetModScore adds to.
        /// </summary>
        public int mInitScore = 0;
        public int mModScore = 0;

        /// <summary>
        /// Raised after AddQuestion, AddTeamBonus, AddTeamNegative and AddBonus. It is not raised
        /// by SetInitScore, SetModScore, AddBeginQuestion, AddPlayer, ClearBonus or RemoveQuestion.
        /// </summary>
        public Action OnScoreChanged;

        public void SetInitScore(int score)
        {
            mInitScore = score;
        }

        public int GetInitScore()
        {
            return mInitScore;    
        }

        /// <summary>
        /// Adds to the stored adjustment instead of replacing it: SetModScore(5) followed by
        /// SetModScore(-2) leaves 3.
        /// </summary>
        public void SetModScore(int score)
        {
            mModScore += score;
        }

        public int GetModScore()
        {
            return mModScore;
        }

        /// <summary>
        /// Recomputed on each call. Example: init 0, mod 5, one bonus part of 10, a penalty of -5
        /// and players with 20 and 15 give 10 - 5 + 35 = 40, plus 0 + 5, which is 45.
        /// </summary>
        public int GetTotalScore()
        {   
            int score = 0;

            foreach (ScoreBonus bonus in mBonuses)
            {
                score += bonus.score;
            }

            foreach (ScoreTeamBonus bonus in mScoreTeamBonus)
            {               
                score += bonus.score;
            }

            foreach (ScorePenalty neg in mScorePenalties)
            {
                score += neg.negScore;
            }

            foreach (ScorePlayer player in mPlayers)
            {
                score += player.GetTotalScore();
            }

            return mInitScore + mModScore + score;
        }

        /// <summary>
        /// Deletes every record of the question across players, bonus parts, team bonuses and
        /// penalties. Players stay in mPlayers even if this leaves them with no records, so player
        /// indexes do not shift.
        /// </summary>
        public void RemoveQuestion(int questionId)
        {
            foreach (ScorePlayer player in mPlayers)
            {
                player.RemoveQuestion(questionId);
            }

            // Backward loop so that RemoveAt keeps the indexes of unvisited bonuses valid.
            for (int loop = mBonuses.Count - 1; loop >= 0; loop--)
            {
                if (mBonuses[loop].bonusQuestionId == questionId)
                {
                    mBonuses.RemoveAt(loop);
                }
            }

            mScoreTeamBonus.RemoveAll(bonus => bonus.questionId == questionId);
            mScorePenalties.RemoveAll(neg => neg.questionId == questionId);
        }

        /// <summary>
        /// Finds or creates the player by exact name. The player's AddQuestion then overwrites any
        /// score for this question.
        /// </summary>
        public void AddQuestion(int questionId, string playerName, int points)
        {
            ScorePlayer player = FindPlayerByName(playerName);

            if (player == null)
            {
                player = new ScorePlayer();
                player.mName = playerName;
                mPlayers.Add(player);
            }

            player.AddQuestion(questionId, points);

            if (OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// String == compares ordinally and is case-sensitive, so "Ann" and "ann" are two players.
        /// </summary>
        public ScorePlayer FindPlayerByName(string name)
        {
            foreach (ScorePlayer player in mPlayers)
            {
                if (player.mName == name)
                {
                    return player;
                }
            }

            return null;
        }

        /// <summary>
        /// Upserts by questionId: an existing record gets the new score, otherwise one is appended.
        /// Either way the event fires once. The parameter order is (score, questionId), and
        /// ScoreManager.AddTeamBonus swaps its arguments to match.
        /// </summary>
        public void AddTeamBonus(int score, int questionId)
        {
            foreach (ScoreTeamBonus teamBonus in mScoreTeamBonus)
            {
                if (teamBonus.questionId == questionId)
                {
                    teamBonus.score = score;
                    if (OnScoreChanged != null)
                    {
                        OnScoreChanged();
                    }
                    return;
                }
            }

            ScoreTeamBonus bonus = new ScoreTeamBonus();
            bonus.questionId = questionId;
            bonus.score = score;

            mScoreTeamBonus.Add(bonus);

            if(OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// Same upsert pattern as AddTeamBonus. The value is stored unchanged, so its sign decides
        /// its effect on the total.
        /// </summary>
        public void AddTeamNegative(int negScore, int questionId)
        {
            foreach (ScorePenalty teamPenalty in mScorePenalties)
            {
                if (teamPenalty.questionId == questionId)
                {
                    teamPenalty.negScore = negScore;
                    if (OnScoreChanged != null)
                    {
                        OnScoreChanged();
                    }
                    return;
                }
            }

            ScorePenalty penalty = new ScorePenalty();
            penalty.questionId = questionId;
            penalty.negScore = negScore;

            mScorePenalties.Add(penalty);

            if (OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// Removes every part of the bonus on this question and raises no event. Iterating backward
        /// keeps the indexes valid while items are removed.
        /// </summary>
        public void ClearBonus(int questionId)
        {
            for (int loop = mBonuses.Count - 1; loop >= 0; loop--)
            {
                ScoreBonus bonus = mBonuses[loop];

                if (bonus.bonusQuestionId == questionId)
                {
                    mBonuses.Remove(bonus);
                }
            }
        }

        /// <summary>
        /// Upserts by (questionId, bonusId). AddBonus(4, 1, 10) followed by AddBonus(4, 1, 0)
        /// leaves one record scoring 0, and WasTeamGivenBonusPartQuestion(4, 1) stays true.
        /// </summary>
        public void AddBonus(int questionId, int bonusId, int points)
        {
            foreach (ScoreBonus bonus in mBonuses)
            {
                if(bonus.bonusQuestionId == questionId && bonus.bonusPartId == bonusId)
                {
                    bonus.score = points;
                    if (OnScoreChanged != null)
                    {
                        OnScoreChanged();
                    }
                    return;
                }
            }

            ScoreBonus scoreBonus = new ScoreBonus();
            scoreBonus.bonusQuestionId = questionId;
            scoreBonus.bonusPartId = bonusId;
            scoreBonus.score = points;

            mBonuses.Add(scoreBonus);

            if (OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// playerId is a position in mPlayers, which is the order in which players were first
        /// added. Returns "" when playerId is past the end.
        /// </summary>
        public string GetPlayerName(int playerId)
        {
            if(mPlayers.Count <= playerId) { return ""; }

            return mPlayers[playerId].mName;
        }

        public int GetNumPlayers()
        {
            return mPlayers.Count;
        }

        /// <summary>
        /// Unlike ScorePlayer.GetMaxQuestionId, this adds one. Records up to id 7 give 8, and a
        /// team with no records gives 0.
        /// </summary>
        public int GetMaxQuestionId()
        {
            int maxQuestionId = -1;

            foreach (ScorePlayer player in mPlayers)
            {
                int questionId = player.GetMaxQuestionId();

                if(questionId > maxQuestionId)
                {
                    maxQuestionId = questionId;
                }
            }

            return maxQuestionId + 1;
        }

        /// <summary>
        /// Returns the raw highest id, or -1 when there are no bonuses.
        /// ScoreManager.GetMaxBonusQuestions adds the one.
        /// </summary>
        public int GetMaxBonusQuestionId()
        {
            int maxBonusQuestionId = -1;

            foreach (ScoreBonus bonus in mBonuses)
            {
                if(bonus.bonusQuestionId > maxBonusQuestionId)
                {
                    maxBonusQuestionId = bonus.bonusQuestionId;
                }
            }

            return maxBonusQuestionId;
        }

        /// <summary>
        /// Takes the highest part id over all bonuses, whatever question they belong to, or -1 when
        /// there are none.
        /// </summary>
        public int GetMaxBonusPartId()
        {
            int maxPartid = -1;

            foreach (ScoreBonus bonus in mBonuses)
            {
                if (bonus.bonusPartId > maxPartid)
                {
                    maxPartid = bonus.bonusPartId;
                }
            }

            return maxPartid;
        }

        /// <summary>
        /// Lets each player append its distinct scores to the shared list, so values already added
        /// by earlier players are not repeated.
        /// </summary>
        public void UpdatePossiblePointValues(ref List<int> pointValues)
        {
            foreach (ScorePlayer player in mPlayers)
            {
                player.UpdatePossiblePointValues(ref pointValues);
            }
        }

        /// <summary>
        /// Creates the player if missing, then marks the question as heard. Raises no event.
        /// </summary>
        public void AddBeginQuestion(int questionId, string playerName)
        {
            ScorePlayer player = FindPlayerByName(playerName);

            if (player == null)
            {
                player = new ScorePlayer();
                player.mName = playerName;
                mPlayers.Add(player);
            }

            player.AddBeginQuestion(questionId);
        }

        /// <summary>
        /// Registers a player with no records. A name that already exists is ignored, so the first
        /// call fixes that player's index.
        /// </summary>
        public void AddPlayer(string playerName)
        {
            ScorePlayer player = FindPlayerByName(playerName);

            if (player == null)
            {
                player = new ScorePlayer();
                player.mName = playerName;
                mPlayers.Add(player);
            }
        }

        /// <summary>
        /// Out-of-range playerId yields false here and in WasPlayerQuestionHeard, and 0 in
        /// GetPlayerQuestionScore.
        /// </summary>
        public bool WasPlayerQuestionPlayed(int playerId, int questionId)
        {
            if (mPlayers.Count <= playerId) { return false; }

            return mPlayers[playerId].WasQuestionPlayed(questionId);
        }

        public bool WasPlayerQuestionHeard(int playerId, int questionId)
        {
            if (mPlayers.Count <= playerId) { return false; }

            return mPlayers[playerId].WasQuestionHeard(questionId);
        }

        public int GetPlayerQuestionScore(int playerId, int questionId)
        {
            if (mPlayers.Count <= playerId) { return 0; }

            return mPlayers[playerId].GetQuestionScore(questionId);
        }

        /// <summary>
        /// Returns 0 both for a missing part and for a part scored 0. WasTeamGivenBonusPartQuestion
        /// tells these apart.
        /// </summary>
        public int GetBonusQuestionScore(int questionId, int bonusId)
        {
            foreach (ScoreBonus bonus in mBonuses)
            {
                if(bonus.bonusQuestionId == questionId && bonus.bonusPartId == bonusId)
                {
                    return bonus.score;
                }
            }

            return 0;
        }

        public bool WasTeamGivenBonusPartQuestion(int questionId, int bonusId)
        {
            foreach (ScoreBonus bonus in mBonuses)
            {
                if (bonus.bonusQuestionId == questionId && bonus.bonusPartId == bonusId)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True if AddTeamBonus stored any record for the question, including one with score 0.
        /// </summary>
        public bool IsTeamBonusQuestion(int questionId)
        {
            foreach (ScoreTeamBonus teamBonus in mScoreTeamBonus)
            {
                if (teamBonus.questionId == questionId)
                {
                    return true;
                }
            }

            return false;
        }

        public int GetTeamBonusQuestionScore(int questionId)
        {
            foreach (ScoreTeamBonus teamBonus in mScoreTeamBonus)
            {
                if (teamBonus.questionId == questionId)
                {
                    return teamBonus.score;
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// Match-level entry point. It maps team indexes to ScoreTeams, creates teams on demand and
    /// relays their score events.
    /// </summary>
    class ScoreManager
    {
        /// <summary>
        /// The constructor assigns this field, so it refers to the most recently constructed
        /// instance.
        /// </summary>
        public static ScoreManager Instance;
        
        /// <summary>
        /// A team's index is its list position. Writing to team 2 first also creates empty teams 0
        /// and 1.
        /// </summary>
        List<ScoreTeams> mTeams = new List<ScoreTeams>();
        /// <summary>
        /// Within this class only AddBonus adds entries, through AddQuestionPlayed. Toss-up writes
        /// do not add entries.
        /// </summary>
        List<GenericQuestion> mQuestions = new List<GenericQuestion>();

        public Action OnScoreChanged;

        public ScoreManager()
        {
            Instance = this;
        }

        /// <summary>
        /// Replaces both lists and raises no event. Teams created later are subscribed again when
        /// the writers grow the list.
        /// </summary>
        public void Clear()
        {
            mTeams = new List<ScoreTeams>();
            mQuestions = new List<GenericQuestion>();
        }

        /// <summary>
        /// Compares every team's total with the first team's total. Totals 30, 30, 20 give false.
        /// With zero or one team the loop finds no difference, so the result is true.
        /// </summary>
        public bool IsTied()
        {
            bool isTied = true;

            int score = 0;
            int loop = 0;
            foreach (ScoreTeams team in mTeams)
            {
                if(loop == 0)
                {
                     score = team.GetTotalScore();
                }

                if (team.GetTotalScore() != score)
                {
                    isTied = false;
                }
                loop++;
            }
            return isTied;
        }

        public void AddPlayer(int teamId, string name) 
        {
            // Each team is subscribed once, at creation, so the relay covers every team in the
            // list. The same growth loop is repeated in every writer below.
            while (mTeams.Count <= teamId)
            {
                ScoreTeams team = new ScoreTeams();

                team.OnScoreChanged += OnTeamScored;

                mTeams.Add(team);
            }
            
            mTeams[teamId].AddPlayer(name);
        }

        /// <summary>
        /// Returns only the player's toss-up total. Team bonuses and penalties are not included. A
        /// missing team or player gives 0.
        /// </summary>
        public int GetPlayerScore(int teamId, string name)
        {
            if(mTeams.Count <= teamId) { return 0; }

            ScorePlayer player = mTeams[teamId].FindPlayerByName(name);

            if (player == null)
            {
                return 0;
            }

            return player.GetTotalScore();
        }

        public string GetPlayerName(int teamId, int playerId)
        {
            if (mTeams.Count <= teamId) { return ""; }

            return mTeams[teamId].GetPlayerName(playerId);
        }

        public int GetTeamScore(int teamId)
        {
            if (mTeams.Count <= teamId) { return 0; }

            return mTeams[teamId].GetTotalScore();
        }

        /// <summary>
        /// Grows the team list like the other writers. The team's AddBeginQuestion raises no score
        /// event.
        /// </summary>
        public void AddPlayerBeginQuestion(int teamId, int questionId, string playerName) 
        {
            if (mTeams.Count <= teamId)
            {
                while (mTeams.Count <= teamId)
                {
                    ScoreTeams team = new ScoreTeams();

                    team.OnScoreChanged += OnTeamScored;

                    mTeams.Add(team);
                }
            }
            
            mTeams[teamId].AddBeginQuestion(questionId, playerName);
        }

        /// <summary>
        /// Relays a team's OnScoreChanged to this manager's subscribers.
        /// </summary>
        void OnTeamScored()
        {
            if (OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// True when any player on any team has any record for the question, heard-only records
        /// included.
        /// </summary>
        public bool IsTossUpPlayed(int questionId)
        {
            foreach (ScoreTeams team in mTeams)
            {
                foreach (ScorePlayer player in team.mPlayers)
                {
                    if (player.WasQuestionHeard(questionId))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Adds the id only if it is absent, so repeated calls keep one entry.
        /// </summary>
        public void AddQuestionPlayed(int questionId)
        {
            foreach (GenericQuestion question in mQuestions)
            {
                if(question.questionId == questionId)
                {
                    return;
                }
            }

            GenericQuestion q = new GenericQuestion();
            q.questionId = questionId;

            mQuestions.Add(q);
        }

        /// <summary>
        /// The team overwrites the player's score for this question and then raises its event,
        /// which reaches OnScoreChanged through OnTeamScored.
        /// </summary>
        public void AddPlayerQuestion(int teamId, int questionId, string playerName, int points)
        {
            if (mTeams.Count <= teamId)
            {
                while (mTeams.Count <= teamId)
                {
                    ScoreTeams team = new ScoreTeams();

                    team.OnScoreChanged += OnTeamScored;

                    mTeams.Add(team);
                }
            }

            mTeams[teamId].AddQuestion(questionId, playerName, points);
        }

        /// <summary>
        /// Records the question as played before growing the team list, so GetNumQuestions reflects
        /// bonus questions even for a team that was just created.
        /// </summary>
        public void AddBonus(int teamId, int questionId, int bonusId, int points)
        {
            AddQuestionPlayed(questionId);

            if (mTeams.Count <= teamId)
            {
                while (mTeams.Count <= teamId)
                {
                    ScoreTeams team = new ScoreTeams();

                    team.OnScoreChanged += OnTeamScored;

                    mTeams.Add(team);
                }
            }

            mTeams[teamId].AddBonus(questionId, bonusId, points);
        }

        /// <summary>
        /// Clears the bonus parts of the question on every team. Raises no event.
        /// </summary>
        public void ClearBonus(int questionId)
        {
            foreach (ScoreTeams team in mTeams)
            {
                team.ClearBonus(questionId);
            }
        }

        /// <summary>
        /// Removes the question from every team and from the played list. Raises no event.
        /// </summary>
        public void RemoveQuestion(int questionId)
        {
            foreach (ScoreTeams team in mTeams)
            {
                team.RemoveQuestion(questionId);
            }

            for (int loop = mQuestions.Count - 1; loop >= 0; loop--)
            {
                if (mQuestions[loop].questionId == questionId)
                {
                    mQuestions.RemoveAt(loop);
                }
            }
        }

        /// <summary>
        /// These readers return 0 or false for a team index past the end, the same as for an
        /// existing team with no matching record.
        /// </summary>
        public int GetTeamBonusQuestionScore(int teamId, int questionId)
        {
            if(mTeams.Count <= teamId) { return 0; }

            return mTeams[teamId].GetTeamBonusQuestionScore(questionId);
        }

        public bool IsTeamBonusQuestion(int teamId, int questionId)
        {
            if (mTeams.Count <= teamId) { return false; }

            return mTeams[teamId].IsTeamBonusQuestion(questionId);
        }

        public int GetBonusQuestionScore(int teamId, int questionId, int bonusId)
        {
            if (mTeams.Count <= teamId) { return 0; }

            return mTeams[teamId].GetBonusQuestionScore(questionId, bonusId);
        }

        public bool WasTeamGivenBonusPartQuestion(int teamId, int questionId, int bonusId)
        {
            if (mTeams.Count <= teamId) { return false; }

            return mTeams[teamId].WasTeamGivenBonusPartQuestion(questionId, bonusId);
        }

        public bool WasPlayerQuestionPlayed(int teamId, int playerId, int questionId)
        {
            if (mTeams.Count <= teamId) { return false; }

            return mTeams[teamId].WasPlayerQuestionPlayed(playerId, questionId);
        }

        public bool WasPlayerQuestionHeard(int teamId, int playerId, int questionId)
        {
            if (mTeams.Count <= teamId) { return false; }

            return mTeams[teamId].WasPlayerQuestionHeard(playerId, questionId);
        }

        public int GetPlayerQuestionScore(int teamId, int playerId, int questionId)
        {
            if (mTeams.Count <= teamId) { return 0; }

            return mTeams[teamId].GetPlayerQuestionScore(playerId, questionId);
        }

        public int GetNumPlayersOnTeam(int teamId)
        {
            if (mTeams.Count <= teamId) { return 0; }

            return mTeams[teamId].GetNumPlayers();
        }

        /// <summary>
        /// Takes the highest bonus question id over all teams plus one, and gives 0 when there are
        /// no bonuses. Ids 0 to 5 give 6.
        /// </summary>
        public int GetMaxBonusQuestions()
        {
            int maxQuestionId = -1;

            foreach (ScoreTeams team in mTeams)
            {
                int questionId = team.GetMaxBonusQuestionId();

                if (questionId > maxQuestionId)
                {
                    maxQuestionId = questionId;
                }
            }

            return maxQuestionId + 1;
        }

        /// <summary>
        /// Takes the highest part id over all teams plus one. Parts 0, 1 and 2 give 3.
        /// </summary>
        public int GetMaxBonusParts()
        {
            int maxPartId = -1;

            foreach (ScoreTeams team in mTeams)
            {
                int partId = team.GetMaxBonusPartId();

                if (partId > maxPartId)
                {
                    maxPartId = partId;
                }
            }

            return maxPartId + 1;
        }

        /// <summary>
        /// Returns the highest recorded id plus one, not the number of entries. Ids 0 and 4 give 5,
        /// and no entries give 0.
        /// </summary>
        public int GetNumQuestions()
        {
            int highestNum = -1;

            foreach (GenericQuestion question in mQuestions)
            {
                if(question.questionId > highestNum)
                {
                    highestNum = question.questionId;
                }
            }

            return highestNum + 1;
        }

        public int GetNumTeams()
        {
            return mTeams.Count;
        }

        /// <summary>
        /// Distinct toss-up point values over all players, in order of first appearance team by
        /// team. The list is not sorted.
        /// </summary>
        public List<int> GetPossiblePointValues()
        {
            List<int> pointValues = new List<int>();

            foreach (ScoreTeams team in mTeams)
            {
                team.UpdatePossiblePointValues(ref pointValues);
            }

            return pointValues;
        }

        /// <summary>
        /// Forwards with score first, to match the parameter order of ScoreTeams.AddTeamBonus.
        /// </summary>
        public void AddTeamBonus(int teamId, int questionId, int score)
        {
            if (mTeams.Count <= teamId)
            {
                while (mTeams.Count <= teamId)
                {
                    ScoreTeams team = new ScoreTeams();

                    team.OnScoreChanged += OnTeamScored;

                    mTeams.Add(team);
                }
            }

            mTeams[teamId].AddTeamBonus(score, questionId);
        }

        /// <summary>
        /// Forwards with negScore first. The team stores it unchanged and raises its event.
        /// </summary>
        public void AddTeamNegative(int teamId, int questionId, int negScore)
        {
            if (mTeams.Count <= teamId)
            {
                while (mTeams.Count <= teamId)
                {
                    ScoreTeams team = new ScoreTeams();

                    team.OnScoreChanged += OnTeamScored;

                    mTeams.Add(team);
                }
            }

            mTeams[teamId].AddTeamNegative(negScore, questionId);
        }

        /// <summary>
        /// Adds score to the team's cumulative adjustment. The manager raises OnScoreChanged itself
        /// because ScoreTeams.SetModScore raises no event.
        /// </summary>
        public void SetModScore(int team, int score)
        {
            if (mTeams.Count <= team)
            {
                while (mTeams.Count <= team)
                {
                    ScoreTeams t = new ScoreTeams();

                    t.OnScoreChanged += OnTeamScored;

                    mTeams.Add(t);
                }
            }

            mTeams[team].SetModScore(score);

            if(OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// Replaces the team's starting score and raises OnScoreChanged directly, for the same
        /// reason as SetModScore.
        /// </summary>
        public void SetInitScore(int team, int score)
        {
            if (mTeams.Count <= team)
            {
                while (mTeams.Count <= team)
                {
                    ScoreTeams t = new ScoreTeams();

                    t.OnScoreChanged += OnTeamScored;

                    mTeams.Add(t);
                }
            }

            mTeams[team].SetInitScore(score);

            if (OnScoreChanged != null)
            {
                OnScoreChanged();
            }
        }

        /// <summary>
        /// Returns 0 for a missing team, which is the same value as a team whose starting score was
        /// never set.
        /// </summary>
        public int GetInitScore(int team)
        {
            if (mTeams.Count <= team)
            {
                return 0;
            }

            return mTeams[team].GetInitScore();
        }

        public int GetModScore(int team)
        {
            if (mTeams.Count <= team)
            {
                return 0;
            }

            return mTeams[team].GetModScore();
        }
    }
}
