// Stand-in for UnityEngine's JsonUtility (Unity engine is absent): Unity's serialization rules (public and [SerializeField]
// fields of [Serializable] types, arrays, List<T>, enums as ints; asset references as Resources paths) over System.Text.Json.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Every read and write walks one cached field list per type, with base-class fields first, and
	/// applies the same type rules both ways. Fill sets only fields whose names appear in the JSON,
	/// and leaves a field unchanged when its value has the wrong kind or fails to convert. Null
	/// nested objects are written as default instances, and objects nested more than ten levels
	/// below the root are written as empty braces.
	/// </summary>
	public static class JsonUtility
	{
		const BindingFlags c_Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly object s_Skip = new object();
		static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

		public static string ToJson(object _Obj) => ToJson(_Obj, false);
		public static string ToJson(object _Obj, bool _PrettyPrint)
		{
			if (_Obj == null)
				return "";
			MemoryStream s = new MemoryStream();
			using (Utf8JsonWriter w = new Utf8JsonWriter(s, new JsonWriterOptions { Indented = _PrettyPrint, Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
				WriteObject(w, _Obj, 0);
			return Encoding.UTF8.GetString(s.ToArray());
		}

		public static T FromJson<T>(string _Json) => FromJson(_Json, typeof(T)) is T t ? t : default;
		public static object FromJson(string _Json, Type _Type)
		{
			if (string.IsNullOrWhiteSpace(_Json))
				return null;
			using JsonDocument d = Parse(_Json);
			// A ScriptableObject type is created through ScriptableObject.CreateInstance and
			// filled here. Unity's FromJson refuses UnityEngine.Object types and accepts them only
			// through FromJsonOverwrite.
			object o = New(_Type);
			Fill(o, d.RootElement);
			return o;
		}

		public static void FromJsonOverwrite(string _Json, object _Target)
		{
			if (string.IsNullOrWhiteSpace(_Json))
				return;
			using JsonDocument d = Parse(_Json);
			Fill(_Target, d.RootElement);
		}

		internal static JsonDocument Parse(string _Json)
		{
			JsonDocument d;
			try { d = JsonDocument.Parse(_Json, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip }); }
			catch (JsonException e) { throw new ArgumentException("JSON parse error: " + e.Message, e); }
			if (d.RootElement.ValueKind == JsonValueKind.Object)
				return d;
			d.Dispose();
			throw new ArgumentException("JSON must represent an object type.");
		}

		internal static object New(Type _Type)
		{
			if (typeof(ScriptableObject).IsAssignableFrom(_Type))
				return ScriptableObject.CreateInstance(_Type);
			if (_Type.IsValueType || _Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null)
				return Activator.CreateInstance(_Type, true);
			return RuntimeHelpers.GetUninitializedObject(_Type);
		}

		static List<FieldInfo> Fields(Type _Type)
		{
			lock (s_Fields)
			{
				if (s_Fields.TryGetValue(_Type, out List<FieldInfo> l))
					return l;
				l = new List<FieldInfo>();
				for (Type t = _Type; t != null && t != typeof(object) && t != typeof(ValueType) && t != typeof(Object); t = t.BaseType)
					l.InsertRange(0, Array.FindAll(t.GetFields(c_Fields), f => !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
						&& (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) && IsFieldType(f.FieldType, true)));
				return s_Fields[_Type] = l;
			}
		}

		static bool IsPlain(Type _Type) => _Type.IsPrimitive || _Type.IsEnum || _Type == typeof(string);
		static bool IsObject(Type _Type) => typeof(Object).IsAssignableFrom(_Type);
		static bool IsComposite(Type _Type) => !IsPlain(_Type) && !_Type.IsAbstract && !IsObject(_Type) && !typeof(Delegate).IsAssignableFrom(_Type)
			&& _Type.IsDefined(typeof(SerializableAttribute), false) && !(_Type.Namespace ?? "").StartsWith("System");
		static Type Element(Type _Type) => _Type.IsArray && _Type.GetArrayRank() == 1 ? _Type.GetElementType()
			: _Type.IsGenericType && _Type.GetGenericTypeDefinition() == typeof(List<>) ? _Type.GetGenericArguments()[0] : null;
		static bool IsFieldType(Type _Type, bool _AllowList) => IsPlain(_Type) || IsObject(_Type) || IsComposite(_Type)
			|| (_AllowList && Element(_Type) is Type e && IsFieldType(e, false));

		#region Reading
		internal static void Fill(object _Target, JsonElement _Json)
		{
			foreach (FieldInfo f in Fields(_Target.GetType()))
			{
				if (!_Json.TryGetProperty(f.Name, out JsonElement v))
					continue;
				object o = Read(v, f.FieldType, f.GetValue(_Target));
				if (o != s_Skip)
					f.SetValue(_Target, o);
			}
		}

		static object Read(JsonElement _Json, Type _Type, object _Existing)
		{
			JsonValueKind k = _Json.ValueKind;
			try
			{
				if (_Type == typeof(string))
					return k == JsonValueKind.String ? _Json.GetString() : s_Skip;
				if (_Type == typeof(bool))
					return k == JsonValueKind.True || k == JsonValueKind.False ? _Json.GetBoolean() : s_Skip;
				if (_Type.IsEnum)
					return k == JsonValueKind.Number ? Enum.ToObject(_Type, _Json.GetInt64()) : k == JsonValueKind.String ? Enum.Parse(_Type, _Json.GetString(), true) : s_Skip;
				if (_Type.IsPrimitive)
					return k != JsonValueKind.Number ? s_Skip : _Json.TryGetInt64(out long l) ? Convert.ChangeType(l, _Type) : Convert.ChangeType(_Json.GetDouble(), _Type);
				if (IsObject(_Type))
					return k == JsonValueKind.String ? StandIn.Assets.Load(_Json.GetString(), _Type) : k == JsonValueKind.Null ? null : s_Skip;
				if (Element(_Type) is Type e)
				{
					int n = k == JsonValueKind.Array ? _Json.GetArrayLength() : 0, i = 0;
					if (k != JsonValueKind.Array && k != JsonValueKind.Null)
						return s_Skip;
					IList a = _Type.IsArray ? Array.CreateInstance(e, n) : (IList)Activator.CreateInstance(_Type);
					if (n > 0)
						foreach (JsonElement item in _Json.EnumerateArray())
						{
							object o = Read(item, e, null);
							o = o != s_Skip ? o : e.IsValueType ? Activator.CreateInstance(e) : null;
							if (_Type.IsArray)
								a[i++] = o;
							else
								a.Add(o);
						}
					return a;
				}
				if (IsComposite(_Type) && k == JsonValueKind.Object)
				{
					object o = _Existing ?? New(_Type);
					Fill(o, _Json);
					return o;
				}
			}
			catch (Exception x) when (x is FormatException || x is OverflowException || x is InvalidCastException || x is ArgumentException) { }
			return s_Skip;
		}
		#endregion

		#region Writing
		static void WriteObject(Utf8JsonWriter _W, object _Obj, int _Depth)
		{
			_W.WriteStartObject();
			if (_Depth <= 10)
				foreach (FieldInfo f in Fields(_Obj.GetType()))
				{
					_W.WritePropertyName(f.Name);
					WriteValue(_W, f.GetValue(_Obj), f.FieldType, _Depth);
				}
			_W.WriteEndObject();
		}

		static void WriteValue(Utf8JsonWriter _W, object _V, Type _Type, int _Depth)
		{
			if (_Type == typeof(string))
				_W.WriteStringValue((string)_V ?? "");
			else if (_Type == typeof(bool))
				_W.WriteBooleanValue((bool)_V);
			else if (_Type == typeof(float) || _Type == typeof(double))
			{
				double d = Convert.ToDouble(_V);
				if (double.IsNaN(d) || double.IsInfinity(d))
					_W.WriteNumberValue(0);
				else if (_V is float f)
					_W.WriteNumberValue(f);
				else
					_W.WriteNumberValue(d);
			}
			else if (_Type == typeof(ulong))
				_W.WriteNumberValue((ulong)_V);
			else if (_Type.IsPrimitive || _Type.IsEnum)
				_W.WriteNumberValue(Convert.ToInt64(_V));
			else if (IsObject(_Type))
			{
				// A reference is written as the asset's registered path, or its GameObject's path
				// for a component, or as null. Unity writes an instanceID object instead.
				string p = StandIn.Assets.PathOf(_V as Object);
				if (p == null)
					_W.WriteNullValue();
				else
					_W.WriteStringValue(p);
			}
			else if (Element(_Type) is Type e)
			{
				_W.WriteStartArray();
				if (_V != null)
					foreach (object o in (IList)_V)
						WriteValue(_W, o, e, _Depth);
				_W.WriteEndArray();
			}
			else
				WriteObject(_W, _V ?? New(_Type), _Depth + 1);
		}
		#endregion
	}
}
