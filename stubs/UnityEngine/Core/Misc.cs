// Stand-in for UnityEngine's Time, Application, SystemLanguage, RuntimePlatform and Debug (Unity engine is absent):
// clocks advanced by UnityEngine.StandIn.Loop; Debug writes one line to stdout (Debug.Mute silences it).
using System;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Unscaled, s_Fixed;
		public static float time => (float)s_Time;
		public static float unscaledTime => (float)s_Unscaled;
		/// <summary>
		/// This stub returns unscaledTime, which moves only when the player loop advances the
		/// clocks, whereas Unity reads this value from the real clock on every call.
		/// </summary>
		public static float realtimeSinceStartup => (float)s_Unscaled;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;

		internal static void Reset()
		{
			s_Time = s_Unscaled = s_Fixed = 0;
			deltaTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, French,
		German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Spanish, Swedish, Thai, Turkish, Ukrainian,
		Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static bool QuitRequested;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;
		public static bool isPlaying => true;
		public static bool isEditor => false;
		public static bool isMobilePlatform => true;
		public static RuntimePlatform platform => RuntimePlatform.Android;
		/// <summary>
		/// This stub only logs the URL, whereas Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { QuitRequested = true; }
	}

	public static class Debug
	{
		public static bool Mute;
		public static bool isDebugBuild => false;
		static void Write(string _Prefix, object _Message) { if (!Mute) Console.WriteLine(_Prefix + _Message); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace?.Split('\n')[0].Trim();
			Write("Exception: ", exception.GetType().Name + ": " + exception.Message + (at != null ? " " + at : ""));
		}
		/// <summary>
		/// This stub draws nothing, whereas Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f) { }
	}
}
