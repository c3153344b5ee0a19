/*
 * Holds every match setting, the match's teams and individuals, and the roster, and publishes
 * them to WPF through PropertyChanged. AppLogic builds the one instance, which gInstance makes
 * reachable; the constructor only sets the defaults, which give a plain two-team match, and the
 * Init methods build the lists afterwards. Every property raises PropertyChanged only on a real
 * change, because AppLogic rebuilds players or individuals and disconnects every client when a
 * structure setting changes. Everything is saved as Key=Value text: the state file that Login
 * loads, settings files (*.qbs) that the operator saves and loads, and roster files (*.qbr).
 * Loading writes the fields directly and raises one PropertyChanged with an empty name at the
 * end, so all bindings re-read while AppLogic's handler, which tests for single names, does not
 * start its rebuild again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using QuizBowlMatch.Serialization;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Model
{
    public delegate void OnUpdate();

    /// <summary>
    /// Each setting is a private field behind a property whose setter goes through Set, while Save
    /// and Load read and write the fields directly, so loading raises no per-property events. A
    /// setting added here must also be added by name to WriteSettings and ReadSettings, or it is
    /// neither saved nor loaded.
    /// </summary>
    internal class AppData : INotifyPropertyChanged
    {
        /// <summary>
        /// Section names in the Key=Value file. Inside Settings each key is the property's name
        /// taken with nameof, so renaming a property changes its key, and a file written under the
        /// old name then leaves that setting at its current value.
        /// </summary>
        private const string SectionSettings = "Settings";
        private const string SectionTeams = "Teams";
        /// <summary>
        /// Teams and Individuals hold the match's players and Roster the roster; keys use
        /// zero-based prefixes such as Team0.Player2.Name and Individual5.KeypadId.
        /// </summary>
        private const string SectionIndividuals = "Individuals";
        private const string SectionRoster = "Roster";

        /// <summary>
        /// Set by the constructor; the main window reads it right after AppLogic is built.
        /// </summary>
        public static AppData gInstance;

        /// <summary>
        /// Raised by Set on a real change and once with an empty name after a load; WPF bindings
        /// take an empty name as every property changed.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sets the defaults only. The lists stay null until the Init methods run, because a new
        /// person reaches AppLogic.Data, which is not assigned until this constructor returns.
        /// </summary>
        public AppData()
        {
            // Each new AppData replaces the static reference, so the instance built last is the
            // one other code reaches.
            gInstance = this;
        }

        #region Lists

        /// <summary>
        /// TeamsData and RosterData are kept in object fields so that Save and Load can test them
        /// for null without naming TeamData or RosterData: loading TeamData needs the WPF
        /// assemblies.
        /// </summary>
        object mTeamsData;
        /// <summary>
        /// Set compares the object-typed field with the new list by Equals, which for a List is
        /// reference equality: assigning the same list raises nothing, and a different list raises
        /// TeamsData.
        /// </summary>
        public List<TeamData> TeamsData { get { return (List<TeamData>)mTeamsData; } set { Set(ref mTeamsData, value); } }
        /// <summary>
        /// Holds the individuals in its mPersons collection; ReInitIndividualData reads it without
        /// a null check, so InitIndividualData must have run first.
        /// </summary>
        PersonsCollection mIndividualsData;
        public PersonsCollection IndividualsData { get { return mIndividualsData; } set { Set(ref mIndividualsData, value); } }
        object mRosterData;
        /// <summary>
        /// Replaced whole by InitRosterData; a roster read from the state file is instead copied
        /// into the existing object by ReadLists.
        /// </summary>
        public RosterData RosterData { get { return (RosterData)mRosterData; } set { Set(ref mRosterData, value); } }

        #endregion

        #region Structure

        /// <summary>
        /// Watched by AppLogic: a change rebuilds players or individuals and disconnects every
        /// client, so these must raise only on a real change. UseTeams and UseIndividuals always
        /// hold opposite values; setting one sets the other.
        /// </summary>
        int mNumTeamsDropDownIndex = 0;
        /// <summary>
        /// Not used to size TeamsData here, since InitTeamData always builds ten slots; a change
        /// found by LoadFile disconnects every client without rebuilding anything.
        /// </summary>
        public int NumTeamsDropDownIndex { get { return mNumTeamsDropDownIndex; } set { Set(ref mNumTeamsDropDownIndex, value); } }
        int mPlayersPerTeamDropDownIndex = 3;
        /// <summary>
        /// Zero-based, so the player count is this plus one: the default 3 gives four players per
        /// team in InitTeamData and ReInitPlayers.
        /// </summary>
        public int PlayersPerTeamDropDownIndex { get { return mPlayersPerTeamDropDownIndex; } set { Set(ref mPlayersPerTeamDropDownIndex, value); } }
        int mNumPlayersIndividual = 40;
        /// <summary>
        /// Target length of the individuals list; ReInitIndividualData trims or extends to it, and
        /// a change found by LoadFile resizes the list before the saved names apply.
        /// </summary>
        public int NumPlayersIndividual { get { return mNumPlayersIndividual; } set { Set(ref mNumPlayersIndividual, value); } }
        bool mUseTeams = true;
        /// <summary>
        /// The pair recurses once and stops: setting UseTeams to false stores false and raises
        /// UseTeams, then sets UseIndividuals to true, which raises UseIndividuals and sets
        /// UseTeams to false again; that value is already stored, so Set returns false and the
        /// chain ends.
        /// </summary>
        public bool UseTeams
        {
            get { return mUseTeams; }
            set
            {
                if (Set(ref mUseTeams, value))
                    UseIndividuals = !value;
            }
        }
        bool mUseIndividuals = false;
        /// <summary>
        /// The load path bypasses this pairing and sets both fields directly in ReadSettings.
        /// </summary>
        public bool UseIndividuals
        {
            get { return mUseIndividuals; }
            set
            {
                if (Set(ref mUseIndividuals, value))
                    UseTeams = !value;
            }
        }
        #endregion

        #region Display
        int mFontSize = 20;
        /// <summary>
        /// InitTeamData and ReInitIndividualData pass this and PubFontSize to the constructors of
        /// the teams and persons they create.
        /// </summary>
        public int FontSize { get { return mFontSize; } set { Set(ref mFontSize, value); } }
        int mPubFontSize = 20;
        public int PubFontSize { get { return mPubFontSize; } set { Set(ref mPubFontSize, value); } }
        bool mIsFlipped = false;
        public bool IsFlipped { get { return mIsFlipped; } set { Set(ref mIsFlipped, value); } }
        int mDisplayScoreboxesIndex = 0;
        public int DisplayScoreboxesIndex { get { return mDisplayScoreboxesIndex; } set { Set(ref mDisplayScoreboxesIndex, value); } }
        int mDisplayScoresOnMobileIndex = 0;
        public int DisplayScoresOnMobileIndex { get { return mDisplayScoresOnMobileIndex; } set { Set(ref mDisplayScoresOnMobileIndex, value); } }
        int mStartingScore = 0;
        public int StartingScore { get { return mStartingScore; } set { Set(ref mStartingScore, value); } }
        /// <summary>
        /// One starting score per slot, Team1 to Team10, matching the ten slots InitTeamData
        /// builds; each is saved under its own key.
        /// </summary>
        int mTeam1InitScore = 0;
        public int Team1InitScore { get { return mTeam1InitScore; } set { Set(ref mTeam1InitScore, value); } }
        int mTeam2InitScore = 0;
        public int Team2InitScore { get { return mTeam2InitScore; } set { Set(ref mTeam2InitScore, value); } }
        int mTeam3InitScore = 0;
        public int Team3InitScore { get { return mTeam3InitScore; } set { Set(ref mTeam3InitScore, value); } }
        int mTeam4InitScore = 0;
        public int Team4InitScore { get { return mTeam4InitScore; } set { Set(ref mTeam4InitScore, value); } }
        int mTeam5InitScore = 0;
        public int Team5InitScore { get { return mTeam5InitScore; } set { Set(ref mTeam5InitScore, value); } }
        int mTeam6InitScore = 0;
        public int Team6InitScore { get { return mTeam6InitScore; } set { Set(ref mTeam6InitScore, value); } }
        int mTeam7InitScore = 0;
        public int Team7InitScore { get { return mTeam7InitScore; } set { Set(ref mTeam7InitScore, value); } }
        int mTeam8InitScore = 0;
        public int Team8InitScore { get { return mTeam8InitScore; } set { Set(ref mTeam8InitScore, value); } }
        int mTeam9InitScore = 0;
        public int Team9InitScore { get { return mTeam9InitScore; } set { Set(ref mTeam9InitScore, value); } }
        int mTeam10InitScore = 0;
        public int Team10InitScore { get { return mTeam10InitScore; } set { Set(ref mTeam10InitScore, value); } }
        /// <summary>
        /// UpdateLogo raises BannerPath again without changing it, and the empty-name event after a
        /// load also covers it.
        /// </summary>
        string mBannerPath = "";
        public string BannerPath { get { return mBannerPath; } set { Set(ref mBannerPath, value); } }
        #endregion

        #region Match flow
        /// <summary>
        /// The match-flow values are stored, saved and loaded here; a round-only load replaces them
        /// like the other settings outside the structure and round setup.
        /// </summary>
        bool mUseTossUpQuestions = true;
        public bool UseTossUpQuestions { get { return mUseTossUpQuestions; } set { Set(ref mUseTossUpQuestions, value); } }
        bool mActivateBonusQuestions = true;
        public bool ActivateBonusQuestions { get { return mActivateBonusQuestions; } set { Set(ref mActivateBonusQuestions, value); } }
        bool mTeamquestionActivateQuestion = true;
        public bool TeamquestionActivateQuestion { get { return mTeamquestionActivateQuestion; } set { Set(ref mTeamquestionActivateQuestion, value); } }
        int mBonusQuestionFollowTossupIndex = 0;
        public int BonusQuestionFollowTossupIndex { get { return mBonusQuestionFollowTossupIndex; } set { Set(ref mBonusQuestionFollowTossupIndex, value); } }
        int mBonusControlIndex = 0;
        public int BonusControlIndex { get { return mBonusControlIndex; } set { Set(ref mBonusControlIndex, value); } }
        int mFastModeIndex = 1;
        public int FastModeIndex { get { return mFastModeIndex; } set { Set(ref mFastModeIndex, value); } }
        bool mEndQAdvancesQuestion = true;
        public bool EndQAdvancesQuestion { get { return mEndQAdvancesQuestion; } set { Set(ref mEndQAdvancesQuestion, value); } }
        int mTimerExpiredDropDownIndex = 0;
        public int TimerExpiredDropDownIndex { get { return mTimerExpiredDropDownIndex; } set { Set(ref mTimerExpiredDropDownIndex, value); } }
        int mRoundTimerDropDownIndex = 0;
        public int RoundTimerDropDownIndex { get { return mRoundTimerDropDownIndex; } set { Set(ref mRoundTimerDropDownIndex, value); } }
        int mRoundType = 0;
        public int RoundType { get { return mRoundType; } set { Set(ref mRoundType, value); } }
        int mRinginidentRingInLimitIndex = 0;
        public int RinginidentRingInLimitIndex { get { return mRinginidentRingInLimitIndex; } set { Set(ref mRinginidentRingInLimitIndex, value); } }
        bool mUseAllRingIn = false;
        public bool UseAllRingIn { get { return mUseAllRingIn; } set { Set(ref mUseAllRingIn, value); } }
        /// <summary>
        /// The round count and the six round files make up the round setup, which a round-only load
        /// leaves untouched so a round's own file cannot overwrite the list of rounds.
        /// </summary>
        int mMRNumRoundsIndex = 0;
        public int MRNumRoundsIndex { get { return mMRNumRoundsIndex; } set { Set(ref mMRNumRoundsIndex, value); } }
        string mMRRound1File = "";
        public string MRRound1File { get { return mMRRound1File; } set { Set(ref mMRRound1File, value); } }
        string mMRRound2File = "";
        public string MRRound2File { get { return mMRRound2File; } set { Set(ref mMRRound2File, value); } }
        string mMRRound3File = "";
        public string MRRound3File { get { return mMRRound3File; } set { Set(ref mMRRound3File, value); } }
        string mMRRound4File = "";
        public string MRRound4File { get { return mMRRound4File; } set { Set(ref mMRRound4File, value); } }
        string mMRRound5File = "";
        public string MRRound5File { get { return mMRRound5File; } set { Set(ref mMRRound5File, value); } }
        string mMRRound6File = "";
        public string MRRound6File { get { return mMRRound6File; } set { Set(ref mMRRound6File, value); } }
        #endregion

        #region Toss-up points
        int mTossUpPointValue = 10;
        public int TossUpPointValue { get { return mTossUpPointValue; } set { Set(ref mTossUpPointValue, value); } }
        int mEarlyBonusIndex = 1;
        public int EarlyBonusIndex { get { return mEarlyBonusIndex; } set { Set(ref mEarlyBonusIndex, value); } }
        int mEarlyBonusPoints = 0;
        public int EarlyBonusPoints { get { return mEarlyBonusPoints; } set { Set(ref mEarlyBonusPoints, value); } }
        int mEarlyPenaltyIndex = 1;
        public int EarlyPenaltyIndex { get { return mEarlyPenaltyIndex; } set { Set(ref mEarlyPenaltyIndex, value); } }
        int mEarlyPenaltyPoints = 0;
        public int EarlyPenaltyPoints { get { return mEarlyPenaltyPoints; } set { Set(ref mEarlyPenaltyPoints, value); } }
        int mWronganswerPenaltyIndex = 0;
        public int WronganswerPenaltyIndex { get { return mWronganswerPenaltyIndex; } set { Set(ref mWronganswerPenaltyIndex, value); } }
        int mWronganswerPoints = 0;
        public int WronganswerPoints { get { return mWronganswerPoints; } set { Set(ref mWronganswerPoints, value); } }
        int mWronganswerInvokePenaltyOnIndex = 0;
        public int WronganswerInvokePenaltyOnIndex { get { return mWronganswerInvokePenaltyOnIndex; } set { Set(ref mWronganswerInvokePenaltyOnIndex, value); } }
        int mWronganswerEarlyPenaltyActionIndex = 0;
        public int WronganswerEarlyPenaltyActionIndex { get { return mWronganswerEarlyPenaltyActionIndex; } set { Set(ref mWronganswerEarlyPenaltyActionIndex, value); } }
        int mWronganswerEarlyPenOnIndex = 0;
        public int WronganswerEarlyPenOnIndex { get { return mWronganswerEarlyPenOnIndex; } set { Set(ref mWronganswerEarlyPenOnIndex, value); } }
        int mWronganswerEarlyPenActionIndex = 0;
        public int WronganswerEarlyPenActionIndex { get { return mWronganswerEarlyPenActionIndex; } set { Set(ref mWronganswerEarlyPenActionIndex, value); } }
        int mWrongnaswerEarlyPoints = 0;
        public int WrongnaswerEarlyPoints { get { return mWrongnaswerEarlyPoints; } set { Set(ref mWrongnaswerEarlyPoints, value); } }
        int mWronganswerEarlyAnswerPenIndex = 1;
        public int WronganswerEarlyAnswerPenIndex { get { return mWronganswerEarlyAnswerPenIndex; } set { Set(ref mWronganswerEarlyAnswerPenIndex, value); } }
        #endregion

        #region Toss-up timers
        int mTossuptimerRingInIndex = 0;
        public int TossuptimerRingInIndex { get { return mTossuptimerRingInIndex; } set { Set(ref mTossuptimerRingInIndex, value); } }
        int mTossuptimerRingInValue = 5;
        public int TossuptimerRingInValue { get { return mTossuptimerRingInValue; } set { Set(ref mTossuptimerRingInValue, value); } }
        int mTossuptimerNonTimedReadingModeIndex = 0;
        public int TossuptimerNonTimedReadingModeIndex { get { return mTossuptimerNonTimedReadingModeIndex; } set { Set(ref mTossuptimerNonTimedReadingModeIndex, value); } }
        /// <summary>
        /// TimerRingIn plays the ring-in alert sound only when this is 1; with the default 0 the
        /// label still turns red but stays silent.
        /// </summary>
        int mTossuptimerPausedRingInTimerIndex = 0;
        public int TossuptimerPausedRingInTimerIndex { get { return mTossuptimerPausedRingInTimerIndex; } set { Set(ref mTossuptimerPausedRingInTimerIndex, value); } }
        int mTossuptimerResetIncorrectIndex = 0;
        public int TossuptimerResetIncorrectIndex { get { return mTossuptimerResetIncorrectIndex; } set { Set(ref mTossuptimerResetIncorrectIndex, value); } }
        int mTossuptimerResetIncorrectTypeIndex = 0;
        public int TossuptimerResetIncorrectTypeIndex { get { return mTossuptimerResetIncorrectTypeIndex; } set { Set(ref mTossuptimerResetIncorrectTypeIndex, value); } }
        int mTossuptimerResetIncorrectValue = 5;
        public int TossuptimerResetIncorrectValue { get { return mTossuptimerResetIncorrectValue; } set { Set(ref mTossuptimerResetIncorrectValue, value); } }
        int mTossuptimerPreserveMinRingInIndex = 1;
        public int TossuptimerPreserveMinRingInIndex { get { return mTossuptimerPreserveMinRingInIndex; } set { Set(ref mTossuptimerPreserveMinRingInIndex, value); } }
        int mTossuptimerPreserveMinRingInValue = 5;
        public int TossuptimerPreserveMinRingInValue { get { return mTossuptimerPreserveMinRingInValue; } set { Set(ref mTossuptimerPreserveMinRingInValue, value); } }
        int mTossuptimerAddTimeAfterIndex = 1;
        public int TossuptimerAddTimeAfterIndex { get { return mTossuptimerAddTimeAfterIndex; } set { Set(ref mTossuptimerAddTimeAfterIndex, value); } }
        int mTossuptimerAddTimeAfterValue = 5;
        public int TossuptimerAddTimeAfterValue { get { return mTossuptimerAddTimeAfterValue; } set { Set(ref mTossuptimerAddTimeAfterValue, value); } }
        int mTossuptimerTimedAnswerIndex = 1;
        public int TossuptimerTimedAnswerIndex { get { return mTossuptimerTimedAnswerIndex; } set { Set(ref mTossuptimerTimedAnswerIndex, value); } }
        int mTossuptimerTimedAnswerValue = 5;
        public int TossuptimerTimedAnswerValue { get { return mTossuptimerTimedAnswerValue; } set { Set(ref mTossuptimerTimedAnswerValue, value); } }
        int mTossuptimerTimedAnswerExpSoundIndex = 0;
        public int TossuptimerTimedAnswerExpSoundIndex { get { return mTossuptimerTimedAnswerExpSoundIndex; } set { Set(ref mTossuptimerTimedAnswerExpSoundIndex, value); } }
        int mTossuptimerComputationTimeIndex = 0;
        public int TossuptimerComputationTimeIndex { get { return mTossuptimerComputationTimeIndex; } set { Set(ref mTossuptimerComputationTimeIndex, value); } }
        int mTossuptimerComputationTimeValue = 10;
        public int TossuptimerComputationTimeValue { get { return mTossuptimerComputationTimeValue; } set { Set(ref mTossuptimerComputationTimeValue, value); } }
        int mTossuptimerPlayRingInTimeSoundIndex = 0;
        public int TossuptimerPlayRingInTimeSoundIndex { get { return mTossuptimerPlayRingInTimeSoundIndex; } set { Set(ref mTossuptimerPlayRingInTimeSoundIndex, value); } }
        /// <summary>
        /// 0 turns on the red ring-in label in TimerRingIn; TossuptimerDisplayRingTimerValue is the
        /// threshold, so with the default 2 the label is red at 2, 1 and 0 seconds.
        /// </summary>
        int mTossuptimerDisplayRingTimerIndex = 0;
        public int TossuptimerDisplayRingTimerIndex { get { return mTossuptimerDisplayRingTimerIndex; } set { Set(ref mTossuptimerDisplayRingTimerIndex, value); } }
        int mTossuptimerDisplayRingTimerValue = 2;
        public int TossuptimerDisplayRingTimerValue { get { return mTossuptimerDisplayRingTimerValue; } set { Set(ref mTossuptimerDisplayRingTimerValue, value); } }
        /// <summary>
        /// 0 allows the ring-in alert sound, which TimerRingIn also gates on
        /// TossuptimerPausedRingInTimerIndex being 1.
        /// </summary>
        int mTossuptimerPlayRingInAlertIndex = 0;
        public int TossuptimerPlayRingInAlertIndex { get { return mTossuptimerPlayRingInAlertIndex; } set { Set(ref mTossuptimerPlayRingInAlertIndex, value); } }
        int mTossuptimerEarlyRingInDetIndex = 0;
        public int TossuptimerEarlyRingInDetIndex { get { return mTossuptimerEarlyRingInDetIndex; } set { Set(ref mTossuptimerEarlyRingInDetIndex, value); } }
        int mTossuptimerAutoDetectRinginIndex = 0;
        public int TossuptimerAutoDetectRinginIndex { get { return mTossuptimerAutoDetectRinginIndex; } set { Set(ref mTossuptimerAutoDetectRinginIndex, value); } }
        int mTossuptimerDispAnswerTimerAlert = 0;
        public int TossuptimerDispAnswerTimerAlert { get { return mTossuptimerDispAnswerTimerAlert; } set { Set(ref mTossuptimerDispAnswerTimerAlert, value); } }
        int mTossuptimerDispAnswerTimerSeconds = 2;
        public int TossuptimerDispAnswerTimerSeconds { get { return mTossuptimerDispAnswerTimerSeconds; } set { Set(ref mTossuptimerDispAnswerTimerSeconds, value); } }
        int mTossuptimerPlayAnswerAlertSound = 0;
        public int TossuptimerPlayAnswerAlertSound { get { return mTossuptimerPlayAnswerAlertSound; } set { Set(ref mTossuptimerPlayAnswerAlertSound, value); } }
        #endregion

        #region Bonus
        int mBonuspartNumPartsValue = 3;
        public int BonuspartNumPartsValue { get { return mBonuspartNumPartsValue; } set { Set(ref mBonuspartNumPartsValue, value); } }
        int mBonuspartPointsValue = 10;
        public int BonuspartPointsValue { get { return mBonuspartPointsValue; } set { Set(ref mBonuspartPointsValue, value); } }
        int mBonuspartQuestSweepIndex = 1;
        public int BonuspartQuestSweepIndex { get { return mBonuspartQuestSweepIndex; } set { Set(ref mBonuspartQuestSweepIndex, value); } }
        int mBonuspartQuestSweepValue = 0;
        public int BonuspartQuestSweepValue { get { return mBonuspartQuestSweepValue; } set { Set(ref mBonuspartQuestSweepValue, value); } }
        int mBonusquestiondelibDelibIndex = 0;
        public int BonusquestiondelibDelibIndex { get { return mBonusquestiondelibDelibIndex; } set { Set(ref mBonusquestiondelibDelibIndex, value); } }
        int mBonusquestiondelibDelibValue = 5;
        public int BonusquestiondelibDelibValue { get { return mBonusquestiondelibDelibValue; } set { Set(ref mBonusquestiondelibDelibValue, value); } }
        int mBonusquestiondelibEnableEndDelibIndex = 0;
        public int BonusquestiondelibEnableEndDelibIndex { get { return mBonusquestiondelibEnableEndDelibIndex; } set { Set(ref mBonusquestiondelibEnableEndDelibIndex, value); } }
        int mBonusquestiondelibAnswerDuringDelibIndex = 0;
        public int BonusquestiondelibAnswerDuringDelibIndex { get { return mBonusquestiondelibAnswerDuringDelibIndex; } set { Set(ref mBonusquestiondelibAnswerDuringDelibIndex, value); } }
        /// <summary>
        /// 0 turns on the deliberation alert TimerRingIn uses when hasPlayedTeam is false; with the
        /// default value 2 the label is red from 2 seconds down, and a PlayDelibAlertSoundIndex of
        /// 0 adds AlertSound.wav once per crossing.
        /// </summary>
        int mBonusquestiondelibAlertIndex = 0;
        public int BonusquestiondelibAlertIndex { get { return mBonusquestiondelibAlertIndex; } set { Set(ref mBonusquestiondelibAlertIndex, value); } }
        int mBonusquestiondelibAlertValue = 2;
        public int BonusquestiondelibAlertValue { get { return mBonusquestiondelibAlertValue; } set { Set(ref mBonusquestiondelibAlertValue, value); } }
        int mBonusquestiondelibPlayDelibAlertSoundIndex = 0;
        public int BonusquestiondelibPlayDelibAlertSoundIndex { get { return mBonusquestiondelibPlayDelibAlertSoundIndex; } set { Set(ref mBonusquestiondelibPlayDelibAlertSoundIndex, value); } }
        int mBonusquestiondelibPlayDelibExpSoundIndex = 0;
        public int BonusquestiondelibPlayDelibExpSoundIndex { get { return mBonusquestiondelibPlayDelibExpSoundIndex; } set { Set(ref mBonusquestiondelibPlayDelibExpSoundIndex, value); } }
        int mBonusquestiontimerTimedAnswerIndex = 1;
        public int BonusquestiontimerTimedAnswerIndex { get { return mBonusquestiontimerTimedAnswerIndex; } set { Set(ref mBonusquestiontimerTimedAnswerIndex, value); } }
        int mBonusquestiontimerControllingTeamValue = 5;
        public int BonusquestiontimerControllingTeamValue { get { return mBonusquestiontimerControllingTeamValue; } set { Set(ref mBonusquestiontimerControllingTeamValue, value); } }
        int mBonusquestiontimerOtherTeamValue = 5;
        public int BonusquestiontimerOtherTeamValue { get { return mBonusquestiontimerOtherTeamValue; } set { Set(ref mBonusquestiontimerOtherTeamValue, value); } }
        int mBonusquestiontimerCompTimeContTeamIndex = 10;
        public int BonusquestiontimerCompTimeContTeamIndex { get { return mBonusquestiontimerCompTimeContTeamIndex; } set { Set(ref mBonusquestiontimerCompTimeContTeamIndex, value); } }
        int mBonusquestiontimerTimeImmIndex = 0;
        public int BonusquestiontimerTimeImmIndex { get { return mBonusquestiontimerTimeImmIndex; } set { Set(ref mBonusquestiontimerTimeImmIndex, value); } }
        int mBonusquestiontimerDispAnswerTimerAlert = 0;
        public int BonusquestiontimerDispAnswerTimerAlert { get { return mBonusquestiontimerDispAnswerTimerAlert; } set { Set(ref mBonusquestiontimerDispAnswerTimerAlert, value); } }
        int mBonusquestiontimerDispAnswerTimerSeconds = 2;
        public int BonusquestiontimerDispAnswerTimerSeconds { get { return mBonusquestiontimerDispAnswerTimerSeconds; } set { Set(ref mBonusquestiontimerDispAnswerTimerSeconds, value); } }
        int mBonusquestiontimerPlayAnswerAlertSound = 0;
        public int BonusquestiontimerPlayAnswerAlertSound { get { return mBonusquestiontimerPlayAnswerAlertSound; } set { Set(ref mBonusquestiontimerPlayAnswerAlertSound, value); } }
        int mBonusquestiontimerPlayAnswerExpSoundIndex = 0;
        public int BonusquestiontimerPlayAnswerExpSoundIndex { get { return mBonusquestiontimerPlayAnswerExpSoundIndex; } set { Set(ref mBonusquestiontimerPlayAnswerExpSoundIndex, value); } }
        int mReboundingbouncebackEnableIndex = 1;
        public int ReboundingbouncebackEnableIndex { get { return mReboundingbouncebackEnableIndex; } set { Set(ref mReboundingbouncebackEnableIndex, value); } }
        int mReboundingbouncebackImmediateIndex = 0;
        public int ReboundingbouncebackImmediateIndex { get { return mReboundingbouncebackImmediateIndex; } set { Set(ref mReboundingbouncebackImmediateIndex, value); } }
        #endregion

        #region Team question
        /// <summary>
        /// 0 turns on the deliberation alert TimerRingIn uses when hasPlayedTeam is true: red from
        /// TeamquestionDelibTimerValue seconds down, 10 by default, plus AlertLevelSound.wav once
        /// per crossing when TeamquestionPlayDelibSoundIndex is 0.
        /// </summary>
        int mTeamquestionDelibTimerAlertIndex = 0;
        public int TeamquestionDelibTimerAlertIndex { get { return mTeamquestionDelibTimerAlertIndex; } set { Set(ref mTeamquestionDelibTimerAlertIndex, value); } }
        int mTeamquestionDelibTimerValue = 10;
        public int TeamquestionDelibTimerValue { get { return mTeamquestionDelibTimerValue; } set { Set(ref mTeamquestionDelibTimerValue, value); } }
        int mTeamquestionPlayDelibSoundIndex = 0;
        public int TeamquestionPlayDelibSoundIndex { get { return mTeamquestionPlayDelibSoundIndex; } set { Set(ref mTeamquestionPlayDelibSoundIndex, value); } }
        int mTeamquestionEnableEndDelibIndex = 0;
        public int TeamquestionEnableEndDelibIndex { get { return mTeamquestionEnableEndDelibIndex; } set { Set(ref mTeamquestionEnableEndDelibIndex, value); } }
        int mTeamquestionSoundIntervalIndex = 0;
        public int TeamquestionSoundIntervalIndex { get { return mTeamquestionSoundIntervalIndex; } set { Set(ref mTeamquestionSoundIntervalIndex, value); } }
        #endregion

        #region Timeouts and sound
        bool mUseTimeouts = true;
        public bool UseTimeouts { get { return mUseTimeouts; } set { Set(ref mUseTimeouts, value); } }
        /// <summary>
        /// Five timeout slots, each a display name and a length in seconds, by default 60, 60, 300,
        /// 30 and 600.
        /// </summary>
        string mTimeout1Name = "Team Timeout";
        public string Timeout1Name { get { return mTimeout1Name; } set { Set(ref mTimeout1Name, value); } }
        int mTimeout1Seconds = 60;
        public int Timeout1Seconds { get { return mTimeout1Seconds; } set { Set(ref mTimeout1Seconds, value); } }
        string mTimeout2Name = "Official Timeout";
        public string Timeout2Name { get { return mTimeout2Name; } set { Set(ref mTimeout2Name, value); } }
        int mTimeout2Seconds = 60;
        public int Timeout2Seconds { get { return mTimeout2Seconds; } set { Set(ref mTimeout2Seconds, value); } }
        string mTimeout3Name = "Halftime";
        public string Timeout3Name { get { return mTimeout3Name; } set { Set(ref mTimeout3Name, value); } }
        int mTimeout3Seconds = 300;
        public int Timeout3Seconds { get { return mTimeout3Seconds; } set { Set(ref mTimeout3Seconds, value); } }
        string mTimeout4Name = "Short Break";
        public string Timeout4Name { get { return mTimeout4Name; } set { Set(ref mTimeout4Name, value); } }
        int mTimeout4Seconds = 30;
        public int Timeout4Seconds { get { return mTimeout4Seconds; } set { Set(ref mTimeout4Seconds, value); } }
        string mTimeout5Name = "Long Break";
        public string Timeout5Name { get { return mTimeout5Name; } set { Set(ref mTimeout5Name, value); } }
        int mTimeout5Seconds = 600;
        public int Timeout5Seconds { get { return mTimeout5Seconds; } set { Set(ref mTimeout5Seconds, value); } }
        /// <summary>
        /// 0 turns on the red label of TimerRingIn under the Timeout Timer header, from
        /// TimeoutAlertValue seconds down, 10 by default; that header plays no alert sound.
        /// </summary>
        int mTimeoutAlertIndex = 0;
        public int TimeoutAlertIndex { get { return mTimeoutAlertIndex; } set { Set(ref mTimeoutAlertIndex, value); } }
        int mTimeoutAlertValue = 10;
        public int TimeoutAlertValue { get { return mTimeoutAlertValue; } set { Set(ref mTimeoutAlertValue, value); } }
        bool mSndStandard = true;
        public bool SndStandard { get { return mSndStandard; } set { Set(ref mSndStandard, value); } }
        int mSndPlaybackOn = 0;
        public int SndPlaybackOn { get { return mSndPlaybackOn; } set { Set(ref mSndPlaybackOn, value); } }
        bool mSndTeamSpecific = false;
        public bool SndTeamSpecific { get { return mSndTeamSpecific; } set { Set(ref mSndTeamSpecific, value); } }
        bool mSndPlayerSpecific = false;
        public bool SndPlayerSpecific { get { return mSndPlayerSpecific; } set { Set(ref mSndPlayerSpecific, value); } }
        #endregion

        #region Runtime state (not saved)

        /// <summary>
        /// Kept in an object so that loading AppData needs no WPF assembly; Hidden until first set.
        /// </summary>
        object mShowAnswerTimer;
        /// <summary>
        /// Compared through the getter, so while the field is still null, setting Hidden counts as
        /// no change and raises nothing; the first Visible or Collapsed is what stores a value.
        /// </summary>
        public Visibility ShowAnswerTimer
        {
            get { return mShowAnswerTimer == null ? Visibility.Hidden : (Visibility)mShowAnswerTimer; }
            set
            {
                if (ShowAnswerTimer == value)
                    return;
                mShowAnswerTimer = value;
                OnPropertyChanged("ShowAnswerTimer");
            }
        }
        /// <summary>
        /// The runtime values are left out of WriteSettings and ReadSettings, so each new instance
        /// starts them from these defaults.
        /// </summary>
        string mAnswerTime = "";
        public string AnswerTime { get { return mAnswerTime; } set { Set(ref mAnswerTime, value); } }
        /// <summary>
        /// Written by each timer control's RefreshTime, so it holds the text of whichever timer
        /// refreshed last.
        /// </summary>
        string mClockTime = "";
        public string ClockTime { get { return mClockTime; } set { Set(ref mClockTime, value); } }
        bool mShowPublicIp = false;
        public bool ShowPublicIp { get { return mShowPublicIp; } set { Set(ref mShowPublicIp, value); } }
        #endregion

        #region Methods

        /// <summary>
        /// AppLogic.CanCheckSlammers is switched off while persons are built and then put back to
        /// its previous value rather than forced on; each method here that creates or fills persons
        /// follows this pattern.
        /// </summary>
        public void InitIndividualData()
        {
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;
            // The new collection is assigned, and announced, before SetDefaults fills it with
            // NumPlayersIndividual persons, 40 by default.
            IndividualsData = new PersonsCollection();
            IndividualsData.SetDefaults(NumPlayersIndividual);
            AppLogic.CanCheckSlammers = canCheck;
        }

        /// <summary>
        /// Builds the ten team slots, each with its players before it joins the list, because
        /// code that walks TeamsData reads every team's players without a null check.
        /// </summary>
        public void InitTeamData()
        {
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;
            List<TeamData> teams = new List<TeamData>();
            // Ten slots whatever NumTeamsDropDownIndex holds; slot i is named Team i+1 and gets i
            // as its id, so ids run 0 to 9.
            for (int i = 0; i < 10; i++)
            {
                TeamData team = new TeamData("Team " + (i + 1), i, -1, FontSize, PubFontSize);
                team.Clear(PlayersPerTeamDropDownIndex + 1);
                teams.Add(team);
            }
            // Assigning the finished list raises a single TeamsData change once all ten teams are
            // complete.
            TeamsData = teams;
            AppLogic.CanCheckSlammers = canCheck;
        }

        public void InitRosterData()
        {
            // The same arguments LoadRoster uses when the roster file does not exist.
            RosterData = new RosterData(10, 15, 40);
        }

        /// <summary>
        /// Resizes the individuals to NumPlayersIndividual, keeping the existing persons because
        /// the main window binds them. Removal goes one by one from the end so that the list
        /// unhooks each person.
        /// </summary>
        public void ReInitIndividualData()
        {
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;
            // Reads IndividualsData without a null check, so InitIndividualData must have run
            // first.
            TrulyObservableCollection<PersonsData> persons = IndividualsData.mPersons;
            // Example from 40 to 35: indices 39 down to 35 are removed. From 35 to 40: Empty 36 to
            // Empty 40 are added, each with -1 as team, position k as id and k + 1 as keypad id.
            while (persons.Count > NumPlayersIndividual)
                persons.RemoveAt(persons.Count - 1);
            for (int k = persons.Count; k < NumPlayersIndividual; k++)
                persons.Add(new PersonsData("Empty " + (k + 1), -1, k, k + 1, "", FontSize, PubFontSize));
            AppLogic.CanCheckSlammers = canCheck;
        }

        /// <summary>
        /// Gives every team a fresh set of PlayersPerTeamDropDownIndex + 1 players with default
        /// names; the Load that follows in AppLogic restores the saved names.
        /// </summary>
        public void ReInitPlayers()
        {
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;
            // Requires TeamsData, so InitTeamData must have run first.
            foreach (TeamData team in TeamsData)
                team.Clear(PlayersPerTeamDropDownIndex + 1);
            AppLogic.CanCheckSlammers = canCheck;
        }

        /// <summary>
        /// Raises BannerPath so the banner image reloads; touches no file.
        /// </summary>
        public void UpdateLogo()
        {
            OnPropertyChanged("BannerPath");
        }

        /// <summary>
        /// Saves the state file of the user: settings, teams, individuals and roster.
        /// </summary>
        public void Save(string appPath, string user)
        {
            // appPath is joined by plain concatenation, so it must end with a path separator; the
            // file is the user name with .dat in the Settings folder under it.
            SaveFile(appPath + "Settings\\" + user + ".dat", true);
        }

        /// <summary>
        /// Saves a settings file (*.qbs): settings, teams and individuals.
        /// </summary>
        public void Save(string file)
        {
            // Passes false, so the roster is left out even when one is loaded.
            SaveFile(file, false);
        }

        /// <summary>
        /// Loads the state file of the user; nothing happens when it does not exist.
        /// </summary>
        public void Load(string appPath, string user)
        {
            // The folder and file name match Save(appPath, user), so a save and a load with the
            // same arguments use the same file.
            KeyValueFile f = KeyValueFile.Read(appPath + "Settings\\" + user + ".dat");
            if (f == null)
                return;
            // withRoster is true, so a Roster section in the state file refills the roster.
            LoadFile(f, true);
        }

        /// <summary>
        /// Loads a settings file; nothing happens when it does not exist. With roundOnly, the file
        /// is one round of a multi-round event: only its settings apply, except the round setup
        /// and the structure settings, so the teams and individuals in play stay as they are.
        /// </summary>
        public void Load(string file, bool roundOnly)
        {
            KeyValueFile f = KeyValueFile.Read(file);
            if (f == null)
                return;
            if (roundOnly)
            {
                // Only settings are read: the lists, the roster and the connected clients are
                // untouched, and one empty-name event refreshes the bindings.
                ReadSettings(f, true);
                OnPropertyChanged("");
                return;
            }
            // A full settings file goes through LoadFile without the roster, so the roster stays
            // as it is.
            LoadFile(f, false);
        }

        /// <summary>
        /// Saves a roster file (*.qbr) and clears the roster's dirty flags; a failed save leaves
        /// them set.
        /// </summary>
        public void SaveRoster(RosterData r, string file)
        {
            try
            {
                KeyValueFile f = new KeyValueFile();
                WriteRoster(f, r);
                // The roster goes into a new file of its own, holding only the Roster section.
                f.Write(file);
                r.ClearDirty();
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown; the method returns normally either way.
                AppLogic.DebugLog("Could not save roster " + file + ": " + e.Message);
            }
        }

        /// <summary>
        /// Returns a new roster read from the file, or the default roster when the file does not
        /// exist; either way it starts clean.
        /// </summary>
        public RosterData LoadRoster(string file)
        {
            KeyValueFile f = KeyValueFile.Read(file);
            RosterData r = f == null ? new RosterData(10, 15, 40) : ReadRoster(f);
            r.ClearDirty();
            return r;
        }

        /// <summary>
        /// Never throws, because it also runs while the app closes; a failure goes to the debug log.
        /// </summary>
        private void SaveFile(string path, bool withRoster)
        {
            try
            {
                KeyValueFile f = new KeyValueFile();
                WriteSettings(f);
                // Each list is written only when present, so a save made before the Init methods
                // holds settings alone.
                if (mTeamsData != null)
                    WriteTeams(f);
                if (mIndividualsData != null)
                    WriteIndividuals(f);
                // The roster goes only into the state file; settings files carry teams and
                // individuals but not the roster.
                if (withRoster && mRosterData != null)
                    WriteRoster(f, RosterData);
                // The whole file is built in memory and written by one call at the end.
                f.Write(path);
            }
            catch (Exception e)
            {
                AppLogic.DebugLog("Could not save " + path + ": " + e.Message);
            }
        }

        /// <summary>
        /// Reads the settings silently, then the lists, then raises one PropertyChanged with an
        /// empty name. A changed structure setting is handled here as AppLogic handles it: the
        /// players or individuals are rebuilt before the saved names apply, and every client is
        /// disconnected at the end.
        /// </summary>
        private void LoadFile(KeyValueFile f, bool withRoster)
        {
            // The old structure values are captured first because ReadSettings overwrites the
            // fields, and comparing afterwards shows what the file changed. Example: 3 in memory
            // and 4 in the file sets playersChanged, so every team gets five players before the
            // saved names are applied.
            int numTeams = mNumTeamsDropDownIndex;
            int playersPerTeam = mPlayersPerTeamDropDownIndex;
            int numIndividuals = mNumPlayersIndividual;
            bool useTeams = mUseTeams;
            ReadSettings(f, false);
            bool playersChanged = playersPerTeam != mPlayersPerTeamDropDownIndex;
            bool individualsChanged = numIndividuals != mNumPlayersIndividual;
            // Skipped while every list is null, as in a load before the Init methods run; the
            // settings still apply.
            if (mTeamsData != null || mIndividualsData != null || mRosterData != null)
                ReadLists(f, playersChanged, individualsChanged, withRoster);
            OnPropertyChanged("");
            // A changed team count or teams/individuals switch rebuilds nothing here but still
            // disconnects every client, like a resize does.
            if (playersChanged || individualsChanged || numTeams != mNumTeamsDropDownIndex || useTeams != mUseTeams)
                AppLogic.gInstance.BootAllConnected();
        }

        internal void WriteSettings(KeyValueFile f)
        {
            // Written in a fixed order with the property name as key; UseTeams and UseIndividuals
            // are both stored, though on load UseTeams decides the pair.
            f.Set(SectionSettings, nameof(NumTeamsDropDownIndex), mNumTeamsDropDownIndex);
            f.Set(SectionSettings, nameof(PlayersPerTeamDropDownIndex), mPlayersPerTeamDropDownIndex);
            f.Set(SectionSettings, nameof(NumPlayersIndividual), mNumPlayersIndividual);
            f.Set(SectionSettings, nameof(UseTeams), mUseTeams);
            f.Set(SectionSettings, nameof(UseIndividuals), mUseIndividuals);
            f.Set(SectionSettings, nameof(FontSize), mFontSize);
            f.Set(SectionSettings, nameof(PubFontSize), mPubFontSize);
            f.Set(SectionSettings, nameof(IsFlipped), mIsFlipped);
            f.Set(SectionSettings, nameof(DisplayScoreboxesIndex), mDisplayScoreboxesIndex);
            f.Set(SectionSettings, nameof(DisplayScoresOnMobileIndex), mDisplayScoresOnMobileIndex);
            f.Set(SectionSettings, nameof(StartingScore), mStartingScore);
            f.Set(SectionSettings, nameof(Team1InitScore), mTeam1InitScore);
            f.Set(SectionSettings, nameof(Team2InitScore), mTeam2InitScore);
            f.Set(SectionSettings, nameof(Team3InitScore), mTeam3InitScore);
            f.Set(SectionSettings, nameof(Team4InitScore), mTeam4InitScore);
            f.Set(SectionSettings, nameof(Team5InitScore), mTeam5InitScore);
            f.Set(SectionSettings, nameof(Team6InitScore), mTeam6InitScore);
            f.Set(SectionSettings, nameof(Team7InitScore), mTeam7InitScore);
            f.Set(SectionSettings, nameof(Team8InitScore), mTeam8InitScore);
            f.Set(SectionSettings, nameof(Team9InitScore), mTeam9InitScore);
            f.Set(SectionSettings, nameof(Team10InitScore), mTeam10InitScore);
            f.Set(SectionSettings, nameof(BannerPath), mBannerPath);
            f.Set(SectionSettings, nameof(UseTossUpQuestions), mUseTossUpQuestions);
            f.Set(SectionSettings, nameof(ActivateBonusQuestions), mActivateBonusQuestions);
            f.Set(SectionSettings, nameof(TeamquestionActivateQuestion), mTeamquestionActivateQuestion);
            f.Set(SectionSettings, nameof(BonusQuestionFollowTossupIndex), mBonusQuestionFollowTossupIndex);
            f.Set(SectionSettings, nameof(BonusControlIndex), mBonusControlIndex);
            f.Set(SectionSettings, nameof(FastModeIndex), mFastModeIndex);
            f.Set(SectionSettings, nameof(EndQAdvancesQuestion), mEndQAdvancesQuestion);
            f.Set(SectionSettings, nameof(TimerExpiredDropDownIndex), mTimerExpiredDropDownIndex);
            f.Set(SectionSettings, nameof(RoundTimerDropDownIndex), mRoundTimerDropDownIndex);
            f.Set(SectionSettings, nameof(RoundType), mRoundType);
            f.Set(SectionSettings, nameof(RinginidentRingInLimitIndex), mRinginidentRingInLimitIndex);
            f.Set(SectionSettings, nameof(UseAllRingIn), mUseAllRingIn);
            f.Set(SectionSettings, nameof(MRNumRoundsIndex), mMRNumRoundsIndex);
            f.Set(SectionSettings, nameof(MRRound1File), mMRRound1File);
            f.Set(SectionSettings, nameof(MRRound2File), mMRRound2File);
            f.Set(SectionSettings, nameof(MRRound3File), mMRRound3File);
            f.Set(SectionSettings, nameof(MRRound4File), mMRRound4File);
            f.Set(SectionSettings, nameof(MRRound5File), mMRRound5File);
            f.Set(SectionSettings, nameof(MRRound6File), mMRRound6File);
            f.Set(SectionSettings, nameof(TossUpPointValue), mTossUpPointValue);
            f.Set(SectionSettings, nameof(EarlyBonusIndex), mEarlyBonusIndex);
            f.Set(SectionSettings, nameof(EarlyBonusPoints), mEarlyBonusPoints);
            f.Set(SectionSettings, nameof(EarlyPenaltyIndex), mEarlyPenaltyIndex);
            f.Set(SectionSettings, nameof(EarlyPenaltyPoints), mEarlyPenaltyPoints);
            f.Set(SectionSettings, nameof(WronganswerPenaltyIndex), mWronganswerPenaltyIndex);
            f.Set(SectionSettings, nameof(WronganswerPoints), mWronganswerPoints);
            f.Set(SectionSettings, nameof(WronganswerInvokePenaltyOnIndex), mWronganswerInvokePenaltyOnIndex);
            f.Set(SectionSettings, nameof(WronganswerEarlyPenaltyActionIndex), mWronganswerEarlyPenaltyActionIndex);
            f.Set(SectionSettings, nameof(WronganswerEarlyPenOnIndex), mWronganswerEarlyPenOnIndex);
            f.Set(SectionSettings, nameof(WronganswerEarlyPenActionIndex), mWronganswerEarlyPenActionIndex);
            f.Set(SectionSettings, nameof(WrongnaswerEarlyPoints), mWrongnaswerEarlyPoints);
            f.Set(SectionSettings, nameof(WronganswerEarlyAnswerPenIndex), mWronganswerEarlyAnswerPenIndex);
            f.Set(SectionSettings, nameof(TossuptimerRingInIndex), mTossuptimerRingInIndex);
            f.Set(SectionSettings, nameof(TossuptimerRingInValue), mTossuptimerRingInValue);
            f.Set(SectionSettings, nameof(TossuptimerNonTimedReadingModeIndex), mTossuptimerNonTimedReadingModeIndex);
            f.Set(SectionSettings, nameof(TossuptimerPausedRingInTimerIndex), mTossuptimerPausedRingInTimerIndex);
            f.Set(SectionSettings, nameof(TossuptimerResetIncorrectIndex), mTossuptimerResetIncorrectIndex);
            f.Set(SectionSettings, nameof(TossuptimerResetIncorrectTypeIndex), mTossuptimerResetIncorrectTypeIndex);
            f.Set(SectionSettings, nameof(TossuptimerResetIncorrectValue), mTossuptimerResetIncorrectValue);
            f.Set(SectionSettings, nameof(TossuptimerPreserveMinRingInIndex), mTossuptimerPreserveMinRingInIndex);
            f.Set(SectionSettings, nameof(TossuptimerPreserveMinRingInValue), mTossuptimerPreserveMinRingInValue);
            f.Set(SectionSettings, nameof(TossuptimerAddTimeAfterIndex), mTossuptimerAddTimeAfterIndex);
            f.Set(SectionSettings, nameof(TossuptimerAddTimeAfterValue), mTossuptimerAddTimeAfterValue);
            f.Set(SectionSettings, nameof(TossuptimerTimedAnswerIndex), mTossuptimerTimedAnswerIndex);
            f.Set(SectionSettings, nameof(TossuptimerTimedAnswerValue), mTossuptimerTimedAnswerValue);
            f.Set(SectionSettings, nameof(TossuptimerTimedAnswerExpSoundIndex), mTossuptimerTimedAnswerExpSoundIndex);
            f.Set(SectionSettings, nameof(TossuptimerComputationTimeIndex), mTossuptimerComputationTimeIndex);
            f.Set(SectionSettings, nameof(TossuptimerComputationTimeValue), mTossuptimerComputationTimeValue);
            f.Set(SectionSettings, nameof(TossuptimerPlayRingInTimeSoundIndex), mTossuptimerPlayRingInTimeSoundIndex);
            f.Set(SectionSettings, nameof(TossuptimerDisplayRingTimerIndex), mTossuptimerDisplayRingTimerIndex);
            f.Set(SectionSettings, nameof(TossuptimerDisplayRingTimerValue), mTossuptimerDisplayRingTimerValue);
            f.Set(SectionSettings, nameof(TossuptimerPlayRingInAlertIndex), mTossuptimerPlayRingInAlertIndex);
            f.Set(SectionSettings, nameof(TossuptimerEarlyRingInDetIndex), mTossuptimerEarlyRingInDetIndex);
            f.Set(SectionSettings, nameof(TossuptimerAutoDetectRinginIndex), mTossuptimerAutoDetectRinginIndex);
            f.Set(SectionSettings, nameof(TossuptimerDispAnswerTimerAlert), mTossuptimerDispAnswerTimerAlert);
            f.Set(SectionSettings, nameof(TossuptimerDispAnswerTimerSeconds), mTossuptimerDispAnswerTimerSeconds);
            f.Set(SectionSettings, nameof(TossuptimerPlayAnswerAlertSound), mTossuptimerPlayAnswerAlertSound);
            f.Set(SectionSettings, nameof(BonuspartNumPartsValue), mBonuspartNumPartsValue);
            f.Set(SectionSettings, nameof(BonuspartPointsValue), mBonuspartPointsValue);
            f.Set(SectionSettings, nameof(BonuspartQuestSweepIndex), mBonuspartQuestSweepIndex);
            f.Set(SectionSettings, nameof(BonuspartQuestSweepValue), mBonuspartQuestSweepValue);
            f.Set(SectionSettings, nameof(BonusquestiondelibDelibIndex), mBonusquestiondelibDelibIndex);
            f.Set(SectionSettings, nameof(BonusquestiondelibDelibValue), mBonusquestiondelibDelibValue);
            f.Set(SectionSettings, nameof(BonusquestiondelibEnableEndDelibIndex), mBonusquestiondelibEnableEndDelibIndex);
            f.Set(SectionSettings, nameof(BonusquestiondelibAnswerDuringDelibIndex), mBonusquestiondelibAnswerDuringDelibIndex);
            f.Set(SectionSettings, nameof(BonusquestiondelibAlertIndex), mBonusquestiondelibAlertIndex);
            f.Set(SectionSettings, nameof(BonusquestiondelibAlertValue), mBonusquestiondelibAlertValue);
            f.Set(SectionSettings, nameof(BonusquestiondelibPlayDelibAlertSoundIndex), mBonusquestiondelibPlayDelibAlertSoundIndex);
            f.Set(SectionSettings, nameof(BonusquestiondelibPlayDelibExpSoundIndex), mBonusquestiondelibPlayDelibExpSoundIndex);
            f.Set(SectionSettings, nameof(BonusquestiontimerTimedAnswerIndex), mBonusquestiontimerTimedAnswerIndex);
            f.Set(SectionSettings, nameof(BonusquestiontimerControllingTeamValue), mBonusquestiontimerControllingTeamValue);
            f.Set(SectionSettings, nameof(BonusquestiontimerOtherTeamValue), mBonusquestiontimerOtherTeamValue);
            f.Set(SectionSettings, nameof(BonusquestiontimerCompTimeContTeamIndex), mBonusquestiontimerCompTimeContTeamIndex);
            f.Set(SectionSettings, nameof(BonusquestiontimerTimeImmIndex), mBonusquestiontimerTimeImmIndex);
            f.Set(SectionSettings, nameof(BonusquestiontimerDispAnswerTimerAlert), mBonusquestiontimerDispAnswerTimerAlert);
            f.Set(SectionSettings, nameof(BonusquestiontimerDispAnswerTimerSeconds), mBonusquestiontimerDispAnswerTimerSeconds);
            f.Set(SectionSettings, nameof(BonusquestiontimerPlayAnswerAlertSound), mBonusquestiontimerPlayAnswerAlertSound);
            f.Set(SectionSettings, nameof(BonusquestiontimerPlayAnswerExpSoundIndex), mBonusquestiontimerPlayAnswerExpSoundIndex);
            f.Set(SectionSettings, nameof(ReboundingbouncebackEnableIndex), mReboundingbouncebackEnableIndex);
            f.Set(SectionSettings, nameof(ReboundingbouncebackImmediateIndex), mReboundingbouncebackImmediateIndex);
            f.Set(SectionSettings, nameof(TeamquestionDelibTimerAlertIndex), mTeamquestionDelibTimerAlertIndex);
            f.Set(SectionSettings, nameof(TeamquestionDelibTimerValue), mTeamquestionDelibTimerValue);
            f.Set(SectionSettings, nameof(TeamquestionPlayDelibSoundIndex), mTeamquestionPlayDelibSoundIndex);
            f.Set(SectionSettings, nameof(TeamquestionEnableEndDelibIndex), mTeamquestionEnableEndDelibIndex);
            f.Set(SectionSettings, nameof(TeamquestionSoundIntervalIndex), mTeamquestionSoundIntervalIndex);
            f.Set(SectionSettings, nameof(UseTimeouts), mUseTimeouts);
            f.Set(SectionSettings, nameof(Timeout1Name), mTimeout1Name);
            f.Set(SectionSettings, nameof(Timeout1Seconds), mTimeout1Seconds);
            f.Set(SectionSettings, nameof(Timeout2Name), mTimeout2Name);
            f.Set(SectionSettings, nameof(Timeout2Seconds), mTimeout2Seconds);
            f.Set(SectionSettings, nameof(Timeout3Name), mTimeout3Name);
            f.Set(SectionSettings, nameof(Timeout3Seconds), mTimeout3Seconds);
            f.Set(SectionSettings, nameof(Timeout4Name), mTimeout4Name);
            f.Set(SectionSettings, nameof(Timeout4Seconds), mTimeout4Seconds);
            f.Set(SectionSettings, nameof(Timeout5Name), mTimeout5Name);
            f.Set(SectionSettings, nameof(Timeout5Seconds), mTimeout5Seconds);
            f.Set(SectionSettings, nameof(TimeoutAlertIndex), mTimeoutAlertIndex);
            f.Set(SectionSettings, nameof(TimeoutAlertValue), mTimeoutAlertValue);
            f.Set(SectionSettings, nameof(SndStandard), mSndStandard);
            f.Set(SectionSettings, nameof(SndPlaybackOn), mSndPlaybackOn);
            f.Set(SectionSettings, nameof(SndTeamSpecific), mSndTeamSpecific);
            f.Set(SectionSettings, nameof(SndPlayerSpecific), mSndPlayerSpecific);
        }

        /// <summary>
        /// With roundOnly, the round setup and the structure settings keep their values.
        /// </summary>
        internal void ReadSettings(KeyValueFile f, bool roundOnly)
        {
            // The structure and round-setup keys are skipped for a round file. Each key read
            // passes the field's current value as fallback, so a key missing from the file leaves
            // that setting as it is.
            if (!roundOnly)
            {
                mNumTeamsDropDownIndex = f.GetInt(SectionSettings, nameof(NumTeamsDropDownIndex), mNumTeamsDropDownIndex);
                mPlayersPerTeamDropDownIndex = f.GetInt(SectionSettings, nameof(PlayersPerTeamDropDownIndex), mPlayersPerTeamDropDownIndex);
                mNumPlayersIndividual = f.GetInt(SectionSettings, nameof(NumPlayersIndividual), mNumPlayersIndividual);
                mMRNumRoundsIndex = f.GetInt(SectionSettings, nameof(MRNumRoundsIndex), mMRNumRoundsIndex);
                mMRRound1File = f.GetString(SectionSettings, nameof(MRRound1File), mMRRound1File);
                mMRRound2File = f.GetString(SectionSettings, nameof(MRRound2File), mMRRound2File);
                mMRRound3File = f.GetString(SectionSettings, nameof(MRRound3File), mMRRound3File);
                mMRRound4File = f.GetString(SectionSettings, nameof(MRRound4File), mMRRound4File);
                mMRRound5File = f.GetString(SectionSettings, nameof(MRRound5File), mMRRound5File);
                mMRRound6File = f.GetString(SectionSettings, nameof(MRRound6File), mMRRound6File);
                // UseTeams wins when present; otherwise it is the opposite of the saved
                // UseIndividuals, and with neither key the current UseIndividuals decides.
                // Example: a file with only UseIndividuals=True gives UseTeams false.
                mUseTeams = f.GetBool(SectionSettings, nameof(UseTeams), !f.GetBool(SectionSettings, nameof(UseIndividuals), mUseIndividuals));
                // Set directly here because the fields bypass the property setters that keep the
                // pair opposite.
                mUseIndividuals = !mUseTeams;
            }
            // From here on, keys are read for both a full and a round-only load.
            mFontSize = f.GetInt(SectionSettings, nameof(FontSize), mFontSize);
            mPubFontSize = f.GetInt(SectionSettings, nameof(PubFontSize), mPubFontSize);
            mIsFlipped = f.GetBool(SectionSettings, nameof(IsFlipped), mIsFlipped);
            mDisplayScoreboxesIndex = f.GetInt(SectionSettings, nameof(DisplayScoreboxesIndex), mDisplayScoreboxesIndex);
            mDisplayScoresOnMobileIndex = f.GetInt(SectionSettings, nameof(DisplayScoresOnMobileIndex), mDisplayScoresOnMobileIndex);
            mStartingScore = f.GetInt(SectionSettings, nameof(StartingScore), mStartingScore);
            mTeam1InitScore = f.GetInt(SectionSettings, nameof(Team1InitScore), mTeam1InitScore);
            mTeam2InitScore = f.GetInt(SectionSettings, nameof(Team2InitScore), mTeam2InitScore);
            mTeam3InitScore = f.GetInt(SectionSettings, nameof(Team3InitScore), mTeam3InitScore);
            mTeam4InitScore = f.GetInt(SectionSettings, nameof(Team4InitScore), mTeam4InitScore);
            mTeam5InitScore = f.GetInt(SectionSettings, nameof(Team5InitScore), mTeam5InitScore);
            mTeam6InitScore = f.GetInt(SectionSettings, nameof(Team6InitScore), mTeam6InitScore);
            mTeam7InitScore = f.GetInt(SectionSettings, nameof(Team7InitScore), mTeam7InitScore);
            mTeam8InitScore = f.GetInt(SectionSettings, nameof(Team8InitScore), mTeam8InitScore);
            mTeam9InitScore = f.GetInt(SectionSettings, nameof(Team9InitScore), mTeam9InitScore);
            mTeam10InitScore = f.GetInt(SectionSettings, nameof(Team10InitScore), mTeam10InitScore);
            mBannerPath = f.GetString(SectionSettings, nameof(BannerPath), mBannerPath);
            mUseTossUpQuestions = f.GetBool(SectionSettings, nameof(UseTossUpQuestions), mUseTossUpQuestions);
            mActivateBonusQuestions = f.GetBool(SectionSettings, nameof(ActivateBonusQuestions), mActivateBonusQuestions);
            mTeamquestionActivateQuestion = f.GetBool(SectionSettings, nameof(TeamquestionActivateQuestion), mTeamquestionActivateQuestion);
            mBonusQuestionFollowTossupIndex = f.GetInt(SectionSettings, nameof(BonusQuestionFollowTossupIndex), mBonusQuestionFollowTossupIndex);
            mBonusControlIndex = f.GetInt(SectionSettings, nameof(BonusControlIndex), mBonusControlIndex);
            mFastModeIndex = f.GetInt(SectionSettings, nameof(FastModeIndex), mFastModeIndex);
            mEndQAdvancesQuestion = f.GetBool(SectionSettings, nameof(EndQAdvancesQuestion), mEndQAdvancesQuestion);
            mTimerExpiredDropDownIndex = f.GetInt(SectionSettings, nameof(TimerExpiredDropDownIndex), mTimerExpiredDropDownIndex);
            mRoundTimerDropDownIndex = f.GetInt(SectionSettings, nameof(RoundTimerDropDownIndex), mRoundTimerDropDownIndex);
            mRoundType = f.GetInt(SectionSettings, nameof(RoundType), mRoundType);
            mRinginidentRingInLimitIndex = f.GetInt(SectionSettings, nameof(RinginidentRingInLimitIndex), mRinginidentRingInLimitIndex);
            mUseAllRingIn = f.GetBool(SectionSettings, nameof(UseAllRingIn), mUseAllRingIn);
            mTossUpPointValue = f.GetInt(SectionSettings, nameof(TossUpPointValue), mTossUpPointValue);
            mEarlyBonusIndex = f.GetInt(SectionSettings, nameof(EarlyBonusIndex), mEarlyBonusIndex);
            mEarlyBonusPoints = f.GetInt(SectionSettings, nameof(EarlyBonusPoints), mEarlyBonusPoints);
            mEarlyPenaltyIndex = f.GetInt(SectionSettings, nameof(EarlyPenaltyIndex), mEarlyPenaltyIndex);
            mEarlyPenaltyPoints = f.GetInt(SectionSettings, nameof(EarlyPenaltyPoints), mEarlyPenaltyPoints);
            mWronganswerPenaltyIndex = f.GetInt(SectionSettings, nameof(WronganswerPenaltyIndex), mWronganswerPenaltyIndex);
            mWronganswerPoints = f.GetInt(SectionSettings, nameof(WronganswerPoints), mWronganswerPoints);
            mWronganswerInvokePenaltyOnIndex = f.GetInt(SectionSettings, nameof(WronganswerInvokePenaltyOnIndex), mWronganswerInvokePenaltyOnIndex);
            mWronganswerEarlyPenaltyActionIndex = f.GetInt(SectionSettings, nameof(WronganswerEarlyPenaltyActionIndex), mWronganswerEarlyPenaltyActionIndex);
            mWronganswerEarlyPenOnIndex = f.GetInt(SectionSettings, nameof(WronganswerEarlyPenOnIndex), mWronganswerEarlyPenOnIndex);
            mWronganswerEarlyPenActionIndex = f.GetInt(SectionSettings, nameof(WronganswerEarlyPenActionIndex), mWronganswerEarlyPenActionIndex);
            mWrongnaswerEarlyPoints = f.GetInt(SectionSettings, nameof(WrongnaswerEarlyPoints), mWrongnaswerEarlyPoints);
            mWronganswerEarlyAnswerPenIndex = f.GetInt(SectionSettings, nameof(WronganswerEarlyAnswerPenIndex), mWronganswerEarlyAnswerPenIndex);
            mTossuptimerRingInIndex = f.GetInt(SectionSettings, nameof(TossuptimerRingInIndex), mTossuptimerRingInIndex);
            mTossuptimerRingInValue = f.GetInt(SectionSettings, nameof(TossuptimerRingInValue), mTossuptimerRingInValue);
            mTossuptimerNonTimedReadingModeIndex = f.GetInt(SectionSettings, nameof(TossuptimerNonTimedReadingModeIndex), mTossuptimerNonTimedReadingModeIndex);
            mTossuptimerPausedRingInTimerIndex = f.GetInt(SectionSettings, nameof(TossuptimerPausedRingInTimerIndex), mTossuptimerPausedRingInTimerIndex);
            mTossuptimerResetIncorrectIndex = f.GetInt(SectionSettings, nameof(TossuptimerResetIncorrectIndex), mTossuptimerResetIncorrectIndex);
            mTossuptimerResetIncorrectTypeIndex = f.GetInt(SectionSettings, nameof(TossuptimerResetIncorrectTypeIndex), mTossuptimerResetIncorrectTypeIndex);
            mTossuptimerResetIncorrectValue = f.GetInt(SectionSettings, nameof(TossuptimerResetIncorrectValue), mTossuptimerResetIncorrectValue);
            mTossuptimerPreserveMinRingInIndex = f.GetInt(SectionSettings, nameof(TossuptimerPreserveMinRingInIndex), mTossuptimerPreserveMinRingInIndex);
            mTossuptimerPreserveMinRingInValue = f.GetInt(SectionSettings, nameof(TossuptimerPreserveMinRingInValue), mTossuptimerPreserveMinRingInValue);
            mTossuptimerAddTimeAfterIndex = f.GetInt(SectionSettings, nameof(TossuptimerAddTimeAfterIndex), mTossuptimerAddTimeAfterIndex);
            mTossuptimerAddTimeAfterValue = f.GetInt(SectionSettings, nameof(TossuptimerAddTimeAfterValue), mTossuptimerAddTimeAfterValue);
            mTossuptimerTimedAnswerIndex = f.GetInt(SectionSettings, nameof(TossuptimerTimedAnswerIndex), mTossuptimerTimedAnswerIndex);
            mTossuptimerTimedAnswerValue = f.GetInt(SectionSettings, nameof(TossuptimerTimedAnswerValue), mTossuptimerTimedAnswerValue);
            mTossuptimerTimedAnswerExpSoundIndex = f.GetInt(SectionSettings, nameof(TossuptimerTimedAnswerExpSoundIndex), mTossuptimerTimedAnswerExpSoundIndex);
            mTossuptimerComputationTimeIndex = f.GetInt(SectionSettings, nameof(TossuptimerComputationTimeIndex), mTossuptimerComputationTimeIndex);
            mTossuptimerComputationTimeValue = f.GetInt(SectionSettings, nameof(TossuptimerComputationTimeValue), mTossuptimerComputationTimeValue);
            mTossuptimerPlayRingInTimeSoundIndex = f.GetInt(SectionSettings, nameof(TossuptimerPlayRingInTimeSoundIndex), mTossuptimerPlayRingInTimeSoundIndex);
            mTossuptimerDisplayRingTimerIndex = f.GetInt(SectionSettings, nameof(TossuptimerDisplayRingTimerIndex), mTossuptimerDisplayRingTimerIndex);
            mTossuptimerDisplayRingTimerValue = f.GetInt(SectionSettings, nameof(TossuptimerDisplayRingTimerValue), mTossuptimerDisplayRingTimerValue);
            mTossuptimerPlayRingInAlertIndex = f.GetInt(SectionSettings, nameof(TossuptimerPlayRingInAlertIndex), mTossuptimerPlayRingInAlertIndex);
            mTossuptimerEarlyRingInDetIndex = f.GetInt(SectionSettings, nameof(TossuptimerEarlyRingInDetIndex), mTossuptimerEarlyRingInDetIndex);
            mTossuptimerAutoDetectRinginIndex = f.GetInt(SectionSettings, nameof(TossuptimerAutoDetectRinginIndex), mTossuptimerAutoDetectRinginIndex);
            mTossuptimerDispAnswerTimerAlert = f.GetInt(SectionSettings, nameof(TossuptimerDispAnswerTimerAlert), mTossuptimerDispAnswerTimerAlert);
            mTossuptimerDispAnswerTimerSeconds = f.GetInt(SectionSettings, nameof(TossuptimerDispAnswerTimerSeconds), mTossuptimerDispAnswerTimerSeconds);
            mTossuptimerPlayAnswerAlertSound = f.GetInt(SectionSettings, nameof(TossuptimerPlayAnswerAlertSound), mTossuptimerPlayAnswerAlertSound);
            mBonuspartNumPartsValue = f.GetInt(SectionSettings, nameof(BonuspartNumPartsValue), mBonuspartNumPartsValue);
            mBonuspartPointsValue = f.GetInt(SectionSettings, nameof(BonuspartPointsValue), mBonuspartPointsValue);
            mBonuspartQuestSweepIndex = f.GetInt(SectionSettings, nameof(BonuspartQuestSweepIndex), mBonuspartQuestSweepIndex);
            mBonuspartQuestSweepValue = f.GetInt(SectionSettings, nameof(BonuspartQuestSweepValue), mBonuspartQuestSweepValue);
            mBonusquestiondelibDelibIndex = f.GetInt(SectionSettings, nameof(BonusquestiondelibDelibIndex), mBonusquestiondelibDelibIndex);
            mBonusquestiondelibDelibValue = f.GetInt(SectionSettings, nameof(BonusquestiondelibDelibValue), mBonusquestiondelibDelibValue);
            mBonusquestiondelibEnableEndDelibIndex = f.GetInt(SectionSettings, nameof(BonusquestiondelibEnableEndDelibIndex), mBonusquestiondelibEnableEndDelibIndex);
            mBonusquestiondelibAnswerDuringDelibIndex = f.GetInt(SectionSettings, nameof(BonusquestiondelibAnswerDuringDelibIndex), mBonusquestiondelibAnswerDuringDelibIndex);
            mBonusquestiondelibAlertIndex = f.GetInt(SectionSettings, nameof(BonusquestiondelibAlertIndex), mBonusquestiondelibAlertIndex);
            mBonusquestiondelibAlertValue = f.GetInt(SectionSettings, nameof(BonusquestiondelibAlertValue), mBonusquestiondelibAlertValue);
            mBonusquestiondelibPlayDelibAlertSoundIndex = f.GetInt(SectionSettings, nameof(BonusquestiondelibPlayDelibAlertSoundIndex), mBonusquestiondelibPlayDelibAlertSoundIndex);
            mBonusquestiondelibPlayDelibExpSoundIndex = f.GetInt(SectionSettings, nameof(BonusquestiondelibPlayDelibExpSoundIndex), mBonusquestiondelibPlayDelibExpSoundIndex);
            mBonusquestiontimerTimedAnswerIndex = f.GetInt(SectionSettings, nameof(BonusquestiontimerTimedAnswerIndex), mBonusquestiontimerTimedAnswerIndex);
            mBonusquestiontimerControllingTeamValue = f.GetInt(SectionSettings, nameof(BonusquestiontimerControllingTeamValue), mBonusquestiontimerControllingTeamValue);
            mBonusquestiontimerOtherTeamValue = f.GetInt(SectionSettings, nameof(BonusquestiontimerOtherTeamValue), mBonusquestiontimerOtherTeamValue);
            mBonusquestiontimerCompTimeContTeamIndex = f.GetInt(SectionSettings, nameof(BonusquestiontimerCompTimeContTeamIndex), mBonusquestiontimerCompTimeContTeamIndex);
            mBonusquestiontimerTimeImmIndex = f.GetInt(SectionSettings, nameof(BonusquestiontimerTimeImmIndex), mBonusquestiontimerTimeImmIndex);
            mBonusquestiontimerDispAnswerTimerAlert = f.GetInt(SectionSettings, nameof(BonusquestiontimerDispAnswerTimerAlert), mBonusquestiontimerDispAnswerTimerAlert);
            mBonusquestiontimerDispAnswerTimerSeconds = f.GetInt(SectionSettings, nameof(BonusquestiontimerDispAnswerTimerSeconds), mBonusquestiontimerDispAnswerTimerSeconds);
            mBonusquestiontimerPlayAnswerAlertSound = f.GetInt(SectionSettings, nameof(BonusquestiontimerPlayAnswerAlertSound), mBonusquestiontimerPlayAnswerAlertSound);
            mBonusquestiontimerPlayAnswerExpSoundIndex = f.GetInt(SectionSettings, nameof(BonusquestiontimerPlayAnswerExpSoundIndex), mBonusquestiontimerPlayAnswerExpSoundIndex);
            mReboundingbouncebackEnableIndex = f.GetInt(SectionSettings, nameof(ReboundingbouncebackEnableIndex), mReboundingbouncebackEnableIndex);
            mReboundingbouncebackImmediateIndex = f.GetInt(SectionSettings, nameof(ReboundingbouncebackImmediateIndex), mReboundingbouncebackImmediateIndex);
            mTeamquestionDelibTimerAlertIndex = f.GetInt(SectionSettings, nameof(TeamquestionDelibTimerAlertIndex), mTeamquestionDelibTimerAlertIndex);
            mTeamquestionDelibTimerValue = f.GetInt(SectionSettings, nameof(TeamquestionDelibTimerValue), mTeamquestionDelibTimerValue);
            mTeamquestionPlayDelibSoundIndex = f.GetInt(SectionSettings, nameof(TeamquestionPlayDelibSoundIndex), mTeamquestionPlayDelibSoundIndex);
            mTeamquestionEnableEndDelibIndex = f.GetInt(SectionSettings, nameof(TeamquestionEnableEndDelibIndex), mTeamquestionEnableEndDelibIndex);
            mTeamquestionSoundIntervalIndex = f.GetInt(SectionSettings, nameof(TeamquestionSoundIntervalIndex), mTeamquestionSoundIntervalIndex);
            mUseTimeouts = f.GetBool(SectionSettings, nameof(UseTimeouts), mUseTimeouts);
            mTimeout1Name = f.GetString(SectionSettings, nameof(Timeout1Name), mTimeout1Name);
            mTimeout1Seconds = f.GetInt(SectionSettings, nameof(Timeout1Seconds), mTimeout1Seconds);
            mTimeout2Name = f.GetString(SectionSettings, nameof(Timeout2Name), mTimeout2Name);
            mTimeout2Seconds = f.GetInt(SectionSettings, nameof(Timeout2Seconds), mTimeout2Seconds);
            mTimeout3Name = f.GetString(SectionSettings, nameof(Timeout3Name), mTimeout3Name);
            mTimeout3Seconds = f.GetInt(SectionSettings, nameof(Timeout3Seconds), mTimeout3Seconds);
            mTimeout4Name = f.GetString(SectionSettings, nameof(Timeout4Name), mTimeout4Name);
            mTimeout4Seconds = f.GetInt(SectionSettings, nameof(Timeout4Seconds), mTimeout4Seconds);
            mTimeout5Name = f.GetString(SectionSettings, nameof(Timeout5Name), mTimeout5Name);
            mTimeout5Seconds = f.GetInt(SectionSettings, nameof(Timeout5Seconds), mTimeout5Seconds);
            mTimeoutAlertIndex = f.GetInt(SectionSettings, nameof(TimeoutAlertIndex), mTimeoutAlertIndex);
            mTimeoutAlertValue = f.GetInt(SectionSettings, nameof(TimeoutAlertValue), mTimeoutAlertValue);
            mSndStandard = f.GetBool(SectionSettings, nameof(SndStandard), mSndStandard);
            mSndPlaybackOn = f.GetInt(SectionSettings, nameof(SndPlaybackOn), mSndPlaybackOn);
            mSndTeamSpecific = f.GetBool(SectionSettings, nameof(SndTeamSpecific), mSndTeamSpecific);
            mSndPlayerSpecific = f.GetBool(SectionSettings, nameof(SndPlayerSpecific), mSndPlayerSpecific);
        }

        private void WriteTeams(KeyValueFile f)
        {
            List<TeamData> teams = TeamsData;
            // Count is stored so that ReadLists can stop at the smaller of the saved and the
            // existing slots.
            f.Set(SectionTeams, "Count", teams.Count);
            for (int i = 0; i < teams.Count; i++)
            {
                // Zero-based: the third player of the first team is saved as Team0.Player2.Name,
                // Team0.Player2.KeypadId and Team0.Player2.RefPlayerId.
                string team = "Team" + i;
                f.Set(SectionTeams, team + ".Name", teams[i].Name);
                f.Set(SectionTeams, team + ".RefTeamId", teams[i].RefTeamId);
                f.Set(SectionTeams, team + ".PlayerCount", teams[i].Players.Count);
                for (int k = 0; k < teams[i].Players.Count; k++)
                    WritePerson(f, SectionTeams, team + ".Player" + k, teams[i].Players[k]);
            }
        }

        private void WriteIndividuals(KeyValueFile f)
        {
            // Individuals use their own section, with Count and the prefixes Individual0,
            // Individual1 and so on.
            TrulyObservableCollection<PersonsData> persons = IndividualsData.mPersons;
            f.Set(SectionIndividuals, "Count", persons.Count);
            for (int k = 0; k < persons.Count; k++)
                WritePerson(f, SectionIndividuals, "Individual" + k, persons[k]);
        }

        private void WritePerson(KeyValueFile f, string section, string prefix, PersonsData person)
        {
            // Only name, keypad id and reference id are kept; other person values are not saved.
            f.Set(section, prefix + ".Name", person.Name);
            f.Set(section, prefix + ".KeypadId", person.KeypadId);
            f.Set(section, prefix + ".RefPlayerId", person.RefPlayerId);
        }

        private void WriteRoster(KeyValueFile f, RosterData r)
        {
            // Roster keys also carry each team's TeamId and each player's PlayerId, which
            // ReadRoster uses to rebuild the ids; RefPlayerId is not part of the roster.
            f.Set(SectionRoster, "TeamCount", r.RosterTeamData.Count);
            for (int i = 0; i < r.RosterTeamData.Count; i++)
            {
                TeamData team = r.RosterTeamData[i];
                string prefix = "Team" + i;
                f.Set(SectionRoster, prefix + ".TeamId", team.TeamId);
                f.Set(SectionRoster, prefix + ".Name", team.Name);
                f.Set(SectionRoster, prefix + ".PlayerCount", team.Players.Count);
                for (int k = 0; k < team.Players.Count; k++)
                {
                    string player = prefix + ".Player" + k;
                    f.Set(SectionRoster, player + ".PlayerId", team.Players[k].PlayerId);
                    f.Set(SectionRoster, player + ".Name", team.Players[k].Name);
                    f.Set(SectionRoster, player + ".KeypadId", team.Players[k].KeypadId);
                }
            }
            // Roster individuals are written in the same Roster section after the teams, under
            // Individual prefixes with their own count.
            TrulyObservableCollection<PersonsData> persons = r.RosterIndividuals.mPersons;
            f.Set(SectionRoster, "IndividualCount", persons.Count);
            for (int k = 0; k < persons.Count; k++)
            {
                string individual = "Individual" + k;
                f.Set(SectionRoster, individual + ".PlayerId", persons[k].PlayerId);
                f.Set(SectionRoster, individual + ".Name", persons[k].Name);
                f.Set(SectionRoster, individual + ".KeypadId", persons[k].KeypadId);
            }
        }

        /// <summary>
        /// Applies the saved teams and individuals by position, through the setters, to the slots
        /// that exist; the state file also refills the roster.
        /// </summary>
        private void ReadLists(KeyValueFile f, bool playersChanged, bool individualsChanged, bool withRoster)
        {
            // Resizing comes first so the saved names land on slots of the new size.
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;
            if (playersChanged)
                ReInitPlayers();
            if (individualsChanged)
                ReInitIndividualData();

            List<TeamData> teams = TeamsData;
            if (teams != null)
            {
                // Only slots that exist are filled: a file with 12 teams fills the ten slots and
                // ignores the rest, and a team saved with 5 players fills only 4 when the team has
                // 4.
                int count = Math.Min(f.GetInt(SectionTeams, "Count", teams.Count), teams.Count);
                for (int i = 0; i < count; i++)
                {
                    string team = "Team" + i;
                    // Values are assigned through the TeamData and PersonsData properties; a
                    // missing key keeps the slot's current value.
                    teams[i].Name = f.GetString(SectionTeams, team + ".Name", teams[i].Name);
                    teams[i].RefTeamId = f.GetInt(SectionTeams, team + ".RefTeamId", teams[i].RefTeamId);
                    int players = Math.Min(f.GetInt(SectionTeams, team + ".PlayerCount", teams[i].Players.Count), teams[i].Players.Count);
                    for (int k = 0; k < players; k++)
                        ReadPerson(f, SectionTeams, team + ".Player" + k, teams[i].Players[k]);
                }
            }

            if (IndividualsData != null)
            {
                TrulyObservableCollection<PersonsData> persons = IndividualsData.mPersons;
                // The same clamping as for teams: persons beyond the smaller of the saved Count
                // and the current length are left alone.
                int count = Math.Min(f.GetInt(SectionIndividuals, "Count", persons.Count), persons.Count);
                for (int k = 0; k < count; k++)
                    ReadPerson(f, SectionIndividuals, "Individual" + k, persons[k]);
            }

            // The roster changes only for the state file, and only when it has a Roster section;
            // the result is copied into the existing RosterData object instead of replacing it.
            if (withRoster && RosterData != null && f.HasSection(SectionRoster))
                RosterData.CopyFrom(ReadRoster(f));
            AppLogic.CanCheckSlammers = canCheck;
        }

        private void ReadPerson(KeyValueFile f, string section, string prefix, PersonsData person)
        {
            person.Name = f.GetString(section, prefix + ".Name", person.Name);
            person.KeypadId = f.GetInt(section, prefix + ".KeypadId", person.KeypadId);
            person.RefPlayerId = f.GetInt(section, prefix + ".RefPlayerId", person.RefPlayerId);
        }

        /// <summary>
        /// Builds a new roster from the [Roster] section: the saved teams and players, then default
        /// teams of 15 players up to ten teams, then the saved individuals. Each id is the saved
        /// PlayerId, the position in the list where none is saved.
        /// </summary>
        private RosterData ReadRoster(KeyValueFile f)
        {
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;
            RosterData r = new RosterData(0, 0, 0);

            // A missing TeamCount reads as 0, so a file without roster teams still yields ten
            // default teams from the fill below.
            int teamCount = f.GetInt(SectionRoster, "TeamCount", 0);
            for (int i = 0; i < teamCount; i++)
            {
                string prefix = "Team" + i;
                // Missing keys fall back to positions: team i gets id i and the name Team id+1,
                // and player k gets PlayerId k, the name Player k+1 and keypad id teamId * 15 + k,
                // so player 3 of team 2 defaults to keypad 33.
                int teamId = f.GetInt(SectionRoster, prefix + ".TeamId", i);
                TeamData team = new TeamData(f.GetString(SectionRoster, prefix + ".Name", "Team " + (teamId + 1)), teamId, -1, 8, 8);
                // A new empty collection receives exactly the players listed in the file.
                team.Players = new TrulyObservableCollection<PersonsData>();
                int playerCount = f.GetInt(SectionRoster, prefix + ".PlayerCount", 0);
                for (int k = 0; k < playerCount; k++)
                {
                    string player = prefix + ".Player" + k;
                    team.Players.Add(new PersonsData(f.GetString(SectionRoster, player + ".Name", "Player " + (k + 1)),
                        teamId, f.GetInt(SectionRoster, player + ".PlayerId", k),
                        f.GetInt(SectionRoster, player + ".KeypadId", teamId * 15 + k), "", 8, 8));
                }
                r.RosterTeamData.Add(team);
            }
            // Tops the roster up to ten teams with ids above the highest so far: saved ids 0 to 3
            // lead to new teams 4 to 9 with 15 players each, and a file with ten or more teams
            // gets none.
            while (r.RosterTeamData.Count < 10)
            {
                int teamId = r.GetHighestTeamId() + 1;
                TeamData team = new TeamData("Team " + (teamId + 1), teamId, -1, 8, 8);
                team.Clear(15);
                r.RosterTeamData.Add(team);
            }

            // A missing IndividualCount gives no individuals; unlike teams they are not topped up.
            int individualCount = f.GetInt(SectionRoster, "IndividualCount", 0);
            for (int k = 0; k < individualCount; k++)
            {
                string individual = "Individual" + k;
                // Individuals default to PlayerId k, the name Player k+1 and keypad id k + 1, and
                // carry -1 as team.
                r.RosterIndividuals.mPersons.Add(new PersonsData(f.GetString(SectionRoster, individual + ".Name", "Player " + (k + 1)),
                    -1, f.GetInt(SectionRoster, individual + ".PlayerId", k),
                    f.GetInt(SectionRoster, individual + ".KeypadId", k + 1), "", 8, 8, 0, 0, 1));
            }
            AppLogic.CanCheckSlammers = canCheck;
            return r;
        }

        /// <summary>
        /// Stores the value and raises the caller's name only when the value differs; returns
        /// whether it did.
        /// </summary>
        private bool Set<T>(ref T field, T value, [CallerMemberName] string name = null)
        {
            // EqualityComparer<T>.Default compares strings and numbers by value and the
            // object-typed list fields by Equals.
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            // name comes from CallerMemberName, so a setter that calls Set raises its own property
            // name.
            OnPropertyChanged(name);
            return true;
        }

        protected void OnPropertyChanged(string name)
        {
            // The handler is copied first so an unsubscribe between the null check and the call
            // cannot leave it null.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
