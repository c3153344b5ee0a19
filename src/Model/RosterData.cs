/*
 * Holds the roster: the teams with their players and the individuals that the match slots copy
 * their names from. The roster setup window edits a working copy and binds to it; the app keeps
 * its own instance in AppData.RosterData, which CopyFrom refills from that copy. Dirty tracking
 * spans every team and the individuals. People are built with the duplicate-keypad check
 * switched off, so filling a roster opens no warning.
 */
using System.Collections.Generic;
using System.ComponentModel;
using QuizBowlMatch.ViewModel;

namespace QuizBowlMatch.Model
{
    class RosterData : INotifyPropertyChanged
    {
        public List<TeamData> RosterTeamData { get; private set; }

        public PersonsCollection RosterIndividuals { get; private set; }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Builds numTeams teams named from "Team 1" with playersPerTeam players each, and
        /// numIndividuals individuals named from "Player 1".
        /// </summary>
        public RosterData(int numTeams, int playersPerTeam, int numIndividuals)
        {
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;

            RosterTeamData = new List<TeamData>();
            for (int i = 0; i < numTeams; i++)
            {
                TeamData team = new TeamData("Team " + (i + 1), i, -1, 8, 8);
                team.Clear(playersPerTeam);
                RosterTeamData.Add(team);
            }
            RosterIndividuals = new PersonsCollection();
            RosterIndividuals.SetDefaults(numIndividuals, true);

            AppLogic.CanCheckSlammers = canCheck;
        }

        /// <summary>
        /// Re-raises every team, person and both lists so the bound views re-read them.
        /// </summary>
        public void Refresh()
        {
            foreach (TeamData team in RosterTeamData)
                team.Refresh();
            RosterIndividuals.Refresh();
            OnPropertyChanged("RosterTeamData");
            OnPropertyChanged("RosterIndividuals");
        }

        public bool IsDirty()
        {
            foreach (TeamData team in RosterTeamData)
            {
                if (team.IsDirty())
                    return true;
            }
            return RosterIndividuals.IsDirty();
        }

        public void ClearDirty()
        {
            foreach (TeamData team in RosterTeamData)
                team.ClearDirty();
            RosterIndividuals.ClearDirty();
        }

        /// <summary>
        /// -1 when there are no teams, so the next new team gets id 0.
        /// </summary>
        public int GetHighestTeamId()
        {
            int highest = -1;
            foreach (TeamData team in RosterTeamData)
            {
                if (team.TeamId > highest)
                    highest = team.TeamId;
            }
            return highest;
        }

        /// <summary>
        /// -1 when there are no individuals, so the next new one gets id 0.
        /// </summary>
        public int GetHightestIndividualId()
        {
            int highest = -1;
            foreach (PersonsData person in RosterIndividuals.mPersons)
            {
                if (person.PlayerId > highest)
                    highest = person.PlayerId;
            }
            return highest;
        }

        /// <summary>
        /// Replaces the content with new copies of src's teams, players and individuals, so later
        /// edits to src do not reach this roster. The teams go into a new list, so that views
        /// given RosterTeamData again re-read it; this object and the individuals' list stay the
        /// same, and the individuals are removed from the end one by one, which lets the list
        /// unhook each of them.
        /// </summary>
        public void CopyFrom(RosterData src)
        {
            bool canCheck = AppLogic.CanCheckSlammers;
            AppLogic.CanCheckSlammers = false;

            RosterTeamData = new List<TeamData>();
            foreach (TeamData srcTeam in src.RosterTeamData)
            {
                TeamData team = new TeamData(srcTeam.Name, srcTeam.TeamId, srcTeam.RefTeamId, 8, 8);
                team.Players = new TrulyObservableCollection<PersonsData>();
                foreach (PersonsData p in srcTeam.Players)
                    team.Players.Add(new PersonsData(p.Name, srcTeam.TeamId, p.PlayerId, p.KeypadId, "", 8, 8));
                RosterTeamData.Add(team);
            }

            TrulyObservableCollection<PersonsData> persons = RosterIndividuals.mPersons;
            while (persons.Count > 0)
                persons.RemoveAt(persons.Count - 1);
            foreach (PersonsData p in src.RosterIndividuals.mPersons)
                persons.Add(new PersonsData(p.Name, -1, p.PlayerId, p.KeypadId, "", 8, 8, 0, 0, 1));

            AppLogic.CanCheckSlammers = canCheck;
        }

        protected void OnPropertyChanged(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
