/*
 * Editor-created asset holding a list of strings; GetRandomString returns one chosen uniformly,
 * since int Random.Range excludes Count as an index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Serialization;

namespace RandomizeSuite
{
	[CreateAssetMenu(fileName = "StringPool", menuName = "Randomize Suite/String Pool", order = 1)]
	public class StringPool : ScriptableObject
	{
		[FormerlySerializedAs("_Strings")]
		public List<string> _Strings;

		public string GetRandomString()
		{
			return _Strings[Random.Range(0, _Strings.Count)];
		}
	}
}
