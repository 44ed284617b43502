/*
 * Editor-created asset holding a list of objects; RandomizeObject picks one entry at random and
 * instantiates a copy of it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RandomizeSuite
{
	[Serializable]
	[CreateAssetMenu(fileName = "GameObjectsPool", menuName = "Randomize Suite/GameObjects Pool", order = 1)]
	public class GameObjectPool : ScriptableObject
	{
		[SerializeField]
		public List<GameObject> gameobjects = new List<GameObject>();
	}
}
