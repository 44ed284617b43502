// Drives the game scene as host/ does: a fresh engine, a temporary PlayerPrefs file, a fixed random seed, typed commands.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Session
{
	private readonly StringWriter m_Output = new StringWriter();
	private Commands m_Commands;

	public string PrefsPath { get; }

	public Session(string _Cohort = null, string _Language = null, string _Prefs = null)
	{
		PrefsPath = _Prefs ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
		UnityEngine.Debug.Mute = true;
		UnityEngine.Random.InitState(1);
		m_Commands = Commands.Start(_Cohort, _Language, PrefsPath, m_Output);
	}

	/// <summary>Runs the command lines and returns what they printed.</summary>
	public string Run(params string[] _Lines)
	{
		m_Output.GetStringBuilder().Clear();
		foreach (string _Line in _Lines)
			m_Commands.Execute(_Line);
		return m_Output.ToString();
	}

	/// <summary>Quits and starts again on the same PlayerPrefs file.</summary>
	public Session Restart(string _Cohort = null)
	{
		Run("quit");
		return new Session(_Cohort, null, PrefsPath);
	}
}
