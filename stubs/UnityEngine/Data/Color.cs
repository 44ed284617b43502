// Stand-in for UnityEngine's Color and Color32 (Unity engine is absent): RGBA colours as floats and bytes.
using System;
using System.Globalization;

namespace UnityEngine
{
	/// <summary>
	/// Colours compare with == by a small squared-distance tolerance but with Equals exactly, and
	/// turn into bytes by clamping each channel to 0–1 and rounding it to 0–255.
	/// </summary>
	[Serializable]
	public struct Color : IEquatable<Color>
	{
		public float r, g, b, a;
		public Color(float _R, float _G, float _B, float _A) { r = _R; g = _G; b = _B; a = _A; }
		public Color(float _R, float _G, float _B) : this(_R, _G, _B, 1f) { }
		public static Color white => new Color(1f, 1f, 1f);
		public static Color red => new Color(1f, 0f, 0f);
		public static Color green => new Color(0f, 1f, 0f);
		public static Color blue => new Color(0f, 0f, 1f);
		public static Color cyan => new Color(0f, 1f, 1f);
		public static Color yellow => new Color(1f, 0.921568632f, 0.0156862754f);
		public static bool operator ==(Color _A, Color _B)
		{
			float dr = _A.r - _B.r, dg = _A.g - _B.g, db = _A.b - _B.b, da = _A.a - _B.a;
			return dr * dr + dg * dg + db * db + da * da < 9.99999944E-11f;
		}
		public static bool operator !=(Color _A, Color _B) => !(_A == _B);
		public static implicit operator Color32(Color _C) => new Color32(B(_C.r), B(_C.g), B(_C.b), B(_C.a));
		public static implicit operator Color(Color32 _C) => new Color(_C.r / 255f, _C.g / 255f, _C.b / 255f, _C.a / 255f);
		static byte B(float _F) => (byte)Math.Round(Mathf.Clamp01(_F) * 255f);
		public bool Equals(Color _O) => r == _O.r && g == _O.g && b == _O.b && a == _O.a;
		public override bool Equals(object _O) => _O is Color c && Equals(c);
		public override int GetHashCode() => HashCode.Combine(r, g, b, a);
		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
	}

	[Serializable]
	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte _R, byte _G, byte _B, byte _A) { r = _R; g = _G; b = _B; a = _A; }
	}
}
