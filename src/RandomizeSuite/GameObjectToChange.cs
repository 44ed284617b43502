/*
 * Pairs a parent object with the pool that RandomizeObject spawns one random child from.
 */
using UnityEngine;
using System;

namespace RandomizeSuite
{
	[Serializable]
	public class GameObjectToChange
	{
		public GameObject gameobjectDummy;
		public GameObjectPool gameobjectPool;
	}
}
