// Stand-in for UnityEngine's Vector2, Vector3 and Rect (Unity engine is absent): the value types with Unity's semantics.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Both vectors compare with == when their squared distance is below 9.99999944E-11, but with
	/// Equals exactly. They normalize to zero when the length is at most 1e-5. They convert into
	/// each other implicitly: Vector2 to Vector3 with z set to 0, and back by dropping z.
	/// Vector3.Angle returns 0 when either vector is near zero and clamps the cosine before Acos.
	/// Rect only holds four floats.
	/// </summary>
	[Serializable]
	public struct Vector2 : IEquatable<Vector2>
	{
		public float x, y;
		public Vector2(float _X, float _Y) { x = _X; y = _Y; }
		public static Vector2 zero => new Vector2(0f, 0f);
		public static Vector2 one => new Vector2(1f, 1f);
		public static Vector2 down => new Vector2(0f, -1f);
		public static Vector2 left => new Vector2(-1f, 0f);
		public static Vector2 right => new Vector2(1f, 0f);
		public float sqrMagnitude => x * x + y * y;
		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public Vector2 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public static float Distance(Vector2 _A, Vector2 _B) => (_A - _B).magnitude;
		public static Vector2 operator +(Vector2 _A, Vector2 _B) => new Vector2(_A.x + _B.x, _A.y + _B.y);
		public static Vector2 operator -(Vector2 _A, Vector2 _B) => new Vector2(_A.x - _B.x, _A.y - _B.y);
		public static Vector2 operator -(Vector2 _A) => new Vector2(-_A.x, -_A.y);
		public static Vector2 operator *(Vector2 _A, float _D) => new Vector2(_A.x * _D, _A.y * _D);
		public static Vector2 operator *(float _D, Vector2 _A) => new Vector2(_A.x * _D, _A.y * _D);
		public static Vector2 operator /(Vector2 _A, float _D) => new Vector2(_A.x / _D, _A.y / _D);
		public static bool operator ==(Vector2 _A, Vector2 _B) => (_A - _B).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector2 _A, Vector2 _B) => !(_A == _B);
		public static implicit operator Vector3(Vector2 _V) => new Vector3(_V.x, _V.y, 0f);
		public static implicit operator Vector2(Vector3 _V) => new Vector2(_V.x, _V.y);
		public bool Equals(Vector2 _O) => x == _O.x && y == _O.y;
		public override bool Equals(object _O) => _O is Vector2 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1})", x, y);
	}

	[Serializable]
	public struct Vector3 : IEquatable<Vector3>
	{
		public float x, y, z;
		public Vector3(float _X, float _Y, float _Z) { x = _X; y = _Y; z = _Z; }
		public static Vector3 zero => new Vector3(0f, 0f, 0f);
		public static Vector3 one => new Vector3(1f, 1f, 1f);
		public static Vector3 up => new Vector3(0f, 1f, 0f);
		public static Vector3 left => new Vector3(-1f, 0f, 0f);
		public static Vector3 right => new Vector3(1f, 0f, 0f);
		public static Vector3 forward => new Vector3(0f, 0f, 1f);
		public static Vector3 back => new Vector3(0f, 0f, -1f);
		public float sqrMagnitude => x * x + y * y + z * z;
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }
		public void Set(float _X, float _Y, float _Z) { x = _X; y = _Y; z = _Z; }
		public static float SqrMagnitude(Vector3 _V) => _V.sqrMagnitude;
		public static float Distance(Vector3 _A, Vector3 _B) => (_A - _B).magnitude;
		public static float Dot(Vector3 _A, Vector3 _B) => _A.x * _B.x + _A.y * _B.y + _A.z * _B.z;
		public static Vector3 Cross(Vector3 _A, Vector3 _B) => new Vector3(_A.y * _B.z - _A.z * _B.y, _A.z * _B.x - _A.x * _B.z, _A.x * _B.y - _A.y * _B.x);
		public static Vector3 Scale(Vector3 _A, Vector3 _B) => new Vector3(_A.x * _B.x, _A.y * _B.y, _A.z * _B.z);
		public static float Angle(Vector3 _From, Vector3 _To)
		{
			float d = (float)Math.Sqrt(_From.sqrMagnitude * _To.sqrMagnitude);
			return d < 1e-15f ? 0f : (float)Math.Acos(Mathf.Clamp(Dot(_From, _To) / d, -1f, 1f)) * Mathf.Rad2Deg;
		}
		public static Vector3 Lerp(Vector3 _A, Vector3 _B, float _T) => _A + (_B - _A) * Mathf.Clamp01(_T);
		public static Vector3 operator +(Vector3 _A, Vector3 _B) => new Vector3(_A.x + _B.x, _A.y + _B.y, _A.z + _B.z);
		public static Vector3 operator -(Vector3 _A, Vector3 _B) => new Vector3(_A.x - _B.x, _A.y - _B.y, _A.z - _B.z);
		public static Vector3 operator -(Vector3 _A) => new Vector3(-_A.x, -_A.y, -_A.z);
		public static Vector3 operator *(Vector3 _A, float _D) => new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
		public static Vector3 operator *(float _D, Vector3 _A) => new Vector3(_A.x * _D, _A.y * _D, _A.z * _D);
		public static Vector3 operator /(Vector3 _A, float _D) => new Vector3(_A.x / _D, _A.y / _D, _A.z / _D);
		public static bool operator ==(Vector3 _A, Vector3 _B) => (_A - _B).sqrMagnitude < 9.99999944E-11f;
		public static bool operator !=(Vector3 _A, Vector3 _B) => !(_A == _B);
		public bool Equals(Vector3 _O) => x == _O.x && y == _O.y && z == _O.z;
		public override bool Equals(object _O) => _O is Vector3 v && Equals(v);
		public override int GetHashCode() => HashCode.Combine(x, y, z);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
	}

	[Serializable]
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float _X, float _Y, float _Width, float _Height) { x = _X; y = _Y; width = _Width; height = _Height; }
	}
}
