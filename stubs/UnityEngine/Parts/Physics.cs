// Stand-in for UnityEngine's physics (Unity engine is absent): a non-kinematic Rigidbody moves by its velocity (gravity,
// rests and slides to a stop on the ground y = 0); PhysicsWorld.Step sends OnCollisionEnter / OnTriggerEnter once per
// contact between overlapping sphere and box colliders (boxes axis-aligned). Rigidbody2D and Collision2D carry state only.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum ForceMode2D { Force, Impulse }

	public sealed class Rigidbody : Component
	{
		Vector3 m_Velocity, m_AngularVelocity;
		bool m_IsKinematic;
		public Vector3 velocity { get => m_Velocity; set => m_Velocity = value; }
		public Vector3 angularVelocity { get => m_AngularVelocity; set => m_AngularVelocity = value; }
		public bool isKinematic { get => m_IsKinematic; set => m_IsKinematic = value; }

		public void AddForce(Vector3 _Force, ForceMode _Mode = ForceMode.Force)
		{
			if (m_IsKinematic) return;
			// This stub has no mass, so Force acts as Acceleration and Impulse as VelocityChange,
			// and the velocity changes at once. In Unity, Force and Impulse are divided by mass
			// and take effect at the next physics step.
			float dt = _Mode == ForceMode.Force || _Mode == ForceMode.Acceleration ? Time.fixedDeltaTime : 1f;
			m_Velocity = m_Velocity + _Force * dt;
		}

		internal void Move(float _Dt)
		{
			if (m_IsKinematic) return;
			// Gravity here is a fixed 9.81 with no useGravity switch, while Unity uses
			// Physics.gravity and lets a body opt out.
			m_Velocity.y -= 9.81f * _Dt;
			Vector3 p = transform.position + m_Velocity * _Dt;
			if (p.y <= 0f && m_Velocity.y <= 0f)
			{
				p.y = 0f;
				m_Velocity.y = 0f;
				float k = Math.Max(0f, 1f - 3f * _Dt);
				m_Velocity.x *= k;
				m_Velocity.z *= k;
				if (m_Velocity.sqrMagnitude < 0.01f) m_Velocity = Vector3.zero;
			}
			transform.position = p;
		}
	}

	public sealed class Rigidbody2D : Component
	{
		Vector2 m_Velocity;
		/// <summary>
		/// The 2D force ignores mass too, unlike Unity, which divides Force and Impulse by it.
		/// </summary>
		public void AddForce(Vector2 _Force, ForceMode2D _Mode = ForceMode2D.Force) =>
			m_Velocity = m_Velocity + _Force * (_Mode == ForceMode2D.Impulse ? 1f : Time.fixedDeltaTime);
	}

	public class Collider : Component
	{
		bool m_Enabled = true, m_IsTrigger;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger { get => m_IsTrigger; set => m_IsTrigger = value; }
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
	}

	public sealed class SphereCollider : Collider
	{
		Vector3 m_Center;
		float m_Radius = 0.5f;
		public Vector3 center { get => m_Center; set => m_Center = value; }
		public float radius { get => m_Radius; set => m_Radius = value; }
	}

	public sealed class BoxCollider : Collider
	{
		Vector3 m_Center, m_Size = Vector3.one;
		public Vector3 center { get => m_Center; set => m_Center = value; }
		public Vector3 size { get => m_Size; set => m_Size = value; }
	}

	public class Collision
	{
		public Collision(Collider _Other) { collider = _Other; }
		public Collider collider { get; }
		public Transform transform => collider.attachedRigidbody != null ? collider.attachedRigidbody.transform : collider.transform;
	}

	public class Collision2D
	{
		public GameObject gameObject { get; set; }
	}
}

namespace UnityEngine.StandIn
{
	public static class PhysicsWorld
	{
		static HashSet<(Collider, Collider)> s_Contacts = new HashSet<(Collider, Collider)>();

		struct Shape { public Collider c; public Rigidbody rb; public Vector3 pos, half; public float r; public bool box; }

		public static void Step(float _DeltaTime)
		{
			if (_DeltaTime > 0f && !float.IsInfinity(_DeltaTime))
				foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
					rb.Move(_DeltaTime);

			var shapes = new List<Shape>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
				if (c.enabled && (c is SphereCollider || c is BoxCollider)) shapes.Add(MakeShape(c));

			var now = new HashSet<(Collider, Collider)>();
			var enter = new List<(Shape, Shape)>();
			for (int i = 0; i < shapes.Count; i++)
				for (int j = i + 1; j < shapes.Count; j++)
				{
					Shape a = shapes[i], b = shapes[j];
					if (!Interacts(a, b) || !Overlap(a, b)) continue;
					now.Add((a.c, b.c));
					if (!s_Contacts.Contains((a.c, b.c)) && !s_Contacts.Contains((b.c, a.c))) enter.Add((a, b));
				}
			s_Contacts = now;
			foreach (var (a, b) in enter)
			{
				if (a.c.isTrigger || b.c.isTrigger) { Send(a, "OnTriggerEnter", b.c); Send(b, "OnTriggerEnter", a.c); }
				else { Send(a, "OnCollisionEnter", new Collision(b.c)); Send(b, "OnCollisionEnter", new Collision(a.c)); }
			}
		}

		static void Send(Shape _To, string _Message, object _Arg)
		{
			if (_To.c == null) return;
			GameObject go = _To.c.gameObject;
			go.SendMessage(_Message, _Arg, SendMessageOptions.DontRequireReceiver);
			if (_To.rb != null && _To.rb.gameObject != go) _To.rb.gameObject.SendMessage(_Message, _Arg, SendMessageOptions.DontRequireReceiver);
		}

		static bool Interacts(Shape _A, Shape _B)
		{
			if (_A.rb == null && _B.rb == null) return false;
			if (_A.rb == _B.rb || Within(_A.c.transform, _B.c.transform) || Within(_B.c.transform, _A.c.transform)) return false;
			if (_A.c.isTrigger || _B.c.isTrigger) return true;
			return (_A.rb != null && !_A.rb.isKinematic) || (_B.rb != null && !_B.rb.isKinematic);
		}

		static bool Within(Transform _T, Transform _Ancestor)
		{
			for (; _T != null; _T = _T.parent) if (_T == _Ancestor) return true;
			return false;
		}

		static Shape MakeShape(Collider _C)
		{
			Transform t = _C.transform;
			Vector3 s = Vector3.one;
			for (Transform p = t; p != null; p = p.parent) s = Vector3.Scale(s, p.localScale);
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			var shape = new Shape { c = _C, rb = _C.attachedRigidbody };
			if (_C is SphereCollider sc)
			{
				shape.pos = t.position + t.rotation * Vector3.Scale(sc.center, s);
				shape.r = sc.radius * Math.Max(s.x, Math.Max(s.y, s.z));
			}
			else if (_C is BoxCollider bc)
			{
				shape.pos = t.position + t.rotation * Vector3.Scale(bc.center, s);
				shape.half = Vector3.Scale(bc.size, s) * 0.5f;
				shape.half = new Vector3(Math.Abs(shape.half.x), Math.Abs(shape.half.y), Math.Abs(shape.half.z));
				shape.box = true;
			}
			return shape;
		}

		static bool Overlap(Shape _A, Shape _B)
		{
			if (_A.box && _B.box)
			{
				Vector3 d = _A.pos - _B.pos, h = _A.half + _B.half;
				return Math.Abs(d.x) <= h.x && Math.Abs(d.y) <= h.y && Math.Abs(d.z) <= h.z;
			}
			if (!_A.box && !_B.box) return (_A.pos - _B.pos).sqrMagnitude <= (_A.r + _B.r) * (_A.r + _B.r);
			Shape box = _A.box ? _A : _B, sphere = _A.box ? _B : _A;
			Vector3 lo = box.pos - box.half, hi = box.pos + box.half, q = sphere.pos;
			var closest = new Vector3(Math.Clamp(q.x, lo.x, hi.x), Math.Clamp(q.y, lo.y, hi.y), Math.Clamp(q.z, lo.z, hi.z));
			return (closest - q).sqrMagnitude <= sphere.r * sphere.r;
		}
	}
}
