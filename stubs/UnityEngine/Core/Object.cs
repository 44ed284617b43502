// Stand-in for UnityEngine's Object and ScriptableObject (Unity engine is absent): identity, `== null` / false once
// destroyed, Instantiate (deep clone of a hierarchy with references remapped), Destroy deferred to the frame's end,
// DestroyImmediate, DontDestroyOnLoad, FindObjectOfType(s).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, HideAndDontSave = 61 }

	public class Object
	{
		static int s_NextId;
		readonly int m_Id = ++s_NextId;
		internal string m_Name = "";
		internal bool m_Destroyed;

		public string name
		{
			get { return this is Component c ? c.gameObject?.m_Name : m_Name; }
			set { if (this is Component c) c.gameObject.m_Name = value; else m_Name = value; }
		}
		public HideFlags hideFlags { get; set; }
		public int GetInstanceID() { return m_Id; }
		public override int GetHashCode() { return m_Id; }
		public override bool Equals(object _Other) { return _Other is Object o ? this == o : _Other == null && m_Destroyed; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Dead(Object _O) { return ReferenceEquals(_O, null) || _O.m_Destroyed; }
		public static implicit operator bool(Object _O) { return !Dead(_O); }
		public static bool operator ==(Object _A, Object _B) { return Dead(_A) || Dead(_B) ? Dead(_A) && Dead(_B) : ReferenceEquals(_A, _B); }
		public static bool operator !=(Object _A, Object _B) { return !(_A == _B); }

		public static T Instantiate<T>(T original) where T : Object { return Cloner.Clone(original, null, 0, default, default); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return Cloner.Clone(original, parent, 1, default, default); }
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object { return Cloner.Clone(original, parent, worldPositionStays ? 2 : 1, default, default); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return Cloner.Clone(original, null, 3, position, rotation); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return Cloner.Clone(original, parent, 3, position, rotation); }

		public static void Destroy(Object obj, float t = 0f) { Engine.Destroy(obj, t); }
		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			if (g != null && g.transform.parent != null)
				Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects");
			else if (g != null)
				g.m_Ddol = true;
		}
		public static Object FindObjectOfType(Type type) { return Engine.Find(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return Engine.Find(typeof(T)).Cast<T>().ToArray(); }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type)
		{
			var s = (ScriptableObject)Activator.CreateInstance(type, true);
			foreach (string n in new[] { "Awake", "OnEnable" })
				if (Engine.Method(type, n, 0) is MethodInfo m)
					Engine.Call(m, s, null);
			return s;
		}
	}

	// Instantiate: builds the copy's hierarchy, then copies fields (Unity's serialization rule for game scripts, every
	// field for the stand-ins' own types), remapping references that point inside the copied hierarchy.
	internal static class Cloner
	{
		static readonly Type[] s_Stops = { typeof(object), typeof(ValueType), typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(ScriptableObject) };
		static readonly Dictionary<Type, FieldInfo[]> s_Fields = new Dictionary<Type, FieldInfo[]>();

		internal static T Clone<T>(T _Original, Transform _Parent, int _Mode, Vector3 _Position, Quaternion _Rotation) where T : Object
		{
			if (_Original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			var map = new Dictionary<Object, Object>();
			GameObject src = _Original as GameObject ?? (_Original as Component)?.gameObject;
			if (src == null)
			{
				var o = (Object)Activator.CreateInstance(_Original.GetType(), true);
				map[_Original] = o;
				Copy(_Original, o, map);
				o.m_Name = _Original.m_Name + "(Clone)";
				return (T)o;
			}
			var originals = new List<Component>();
			GameObject root = Tree(src, map, originals);
			root.m_Name = src.m_Name + "(Clone)";
			foreach (Component c in originals)
				Copy(c, map[c], map);
			Transform t = root.m_Transform, from = src.m_Transform;
			if (_Mode == 0)
			{
				t.m_Pos = from.position;
				t.m_Rot = from.rotation;
			}
			if (_Parent != null)
				t.Link(_Parent);
			// This keeps the original's world position and rotation under the new parent but
			// copies its local scale unchanged, so under a scaled parent the world scale changes,
			// whereas Unity also keeps the world scale.
			if (_Mode == 2)
			{
				t.position = from.position;
				t.rotation = from.rotation;
			}
			else if (_Mode == 3)
			{
				t.position = _Position;
				t.rotation = _Rotation;
			}
			Register(root);
			Engine.Refresh(root);
			return _Original is GameObject ? (T)(Object)root : (T)map[_Original];
		}

		static GameObject Tree(GameObject _G, Dictionary<Object, Object> _Map, List<Component> _Originals)
		{
			var n = new GameObject(_G.m_Name, _G.m_Transform.GetType()) { m_Active = _G.m_Active, tag = _G.tag };
			_Map[_G] = n;
			for (int i = 0; i < _G.m_Components.Count; i++)
			{
				Component c = _G.m_Components[i], k = i == 0 ? n.m_Transform : (Component)Activator.CreateInstance(c.GetType(), true);
				if (i > 0)
					n.Attach(k);
				_Map[c] = k;
				_Originals.Add(c);
			}
			foreach (Transform child in _G.m_Transform.m_Children)
				Tree(child.gameObject, _Map, _Originals).m_Transform.Link(n.m_Transform);
			return n;
		}

		static void Register(GameObject _G)
		{
			Engine.Add(_G);
			foreach (Transform child in _G.m_Transform.m_Children)
				Register(child.gameObject);
		}

		static void Copy(object _From, object _To, Dictionary<Object, Object> _Map)
		{
			if (_From is Transform a && _To is Transform b)
			{
				b.m_Pos = a.m_Pos;
				b.m_Rot = a.m_Rot;
				b.m_Scale = a.m_Scale;
			}
			if (_From is Behaviour x)
				((Behaviour)_To).m_Enabled = x.m_Enabled;
			// A component that implements ISerializationCallbackReceiver gets no OnBeforeSerialize
			// or OnAfterDeserialize call here, whereas Unity calls both on such a script when
			// instantiating it; in this stub only nested serializable classes get those calls,
			// through Value.
			foreach (FieldInfo f in Fields(_From.GetType()))
				f.SetValue(_To, Value(f.GetValue(_From), _Map, 0));
		}

		static bool Stub(Type _T) { return _T.Assembly == typeof(Object).Assembly; }
		static bool IsList(Type _T) { return _T.IsGenericType && _T.GetGenericTypeDefinition() == typeof(List<>); }

		static FieldInfo[] Fields(Type _Type)
		{
			if (s_Fields.TryGetValue(_Type, out FieldInfo[] r))
				return r;
			var l = new List<FieldInfo>();
			for (Type t = _Type; t != null && Array.IndexOf(s_Stops, t) < 0; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (Stub(t) || !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serialized(f.FieldType, true))
						l.Add(f);
			return s_Fields[_Type] = l.ToArray();
		}

		static bool Serialized(Type _T, bool _Outer)
		{
			if (_T.IsArray || IsList(_T))
				return _Outer && (!_T.IsArray || _T.GetArrayRank() == 1) && Serialized(_T.IsArray ? _T.GetElementType() : _T.GetGenericArguments()[0], false);
			return _T.IsPrimitive || _T.IsEnum || _T == typeof(string) || typeof(Object).IsAssignableFrom(_T) || typeof(UnityEventBase).IsAssignableFrom(_T)
				|| Stub(_T) && _T.IsValueType || _T.IsSerializable && !typeof(Delegate).IsAssignableFrom(_T) && _T.Assembly != typeof(object).Assembly;
		}

		static object Value(object _V, Dictionary<Object, Object> _Map, int _Depth)
		{
			switch (_V)
			{
				case null: return null;
				case Object o: return _Map.TryGetValue(o, out Object m) ? m : o;
				case string _: return _V;
				case Delegate _: return _V;
				case UnityEventBase e: return e.Clone(_Map);
				case Array a:
					var r = (Array)a.Clone();
					Type et = a.GetType().GetElementType();
					if (!et.IsPrimitive && !et.IsEnum && et != typeof(string))
						for (int i = 0; i < a.Length; i++)
							r.SetValue(Value(a.GetValue(i), _Map, _Depth), i);
					return r;
			}
			Type t = _V.GetType();
			if (IsList(t))
			{
				var l = (IList)Activator.CreateInstance(t);
				foreach (object x in (IList)_V)
					l.Add(Value(x, _Map, _Depth));
				return l;
			}
			// A value nested more than six serializable classes below a component field comes back
			// as the same instance, so the original and the copy share it, whereas Unity stops
			// serializing at a depth of ten and does not carry deeper values into the copy.
			if (t.IsPrimitive || t.IsEnum || _Depth > 6)
				return _V;
			if (t.IsGenericType && (t.GetGenericTypeDefinition() == typeof(Dictionary<,>) || t.GetGenericTypeDefinition() == typeof(HashSet<>)))
				return Activator.CreateInstance(t, _V);
			if (!t.IsValueType && !(t.IsSerializable && t.Assembly != typeof(object).Assembly))
				return _V;
			FieldInfo[] fs = Fields(t);
			if (t.IsValueType && fs.All(f => f.FieldType.IsPrimitive))
				return _V;
			object n = t.IsValueType ? _V : t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			(_V as ISerializationCallbackReceiver)?.OnBeforeSerialize();
			foreach (FieldInfo f in fs)
				f.SetValue(n, Value(f.GetValue(_V), _Map, _Depth + 1));
			(n as ISerializationCallbackReceiver)?.OnAfterDeserialize();
			return n;
		}
	}
}
