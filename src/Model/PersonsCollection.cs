/*
 * Holds a match's participants as one observable list and makes the most recently built instance
 * reachable through a static field. Add and remove calls mark the list as changed, and IsDirty
 * combines that flag with each person's own flag until ClearDirty resets both. SetDefaults
 * rebuilds the list with numbered placeholders. The lookup methods return a team's first
 * unconnected seat, a range by index, or a team's players capped by the chosen players-per-team
 * option.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace QuizBowlMatch.Model
{
	[DataContract]
	class PersonsCollection : INotifyPropertyChanged
	{
		[DataMember(Name = "Persons List")]
		public TrulyObservableCollection<PersonsData> mPersons { get; set; }

		/// <summary>
		/// Both constructors set this, so it refers to whichever instance was built last.
		/// </summary>
		public static PersonsCollection gInstance;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Records only additions and removals made through AddPerson and RemovePerson; each
		/// PersonsData tracks its own changes.
		/// </summary>
		private bool _isDirty = false;

		public void Refresh()
		{
			OnPropertyChanged("mPersons");
		}

		public PersonsCollection()
		{
			gInstance = this;
			mPersons = new TrulyObservableCollection<PersonsData>();
		}

		public PersonsCollection(PersonsCollection p)
		{
			gInstance = this;
			mPersons = new TrulyObservableCollection<PersonsData>(p.mPersons);
		}

		public void AddPerson(PersonsData data)
		{
			mPersons.Add(data);
			_isDirty = true;
		}

		public void RemovePerson(PersonsData data)
		{
			mPersons.Remove(data);
			_isDirty = true;
		}

		public void SetDefaults(int numUsers, bool isRoster = false)
		{
			// Existing entries are dropped first, so calling this twice still leaves exactly
			// numUsers entries, labelled from 1.
			mPersons.Clear();
			for (int i = 0; i < numUsers; i++)
			{
				if (isRoster)
				{
					mPersons.Add(new PersonsData("Player " + (i + 1), -1, i, i + 1, "",
						AppData.gInstance.FontSize, AppData.gInstance.PubFontSize, 0.0, 0.0, 1));
				}
				else
				{
					mPersons.Add(new PersonsData("Empty " + (i + 1), -1, i, i + 1, "",
						AppData.gInstance.FontSize, AppData.gInstance.PubFontSize, 0.0, 0.0, 1));
				}
			}
		}

		public PersonsData FindFirstFreePerson(int teamId = -1)
		{
			foreach (PersonsData p in mPersons)
			{
				if (p.Team == teamId && !p.IsConnected)
				{
					return p;
				}
			}
			return null;
		}

		public TrulyObservableCollection<PersonsData> GetSubset(int start, int count)
		{
			TrulyObservableCollection<PersonsData> subset = new TrulyObservableCollection<PersonsData>();
			// Stops at the end of the list, so start 4 and count 3 on five persons returns only
			// the item at index 4.
			for (int i = start; i < start + count; i++)
			{
				if (i >= mPersons.Count)
				{
					break;
				}
				subset.Add(mPersons[i]);
			}
			return subset;
		}

		public TrulyObservableCollection<PersonsData> GetTeamSubset(int teamId)
		{
			TrulyObservableCollection<PersonsData> subset = new TrulyObservableCollection<PersonsData>();
			int maxPlayers = 0;
			// Indexes 0 to 3 map to 2 to 5 players. Any other index leaves maxPlayers at 0, so the
			// count check below breaks at once and the subset is empty.
			switch (AppData.gInstance.PlayersPerTeamDropDownIndex)
			{
				case 0: maxPlayers = 2; break;
				case 1: maxPlayers = 3; break;
				case 2: maxPlayers = 4; break;
				case 3: maxPlayers = 5; break;
				default:
					break;
			}
			for (int i = 0; i < mPersons.Count; i++)
			{
				if (subset.Count == maxPlayers)
				{
					break;
				}
				if (mPersons.ElementAt(i).Team == teamId)
				{
					subset.Add(mPersons.ElementAt(i));
				}
			}
			return subset;
		}

		public TrulyObservableCollection<PersonsData> GetAll()
		{
			// Returns the live list itself, so adding or removing through it does not set
			// _isDirty.
			return mPersons;
		}

		protected void OnPropertyChanged(string name)
		{
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(name));
			}
		}

		/// <summary>
		/// Returns true if any in this collection are "dirty".
		/// </summary>
		public bool IsDirty()
		{
			if (_isDirty)
			{
				return true;
			}
			foreach (PersonsData p in mPersons)
			{
				if (p.IsDirty())
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Clears all dirty flags
		/// </summary>
		public void ClearDirty()
		{
			_isDirty = false;
			foreach (PersonsData p in mPersons)
			{
				p.ClearDirty();
			}
		}

	}
}
