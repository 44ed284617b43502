// Stand-in for the Tapjoy SDK (absent here): the binding and scene hooks that TapjoyUnityInit installs, and the runtime
// callbacks base. Nothing is sent anywhere.
using System;
using UnityEngine.SceneManagement;

namespace TapjoyUnity.Internal
{
	public static class ApiBindingAndroid
	{
		public static void Install() { }
	}

	public static class UnityDependency
	{
		public static Func<int> sceneCount;
		public static Func<UnityCompat.SceneCompat> GetActiveScene;
		public static Func<int, UnityCompat.SceneCompat> GetSceneAt;
		public static Func<object, string> ToJson;

		public static void OnActiveSceneChanged(UnityCompat.SceneCompat _Old, UnityCompat.SceneCompat _New) { }

		public static void OnSceneLoaded(UnityCompat.SceneCompat _Scene, int _Mode) { }

		public static void OnSceneUnloaded(UnityCompat.SceneCompat _Scene) { }
	}

	public class TapjoyRuntimeCallbacks
	{
		public virtual string GetFyberUserId() { return null; }
	}
}

namespace TapjoyUnity.Internal.UnityCompat
{
	public struct SceneCompat
	{
		public SceneCompat(Scene _Scene, bool _IsValid, int _BuildIndex, string _Name, string _Path) { }
	}
}
