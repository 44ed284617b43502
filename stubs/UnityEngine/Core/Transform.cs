// Stand-in for UnityEngine's Transform and Space (Unity engine is absent): parent/children, local and world position,
// rotation and scale (world = parent x local), Translate, Rotate, RotateAround, LookAt, Find(path), child enumeration.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();
		internal Vector3 m_Pos, m_Scale = Vector3.one;
		internal Quaternion m_Rot = Quaternion.identity;

		public Transform parent { get { return m_Parent; } set { SetParent(value); } }
		public int childCount => m_Children.Count;
		public Transform GetChild(int index) { return m_Children[index]; }
		/// <summary>
		/// This enumerates a copy of the child list, so reparenting children inside a foreach does
		/// not disturb the loop, whereas Unity's enumerator walks the live child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }

		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
				if ((t = t.m_Children.Find(c => c.gameObject.m_Name == part)) == null)
					return null;
			return t;
		}

		public void SetParent(Transform p, bool worldPositionStays = true)
		{
			if (ReferenceEquals(p, m_Parent))
				return;
			for (Transform t = p; t != null; t = t.m_Parent)
				if (t == this)
					return;
			Vector3 pos = position, scale = Lossy();
			Quaternion rot = rotation;
			bool was = gameObject.activeInHierarchy;
			Link(p);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 ps = p == null ? Vector3.one : p.Lossy();
				m_Scale = new Vector3(Div(scale.x, ps.x), Div(scale.y, ps.y), Div(scale.z, ps.z));
			}
			if (was != gameObject.activeInHierarchy)
				Engine.Refresh(gameObject);
		}

		internal void Link(Transform _Parent)
		{
			m_Parent?.m_Children.Remove(this);
			m_Parent = _Parent;
			_Parent?.m_Children.Add(this);
		}

		internal Transform Replace(Type _Type)
		{
			var n = (Transform)Activator.CreateInstance(_Type, true);
			n.m_GameObject = gameObject;
			n.m_Pos = m_Pos; n.m_Rot = m_Rot; n.m_Scale = m_Scale; n.m_Parent = m_Parent;
			if (m_Parent != null)
				m_Parent.m_Children[m_Parent.m_Children.IndexOf(this)] = n;
			n.m_Children.AddRange(m_Children);
			foreach (Transform c in m_Children)
				c.m_Parent = n;
			gameObject.m_Components[0] = gameObject.m_Transform = n;
			m_Destroyed = true;
			return n;
		}

		static float Div(float _A, float _B) { return _B == 0f ? 0f : _A / _B; }
		internal Vector3 Lossy() { return m_Parent == null ? m_Scale : Vector3.Scale(m_Parent.Lossy(), m_Scale); }
		internal Vector3 TransformPoint(Vector3 _P)
		{
			Vector3 v = m_Pos + m_Rot * Vector3.Scale(m_Scale, _P);
			return m_Parent == null ? v : m_Parent.TransformPoint(v);
		}
		internal Vector3 InverseTransformPoint(Vector3 _W)
		{
			Vector3 v = Quaternion.Inverse(m_Rot) * ((m_Parent == null ? _W : m_Parent.InverseTransformPoint(_W)) - m_Pos);
			return new Vector3(Div(v.x, m_Scale.x), Div(v.y, m_Scale.y), Div(v.z, m_Scale.z));
		}

		public Vector3 localPosition { get { return m_Pos; } set { m_Pos = value; } }
		public Quaternion localRotation { get { return m_Rot; } set { m_Rot = value; } }
		public Vector3 localScale { get { return m_Scale; } set { m_Scale = value; } }
		public Vector3 position
		{
			get { return m_Parent == null ? m_Pos : m_Parent.TransformPoint(m_Pos); }
			set { m_Pos = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return m_Parent == null ? m_Rot : m_Parent.rotation * m_Rot; }
			set { m_Rot = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}
		/// <summary>
		/// This property is write-only in this stub, whereas Unity's eulerAngles can also be read.
		/// </summary>
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// This property is write-only in this stub, whereas Unity's localEulerAngles can also be
		/// read.
		/// </summary>
		public Vector3 localEulerAngles { set { m_Rot = Quaternion.Euler(value); } }
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.World ? translation : rotation * translation; }
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.World)
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			else
				m_Rot = m_Rot * Quaternion.AngleAxis(angle, axis);
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.sqrMagnitude > 0f)
				rotation = Quaternion.LookRotation(d, Vector3.up);
		}
	}
}
