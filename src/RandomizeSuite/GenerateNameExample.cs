/*
 * Logs ten strings drawn at start from the assigned pool through the shared RandomizeStringList
 * instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace RandomizeSuite
{
	public class GenerateNameExample : MonoBehaviour
	{
		private List<string> names = new List<string>();

		[FormerlySerializedAs("namesPool")]
		public StringPool stringsPool;

		void Start()
		{
			// The entries are distinct unless the pool holds fewer than ten.
			this.names = RandomizeStringList.instance.GetRandomStrings(this.stringsPool, 10);

			foreach (var name in this.names)
			{
				Debug.Log(name);
			}
		}
	}
}
