/*
 * For each configured entry, instantiates one randomly chosen pool object as a child of the
 * entry's parent object, at the parent's local origin. This runs at Start when atStart is set, or
 * on demand. The other public methods edit the entry list for editor tooling.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RandomizeSuite
{
	public class RandomizeObject : MonoBehaviour
	{
		public bool atStart = true;

		public List<GameObjectToChange> gameobjectToRandomized = new List<GameObjectToChange>();

		void Start()
		{
			if (!atStart)
				return;

			RandomizeGameObjects();
		}

		public void RandomizeGameObjects()
		{
			if (gameobjectToRandomized.Count == 0)
				return;

			foreach (GameObjectToChange gameobjectToReplace in gameobjectToRandomized)
			{
				// Entries with no parent object, no pool or an empty pool are skipped.
				if (gameobjectToReplace.gameobjectDummy == null || gameobjectToReplace.gameobjectPool == null || gameobjectToReplace.gameobjectPool.gameobjects.Count <= 0)
					continue;

				// Random.Range with int bounds excludes the max, so the index is always 0 to
				// Count-1.
				GameObject newGameobject = gameobjectToReplace.gameobjectPool.gameobjects[UnityEngine.Random.Range(0, gameobjectToReplace.gameobjectPool.gameobjects.Count)];

				if (newGameobject.gameObject)
				{
					GameObject gameobjectClone = GameObject.Instantiate(newGameobject.gameObject, gameobjectToReplace.gameobjectDummy.transform);

					// Zeroing the local position puts the clone at the parent's origin, whatever
					// offset the source had.
					gameobjectClone.transform.localPosition = Vector3.zero;
				}
			}
		}

		//Editor Util 

		public void AddNewElement()
		{
			this.gameobjectToRandomized.Add(new GameObjectToChange());
		}

		public void RemoveLastElement()
		{
			if (this.gameobjectToRandomized.Count > 0)
				this.gameobjectToRandomized.RemoveAt(this.gameobjectToRandomized.Count - 1);
		}

		/// <summary>
		/// An index outside the list makes List.RemoveAt throw ArgumentOutOfRangeException.
		/// </summary>
		public void RemoveSpecificElement(int _index)
		{
			this.gameobjectToRandomized.RemoveAt(_index);
		}

		public void ClearList()
		{
			this.gameobjectToRandomized.Clear();
		}
	}
}
