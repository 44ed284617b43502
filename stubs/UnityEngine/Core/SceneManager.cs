// Stand-in for UnityEngine.SceneManagement (Unity engine is absent): one scene at a time, built by the builder the host
// registered (UnityEngine.StandIn.Scenes). LoadScene is applied at the end of the current (or next) frame, as in Unity:
// the scene's objects are destroyed (not DontDestroyOnLoad ones), the builder runs with Awake/OnEnable held back
// until it returns (as a Unity scene load), then the events fire.
using System.Linq;
using UnityEngine.Events;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		internal int m_Handle, m_Index;
		internal string m_Name;
		public string name => m_Name;
		public int buildIndex => m_Handle == 0 ? -1 : m_Index;
		public string path => m_Handle == 0 ? null : "Assets/Scenes/" + m_Name + ".unity";
		public bool IsValid() { return m_Handle != 0; }
	}

	public static class SceneManager
	{
		internal static Scene s_Active;
		static int s_Handles;
		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;
		public static event UnityAction<Scene, Scene> activeSceneChanged;

		public static int sceneCount => s_Active.IsValid() ? 1 : 0;
		public static Scene GetActiveScene() { return s_Active; }
		public static Scene GetSceneAt(int index) { return index == 0 ? s_Active : default; }

		public static void LoadScene(string sceneName)
		{
			foreach (var s in Scenes.s_Builders.Where(s => s.Value.Name == sceneName))
			{
				LoadScene(s.Key);
				return;
			}
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered");
		}

		public static void LoadScene(int sceneBuildIndex)
		{
			if (!Scenes.s_Builders.ContainsKey(sceneBuildIndex))
				Debug.LogError("Scene " + sceneBuildIndex + " couldn't be loaded: it is not registered");
			else
				Engine.PendingLoad = () => Apply(sceneBuildIndex);
		}

		static void Apply(int _Index)
		{
			Scene old = s_Active;
			foreach (GameObject g in Engine.Objects.Where(g => g.m_Transform.m_Parent == null && !g.m_Ddol).ToArray())
				Engine.DestroyNow(g);
			if (old.IsValid())
				sceneUnloaded?.Invoke(old);
			var (name, build) = Scenes.s_Builders[_Index];
			s_Active = new Scene { m_Handle = ++s_Handles, m_Index = _Index, m_Name = name };
			Engine.Loading++;
			try { build(); }
			finally { Engine.Loading--; }
			activeSceneChanged?.Invoke(old, s_Active);
			Engine.WakeAll();
			sceneLoaded?.Invoke(s_Active, LoadSceneMode.Single);
		}
	}
}
