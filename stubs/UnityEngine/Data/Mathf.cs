// Stand-in for UnityEngine's Mathf and Random (Unity engine is absent): float math and a seedable random source.
using System;

namespace UnityEngine
{
	/// <summary>
	/// The float helpers compute in double through System.Math and cast back. Random draws every
	/// value from one shared System.Random that InitState replaces.
	/// </summary>
	public static class Mathf
	{
		public const float PI = (float)Math.PI, Deg2Rad = PI / 180f, Rad2Deg = 180f / PI;
		public static readonly float Epsilon = float.Epsilon, Infinity = float.PositiveInfinity;
		public static float Abs(float _F) => Math.Abs(_F);
		public static int Abs(int _I) => Math.Abs(_I);
		public static float Min(float _A, float _B) => _A < _B ? _A : _B;
		public static int Min(int _A, int _B) => _A < _B ? _A : _B;
		public static float Max(float _A, float _B) => _A > _B ? _A : _B;
		public static int Max(int _A, int _B) => _A > _B ? _A : _B;
		public static float Clamp(float _V, float _Min, float _Max) => _V < _Min ? _Min : _V > _Max ? _Max : _V;
		public static int Clamp(int _V, int _Min, int _Max) => _V < _Min ? _Min : _V > _Max ? _Max : _V;
		public static float Clamp01(float _V) => Clamp(_V, 0f, 1f);
		public static float Lerp(float _A, float _B, float _T) => _A + (_B - _A) * Clamp01(_T);
		public static float Pow(float _F, float _P) => (float)Math.Pow(_F, _P);
		public static float Sqrt(float _F) => (float)Math.Sqrt(_F);
		public static float Tan(float _F) => (float)Math.Tan(_F);
		public static float Floor(float _F) => (float)Math.Floor(_F);
		public static int FloorToInt(float _F) => (int)Math.Floor(_F);
		public static int CeilToInt(float _F) => (int)Math.Ceiling(_F);
		public static int RoundToInt(float _F) => (int)Math.Round(_F);
		public static bool Approximately(float _A, float _B) => Math.Abs(_B - _A) < Math.Max(1e-6f * Math.Max(Math.Abs(_A), Math.Abs(_B)), Epsilon * 8f);
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();
		/// <summary>
		/// A seed reproduces the System.Random sequence for that seed, not the one Unity's
		/// generator gives.
		/// </summary>
		public static void InitState(int _Seed) { s_Random = new System.Random(_Seed); }
		public static int Range(int _Min, int _Max) => _Min < _Max ? s_Random.Next(_Min, _Max) : _Min > _Max ? _Max + 1 + s_Random.Next(_Min - _Max) : _Min;
		public static float Range(float _Min, float _Max) => _Min + (_Max - _Min) * value;
		public static float value => (float)(s_Random.Next(0, 16777217) / 16777216.0);
		public static Vector2 insideUnitCircle { get { Vector2 v; do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
		public static Vector3 insideUnitSphere { get { Vector3 v; do v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); while (v.sqrMagnitude > 1f); return v; } }
	}
}
