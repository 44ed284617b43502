/*
 * Editor-created asset holding a list of colors; RandomizeColor picks one of them to tint mesh
 * materials.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RandomizeSuite
{
	[Serializable]
	[CreateAssetMenu(fileName = "ColorsPool", menuName = "Randomize Suite/Colors Pool", order = 1)]
	public class ColorsPool : ScriptableObject
	{
		[SerializeField]
		public List<Color> colors = new List<Color>();
	}
}
