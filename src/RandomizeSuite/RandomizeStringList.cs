/*
 * A singleton kept across scene loads that draws random strings from one StringPool or several,
 * one at a time or in batches. A batch without duplicates copies the pool contents into a working
 * list and removes each pick from it, so no string is returned twice. When the pools hold fewer
 * strings than requested, it logs a message and falls back to independent draws that may repeat.
 * Awake sets the static instance that callers read, so it has to run before any of them use it.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

namespace RandomizeSuite
{
	public class RandomizeStringList : MonoBehaviour
	{
		public static RandomizeStringList instance;

		public string GetRandomString(StringPool _list)
		{
			if (_list == null || _list._Strings.Count == 0)
				return string.Empty;

			return _list.GetRandomString();
		}

		/// <summary>
		/// Picks a pool uniformly first and then a string within it, so a string in a two-entry
		/// pool is drawn more often than one in a ten-entry pool.
		/// </summary>
		public string GetRandomString(List<StringPool> _lists)
		{
			if (_lists == null || _lists.Count == 0)
				return string.Empty;

			int randomIndex = Random.Range(0, _lists.Count);

			return _lists[randomIndex].GetRandomString();
		}

		public List<string> GetRandomStrings(StringPool _list, int _numberRequired, bool duplicateAllowed = false)
		{
			List<string> randomSetStrings = new List<string>();
			List<string> singleEntryStrings = new List<string>();

			if (_list == null || _list._Strings.Count == 0 || _numberRequired <= 0)
				return randomSetStrings;

			// For example, asking for 5 strings without duplicates from a pool of 3 switches to
			// duplicates allowed.
			if (_list._Strings.Count < _numberRequired && !duplicateAllowed)
			{
				Debug.Log("Not enough element in " + _list.name + " to have no duplicate");
				duplicateAllowed = true;
			}

			if (!duplicateAllowed)
				singleEntryStrings = new List<string>(_list._Strings);

			for (int i = 0; i < _numberRequired; i++)
			{
				if (duplicateAllowed)
				{
					randomSetStrings.Add(GetRandomString(_list));
				}
				else
				{
					// Each removal shrinks the range: with 4 entries the first index is 0 to 3,
					// the next 0 to 2.
					int randomIndex = Random.Range(0, singleEntryStrings.Count);

					randomSetStrings.Add(singleEntryStrings[randomIndex]);
					singleEntryStrings.RemoveAt(randomIndex);
				}
			}

			return randomSetStrings;
		}

		public List<string> GetRandomStrings(List<StringPool> _lists, int _numberRequired, bool duplicateAllowed = false)
		{
			List<string> randomSetStrings = new List<string>();
			List<string> singleEntryStrings = new List<string>();

			if (_lists == null || _numberRequired <= 0)
				return randomSetStrings;

			if (!duplicateAllowed)
			{
				int totalStringNumber = 0;

				foreach (StringPool stringList in _lists)
				{
					totalStringNumber += stringList._Strings.Count;
				}

				if (totalStringNumber < _numberRequired)
				{
					Debug.Log("Not enough element in _lists to have no duplicate");
					duplicateAllowed = true;
				}
				else
				{
					foreach (StringPool stringList in _lists)
					{
						singleEntryStrings = singleEntryStrings.Concat(stringList._Strings).ToList();
					}
				}
			}

			for (int i = 0; i < _numberRequired; i++)
			{
				if (duplicateAllowed)
				{
					int listRandomIndex = Random.Range(0, _lists.Count);
					randomSetStrings.Add(_lists[listRandomIndex].GetRandomString());
				}

				else
				{
					int randomIndex = Random.Range(0, singleEntryStrings.Count);

					randomSetStrings.Add(singleEntryStrings[randomIndex]);
					singleEntryStrings.RemoveAt(randomIndex);
				}
			}

			return randomSetStrings;
		}


		void Awake()
		{
			if (instance == null)
				instance = this;
			else if (instance != this)
				Destroy(gameObject);

			DontDestroyOnLoad(gameObject);
		}

	}
}
