// Stand-in for UnityEngine's Resources (Unity engine is absent): assets are JSON files under Assets.Root (one asset a file,
// "$type" names the ScriptableObject class), prefabs registered by the host, and blank placeholders for media assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
	/// <summary>
	/// Loads look first for a registered prefab or a cached asset. Next they try a JSON file under
	/// Root: its "$type", or else the requested type, picks the class, and JsonUtility fills its
	/// fields. Each loaded asset is cached and mapped back to its path, so that writing it to JSON
	/// gives that path.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string _Path) where T : Object => StandIn.Assets.Load(_Path, typeof(T)) as T;
		public static T[] LoadAll<T>(string _Path) where T : Object => StandIn.Assets.LoadAll(_Path, typeof(T)).Cast<T>().ToArray();
	}
}

namespace UnityEngine.StandIn
{
	public static class Assets
	{
		static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>(), s_Prefabs = new Dictionary<string, Object>();
		static readonly Dictionary<Object, string> s_Paths = new Dictionary<Object, string>(ReferenceEqualityComparer.Instance);
		static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

		public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static void RegisterPrefab(string _Path, Object _Asset)
		{
			s_Prefabs[Norm(_Path)] = _Asset;
			s_Paths[_Asset] = Norm(_Path);
		}

		public static void Clear()
		{
			s_Cache.Clear();
			s_Prefabs.Clear();
			s_Paths.Clear();
		}

		internal static string PathOf(Object _Asset) => _Asset is null ? null : s_Paths.TryGetValue(_Asset, out string p) ? p
			: _Asset is Component c && s_Paths.TryGetValue(c.gameObject, out p) ? p : null;

		internal static Object Load(string _Path, Type _Type)
		{
			string p = Norm(_Path ?? "");
			if (p.Length == 0)
				return null;
			Object o = Find(p, _Type);
			if (o is not null)
				return _Type.IsInstanceOfType(o) ? o : o is GameObject g && typeof(Component).IsAssignableFrom(_Type) ? g.GetComponent(_Type)
					: o is Component c && _Type == typeof(GameObject) ? c.gameObject : null;
			// A path with no prefab and no file still gives a cached blank instance named after
			// the path, for a concrete type that is not a component, ScriptableObject or
			// GameObject and has a parameterless constructor. Unity returns null for a missing
			// asset.
			if (_Type.IsAbstract || typeof(Component).IsAssignableFrom(_Type) || typeof(ScriptableObject).IsAssignableFrom(_Type) || _Type == typeof(GameObject)
				|| _Type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) == null)
				return null;
			string k = p + "|" + _Type.FullName;
			if (!s_Cache.TryGetValue(k, out o))
			{
				s_Cache[k] = o = (Object)Activator.CreateInstance(_Type, true);
				o.name = p.Substring(p.LastIndexOf('/') + 1);
				s_Paths[o] = p;
			}
			return o;
		}

		internal static Object[] LoadAll(string _Folder, Type _Type)
		{
			string p = Norm(_Folder ?? ""), dir = Path.Combine(Root, p);
			SortedSet<string> paths = new SortedSet<string>(s_Prefabs.Keys.Where(k => p.Length == 0 || k.StartsWith(p + "/", StringComparison.Ordinal)), StringComparer.Ordinal);
			if (Directory.Exists(dir))
				foreach (string f in Directory.EnumerateFiles(dir, "*.json", SearchOption.AllDirectories))
					paths.Add(Norm(Path.GetRelativePath(Root, f)[..^5]));
			return paths.Select(x => Load(x, _Type)).Where(o => o is not null).ToArray();
		}

		static string Norm(string _Path) => _Path.Replace('\\', '/').Trim().Trim('/');

		static Object Find(string _Path, Type _Type)
		{
			if (s_Prefabs.TryGetValue(_Path, out Object o) || s_Cache.TryGetValue(_Path, out o))
				return o;
			string file = Path.Combine(Root, _Path + ".json");
			if (!File.Exists(file))
				return null;
			using JsonDocument d = JsonUtility.Parse(File.ReadAllText(file));
			string name = d.RootElement.TryGetProperty("$type", out JsonElement t) ? t.GetString() : null;
			Type type = name == null ? _Type : TypeOf(name);
			if (type == null || !typeof(Object).IsAssignableFrom(type) || type.IsAbstract)
				throw new InvalidDataException("Resources: " + file + " has an unknown \"$type\" " + (name ?? "(missing)"));
			s_Cache[_Path] = o = (Object)JsonUtility.New(type);
			s_Paths[o] = _Path;
			o.name = _Path.Substring(_Path.LastIndexOf('/') + 1);
			JsonUtility.Fill(o, d.RootElement);
			return o;
		}

		static Type TypeOf(string _Name)
		{
			lock (s_Types)
			{
				if (s_Types.TryGetValue(_Name, out Type t))
					return t;
				List<Type> all = new List<Type>();
				foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
				{
					try { all.AddRange(a.GetTypes()); }
					catch (ReflectionTypeLoadException e) { all.AddRange(e.Types.Where(x => x != null)); }
				}
				all.RemoveAll(x => !typeof(Object).IsAssignableFrom(x));
				return s_Types[_Name] = all.Find(x => x.FullName == _Name) ?? all.Find(x => x.Name == _Name);
			}
		}
	}
}
