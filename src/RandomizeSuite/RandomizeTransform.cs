/*
 * Randomizes the scale, rotation and position of each listed target, each one switched on by its
 * own flag, with every axis drawn between the matching min and max vectors. The uniform options
 * copy the drawn x value to all three axes. The local options choose local or world space for
 * rotation and position, while scale is always set as local scale. RandomizeAll runs at Start when
 * atStart is set, or can be called later. The list methods support editor tooling.
 */
using UnityEngine;
using System.Collections.Generic;

namespace RandomizeSuite
{
	public class RandomizeTransform : MonoBehaviour
	{
		public List<GameObject> targets = new List<GameObject>();

		public bool atStart = true;

		public bool scaleRandom = false;
		public bool scaleUniform = true;
		public Vector3 scaleMin = Vector3.one;
		public Vector3 scaleMax = Vector3.one;

		public bool rotationRandom = false;
		public bool rotationLocal = true;
	    public bool rotationUniform = false;
		public Vector3 rotationMin = Vector3.one;
		public Vector3 rotationMax = Vector3.one;

		public bool positionRandom = false;
		public bool positionLocal = true;
		public bool positionUniform = false;
		public Vector3 positionMin = Vector3.one;
		public Vector3 positionMax = Vector3.one;

		void Start()
		{
			if (!atStart)
				return;

			RandomizeAll();
		}

		public void RandomizeScale(GameObject _target)
		{
			if (_target == null)
				return;

			// Each axis is drawn on its own, so with a uniform scale only the x range matters. For
			// example, min (1,2,2) and max (3,5,5) give the same value between 1 and 3 on all
			// three axes.
			Vector3 newScale = RandomVector3(scaleMin, scaleMax);
			if (scaleUniform)
				UniformVector3(ref newScale, newScale.x);

			if (scaleUniform)
				_target.transform.localScale = newScale;
			else
				_target.transform.localScale = newScale;
		}

		public void RandomizeRotation(GameObject _target)
		{
			if (_target == null)
				return;

			Vector3 newRotation = RandomVector3(rotationMin, rotationMax);
			if (rotationUniform)
				UniformVector3(ref newRotation, newRotation.x);

			if (rotationLocal)
				_target.transform.localEulerAngles = newRotation;
			else
				_target.transform.eulerAngles = newRotation;
		}

		public void RandomizePosition(GameObject _target)
		{
			if (_target == null)
				return;

			Vector3 newPosition = RandomVector3(positionMin, positionMax);
			if (positionUniform)
				UniformVector3(ref newPosition, newPosition.x);

			if (positionLocal)
				_target.transform.localPosition = newPosition;
			else
				_target.transform.position = newPosition;
		}

		public void RandomizeAll()
		{
			if (targets.Count == 0)
				return;

			for (int i = 0; i < targets.Count; i++)
			{
				if (scaleRandom)
					RandomizeScale(targets[i]);

				if (rotationRandom)
					RandomizeRotation(targets[i]);

				if (positionRandom)
					RandomizePosition(targets[i]);
			}
		}

		private void UniformVector3(ref Vector3 _toUniformize, float _value)
		{
			_toUniformize = new Vector3(_value, _value, _value);
		}

		private Vector3 RandomVector3(Vector3 _min, Vector3 _max)
		{
			// Float Random.Range treats both bounds as inclusive.
			return new Vector3(Random.Range(_min.x, _max.x), Random.Range(_min.y, _max.y), Random.Range(_min.z, _max.z));
		}

		public void AddNewElement()
		{
			// Adds an empty slot to fill in the inspector; RandomizeAll passes null entries to
			// methods that return early on null.
			this.targets.Add(null);
		}

		public void RemoveLastElement()
		{
			if (this.targets.Count > 0)
				this.targets.RemoveAt(this.targets.Count - 1);
		}

		public void RemoveSpecificElement(int _index)
		{
			this.targets.RemoveAt(_index);
		}

		public void ClearList()
		{
			this.targets.Clear();
		}
	}
}
