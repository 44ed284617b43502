/*
 * Picks one color from the pool and applies it to every material of every listed renderer. This
 * runs at Start when atStart is set, or whenever RandomColorize is called.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace RandomizeSuite
{
	public class RandomizeColor : MonoBehaviour
	{
		public bool atStart = true;

		public ColorsPool colorsPool;

		public List<MeshRenderer> meshesRenderer = new List<MeshRenderer>();

		void Start()
		{
			if (!atStart)
				return;

			RandomColorize();
		}

		public void RandomColorize()
		{
			if (colorsPool == null || colorsPool.colors.Count == 0 || this.meshesRenderer.Count == 0)
				return;

			// One color is drawn per call and shared by all renderers, not one per renderer.
			Color randomColor = colorsPool.colors[UnityEngine.Random.Range(0, colorsPool.colors.Count)];

			for (int j = 0; j < this.meshesRenderer.Count; j++)
			{
				for (int i = 0; i < this.meshesRenderer[j].materials.Length; i++)
				{
					this.meshesRenderer[j].materials[i].color = randomColor;
				}
			}
		}
	}
}
