// Stand-in for UnityEngine's PlayerPrefs (Unity engine is absent): ints, floats and strings kept in a JSON file at
// PlayerPrefs.FilePath (stand-in extra), written on each change and on Save, so progress survives a restart.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Values load from the file on first use, or when FilePath is set, and live in one dictionary;
	/// an unreadable file gives a warning and an empty set. A getter of another type returns its
	/// default. On reload, a number that fits an int and has no '.', 'e' or 'E' comes back as an
	/// int, and any other number as a float.
	/// </summary>
	public static class PlayerPrefs
	{
		static string s_FilePath;
		static Dictionary<string, object> s_Values;

		public static string FilePath
		{
			get => s_FilePath ?? "playerprefs.json";
			set { s_FilePath = value; s_Values = null; _ = Values; }
		}

		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null)
					return s_Values;
				s_Values = new Dictionary<string, object>();
				try
				{
					if (File.Exists(FilePath))
					{
						using JsonDocument d = JsonDocument.Parse(File.ReadAllText(FilePath));
						foreach (JsonProperty p in d.RootElement.EnumerateObject())
							s_Values[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString()
								: p.Value.TryGetInt32(out int i) && p.Value.GetRawText().IndexOfAny(new[] { '.', 'e', 'E' }) < 0 ? i : (object)p.Value.GetSingle();
					}
				}
				catch (Exception e) when (e is JsonException || e is IOException || e is InvalidOperationException || e is FormatException)
				{
					Debug.LogWarning("PlayerPrefs: cannot read " + FilePath + ": " + e.Message);
				}
				return s_Values;
			}
		}

		static T Get<T>(string _Key, T _Default) => Values.TryGetValue(_Key, out object v) && v is T t ? t : _Default;
		static void Set(string _Key, object _Value) { Values[_Key] = _Value; Save(); }

		public static int GetInt(string _Key, int _Default = 0) => Get(_Key, _Default);
		public static float GetFloat(string _Key, float _Default = 0f) => Get(_Key, _Default);
		public static string GetString(string _Key, string _Default = "") => Get(_Key, _Default);
		public static void SetInt(string _Key, int _Value) => Set(_Key, _Value);
		public static void SetFloat(string _Key, float _Value) => Set(_Key, _Value);
		public static void SetString(string _Key, string _Value) => Set(_Key, _Value ?? "");
		public static bool HasKey(string _Key) => Values.ContainsKey(_Key);
		public static void DeleteKey(string _Key) { if (Values.Remove(_Key)) Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }

		public static void Save()
		{
			using MemoryStream s = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(s, new JsonWriterOptions { Indented = true, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			{
				w.WriteStartObject();
				foreach (KeyValuePair<string, object> p in Values)
				{
					if (p.Value is string str)
						w.WriteString(p.Key, str);
					else if (p.Value is int i)
						w.WriteNumber(p.Key, i);
					else
					{
						float v = (float)p.Value;
						string f = float.IsFinite(v) ? v.ToString("R", CultureInfo.InvariantCulture) : "0";
						w.WritePropertyName(p.Key);
						w.WriteRawValue(f.IndexOfAny(new[] { '.', 'E' }) < 0 ? f + ".0" : f, true);
					}
				}
				w.WriteEndObject();
			}
			string dir = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(dir);
			File.WriteAllBytes(FilePath, s.ToArray());
		}
	}
}
