// Stand-in for UnityEngine's Quaternion (Unity engine is absent): rotations with Unity's Euler order (Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Euler builds rotations as a product of axis-angle quaternions, and vectors are rotated with
	/// a cross-product form. eulerAngles sets Z to 0 near ±90° pitch and wraps each angle into
	/// 0–360. Slerp flips the sign of the second quaternion to take the shorter arc, uses linear
	/// weights when the two are nearly equal, and renormalizes the result.
	/// </summary>
	[Serializable]
	public struct Quaternion : IEquatable<Quaternion>
	{
		public float x, y, z, w;
		public Quaternion(float _X, float _Y, float _Z, float _W) { x = _X; y = _Y; z = _Z; w = _W; }
		public static Quaternion identity => new Quaternion(0f, 0f, 0f, 1f);

		public static Quaternion AngleAxis(float _Angle, Vector3 _Axis)
		{
			Vector3 a = _Axis.normalized;
			if (a.sqrMagnitude == 0f)
				return identity;
			double h = _Angle * Mathf.Deg2Rad * 0.5;
			float s = (float)Math.Sin(h);
			return new Quaternion(a.x * s, a.y * s, a.z * s, (float)Math.Cos(h));
		}

		public static Quaternion Euler(float _X, float _Y, float _Z) =>
			AngleAxis(_Y, Vector3.up) * AngleAxis(_X, Vector3.right) * AngleAxis(_Z, Vector3.forward);
		public static Quaternion Euler(Vector3 _Euler) => Euler(_Euler.x, _Euler.y, _Euler.z);

		public Vector3 eulerAngles
		{
			get
			{
				float sx = 2f * (w * x - y * z), ex, ey, ez;
				if (Math.Abs(sx) > 0.999999f)
				{
					ex = Math.Sign(sx) * 90f;
					ey = (float)Math.Atan2(-2f * (x * z - w * y), 1f - 2f * (y * y + z * z)) * Mathf.Rad2Deg;
					ez = 0f;
				}
				else
				{
					ex = (float)Math.Asin(sx) * Mathf.Rad2Deg;
					ey = (float)Math.Atan2(2f * (x * z + w * y), 1f - 2f * (x * x + y * y)) * Mathf.Rad2Deg;
					ez = (float)Math.Atan2(2f * (x * y + w * z), 1f - 2f * (x * x + z * z)) * Mathf.Rad2Deg;
				}
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
			set { this = Euler(value); }
		}

		static float Wrap(float _A) { _A %= 360f; return (_A < 0f ? _A + 360f : _A) + 0f; }

		public static Quaternion LookRotation(Vector3 _Forward) => LookRotation(_Forward, Vector3.up);
		public static Quaternion LookRotation(Vector3 _Forward, Vector3 _Up)
		{
			Vector3 f = _Forward.normalized;
			// A zero forward vector gives identity here without the warning that Unity logs for
			// it.
			if (f.sqrMagnitude == 0f)
				return identity;
			Vector3 r = Vector3.Cross(_Up, f).normalized;
			if (r.sqrMagnitude == 0f)
				r = (Vector3.right - f * f.x).normalized;
			Vector3 u = Vector3.Cross(f, r);
			float t = r.x + u.y + f.z, s;
			if (t > 0f)
			{
				s = (float)Math.Sqrt(t + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (r.x > u.y && r.x > f.z)
			{
				s = (float)Math.Sqrt(1f + r.x - u.y - f.z) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (u.y > f.z)
			{
				s = (float)Math.Sqrt(1f + u.y - r.x - f.z) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			s = (float)Math.Sqrt(1f + f.z - r.x - u.y) * 2f;
			return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, 0.25f * s, (r.y - u.x) / s);
		}

		public static Quaternion Inverse(Quaternion _Q) => new Quaternion(-_Q.x, -_Q.y, -_Q.z, _Q.w);
		public static float Dot(Quaternion _A, Quaternion _B) => _A.x * _B.x + _A.y * _B.y + _A.z * _B.z + _A.w * _B.w;

		public static Quaternion Slerp(Quaternion _A, Quaternion _B, float _T)
		{
			_T = Mathf.Clamp01(_T);
			float d = Dot(_A, _B);
			if (d < 0f) { d = -d; _B = new Quaternion(-_B.x, -_B.y, -_B.z, -_B.w); }
			float ka = 1f - _T, kb = _T;
			if (d < 0.9995f)
			{
				double th = Math.Acos(d), st = Math.Sin(th);
				ka = (float)(Math.Sin((1f - _T) * th) / st);
				kb = (float)(Math.Sin(_T * th) / st);
			}
			Quaternion q = new Quaternion(_A.x * ka + _B.x * kb, _A.y * ka + _B.y * kb, _A.z * ka + _B.z * kb, _A.w * ka + _B.w * kb);
			float m = (float)Math.Sqrt(Dot(q, q));
			return new Quaternion(q.x / m, q.y / m, q.z / m, q.w / m);
		}

		public static Quaternion operator *(Quaternion _A, Quaternion _B) => new Quaternion(
			_A.w * _B.x + _A.x * _B.w + _A.y * _B.z - _A.z * _B.y,
			_A.w * _B.y - _A.x * _B.z + _A.y * _B.w + _A.z * _B.x,
			_A.w * _B.z + _A.x * _B.y - _A.y * _B.x + _A.z * _B.w,
			_A.w * _B.w - _A.x * _B.x - _A.y * _B.y - _A.z * _B.z);

		public static Vector3 operator *(Quaternion _Q, Vector3 _V)
		{
			Vector3 q = new Vector3(_Q.x, _Q.y, _Q.z);
			Vector3 t = 2f * Vector3.Cross(q, _V);
			return _V + _Q.w * t + Vector3.Cross(q, t);
		}

		public static bool operator ==(Quaternion _A, Quaternion _B) => Dot(_A, _B) > 0.999999f;
		public static bool operator !=(Quaternion _A, Quaternion _B) => !(_A == _B);
		public bool Equals(Quaternion _O) => x == _O.x && y == _O.y && z == _O.z && w == _O.w;
		public override bool Equals(object _O) => _O is Quaternion q && Equals(q);
		public override int GetHashCode() => HashCode.Combine(x, y, z, w);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w);
	}
}
