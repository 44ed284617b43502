/*
 * Exercises the running game through a Session, which starts the scene with a fresh prefs file and
 * a fixed seed and then feeds it typed commands such as show, click, option, wait and drag, before
 * checking the printed view text and manager state. The first region drives whole flows: localized
 * menus, a timed match ending in a draw, cohort options applied after a restart, auto-run, remote
 * cohort choice, and the camera, hand hint and particles at each phase. The second region checks
 * rules in isolation: language choice, missing keys, per-phase time scale with the slow-time ramp,
 * and camera shake while time is stopped.
 */
using System.Linq;
using System.Reflection;
using LocalizationTool;
using Managers;
using UnityEngine;
using Xunit;

public class ServicesTests
{
	#region Jobs through the scene

	[Fact]
	public void TextsShowInTheDeviceLanguage()
	{
		// With no language argument the session prints English; each view shows up in the output
		// as a bracketed line of its texts.
		string _English = new Session().Run("show");
		Assert.Contains("[MainMenuView] 0/10 | Bronze 1 | Play | Shop | Career", _English);
		Assert.Contains("MVP membership", _English);

		Session _Chinese = new Session(null, "ChineseSimplified");
		string _Menu = _Chinese.Run("show");
		Assert.Contains("[MainMenuView] 0/10 | 青铜 1 | 开始比赛 | 商店 | 生涯", _Menu);
		Assert.Contains("会员资格", _Menu);
		// The Chinese membership text must not keep the English MVP prefix, which would show a
		// string made of both languages.
		Assert.DoesNotContain("MVP会员资格", _Menu);
		// BecomeChampion raises the rank; on the career view the labels are translated while the
		// player name stays as given.
		Assert.Contains("[CarreerView] You | 比赛场次 | 0 | 胜场", _Chinese.Run("option BecomeChampion", "click OnCarreerButton", "show"));
		Assert.Contains("| 王者 2 |", _Chinese.Run("click OnContinueButton", "show"));
		Assert.Contains("[HandsLoop] 点击开始", _Chinese.Run("click OnPlayButton", "show"));
	}

	[Fact]
	public void DrawnTimedMatchWithoutGoaldenGoalEndsWithoutOvertimeThenMusicFollowsTheSoundSetting()
	{
		// The 60-second cohort makes this a timed match, and turning GoaldenGoal off means a draw
		// cannot lead to overtime.
		Session _Session = new Session("With_AB_Game60s");
		_Session.Run("click OnSoundButton", "option GoaldenGoal false", "click OnPlayButton");
		Assert.True(SettingsView.instance.bgmSound.GetComponent<AudioSource>().isPlaying);
		// With two seconds left, the next three-second wait is sure to reach the end of time.
		SingletonMB<GameManager>.Instance.SetTime(2);
		string _End = _Session.Run("wait 3", "show");
		Assert.Contains("phase ENDTIME, time scale 0.07", _End);
		string _Result = _Session.Run("wait 3", "show");
		// A 0–0 draw lands in FAILURE with time fully stopped, after the 0.07 slow motion of
		// ENDTIME.
		Assert.Contains("phase FAILURE, time scale 0", _Result);
		Assert.Contains("camera at (1.0, 4.0, 95.8)", _Result);
		Assert.Equal(0, SingletonMB<GameManager>.Instance.ScoreTeamA);
		Assert.Equal(0, SingletonMB<GameManager>.Instance.ScoreTeamB);
		Assert.Contains("phase MAIN_MENU, time scale 1", _Session.Run("click FailureView/OnContinueButton", "show"));
		Assert.True(SettingsView.instance.bgmSound.GetComponent<AudioSource>().isPlaying);
		// Restarting on the same prefs file keeps the music playing, so the sound choice was
		// stored.
		_Session = _Session.Restart();
		Assert.True(SettingsView.instance.bgmSound.GetComponent<AudioSource>().isPlaying);
		_Session.Run("click OnSoundButton");
		Assert.False(SettingsView.instance.bgmSound.GetComponent<AudioSource>().isPlaying);
		// The default of 1 passed to GetInt means a 0 can only come from a value written when the
		// button was toggled.
		Assert.Equal(0, PlayerPrefs.GetInt("soundSave", 1));
	}

	[Fact]
	public void BestOfThreeOptionThenRestartPlaysBestOfThree()
	{
		Session _Session = new Session();
		// The best-of-three setting only takes effect once the Restart option reloads the game.
		_Session.Run("option SetBestOfThree", "option Restart");
		Assert.Matches(@"\[ProgressionView\] 0:\d\d \| Match 1 \|", _Session.Run("click OnPlayButton", "show"));
		Assert.Equal(EGameMode.BEST_OF_SERIE, GameModeManager.Instance.CurrentModeType);
		Assert.Equal(3, GameModeManager.Instance.ModeValue);
	}

	[Fact]
	public void AutoRunKeepsTheHumanRunningAfterTheDrag()
	{
		Session _Session = new Session();
		try
		{
			_Session.Run("click OnPlayButton", "drag 0 300 1");
			Assert.Equal(0, Human().DesiredSpeed);
			// Without AutoRun the human stops once the drag ends; with it, the same drag leaves a
			// positive desired speed.
			_Session.Run("option AutoRun true", "drag 0 300 1");
			Assert.True(Human().DesiredSpeed > 0);
		}
		finally
		{
			// AutoRun lives on the shared SROptions instance, so it is reset even on failure to
			// keep it out of later tests in the process.
			SROptions.Current.AutoRun = false;
		}
	}

	private static PhysicBody Human()
	{
		// First throws if the scene has no human player; the body read here holds the speed set by
		// the drag.
		return Object.FindObjectsOfType<Player>().First(p => p.PlayerType == PlayerType.Human).m_MoveSystem.m_PhysicBody;
	}

	[Fact]
	public void RemoteCohortIsReadFromTheAssetOrTheRemoteVersion()
	{
		new Session();
		Assert.Equal("With_Control_V6", RemoteManager.instance.actualCohort);
		// Index 0 of the remote settings selects a different cohort once InitGame reads it again.
		RemoteManager.instance.remoteSettings.index = 0;
		RemoteManager.instance.InitGame();
		Assert.Equal("WithoutPass", RemoteManager.instance.actualCohort);
		// The index is set back to 1 so that later tests in the process start from the asset
		// cohort again.
		RemoteManager.instance.remoteSettings.index = 1;
	}

	[Fact]
	public void CameraHandAndParticlesFollowThePhases()
	{
		Session _Session = new Session();
		// The particle system is fetched once so the same instance can be checked in the menu and
		// after kickoff.
		ParticleSystem _Particles = Object.FindObjectOfType<MenuParticles>().GetComponentInChildren<ParticleSystem>();
		string _Menu = _Session.Run("show");
		Assert.Contains("phase MAIN_MENU, time scale 1", _Menu);
		Assert.Contains("camera at (1.0, 24.9, 66.0) looking (-0.0, -0.0, -1.0)", _Menu);
		Assert.DoesNotContain("[HandsLoop]", _Menu);
		Assert.True(_Particles.isPlaying);
		string _Kickoff = _Session.Run("click OnPlayButton", "show");
		Assert.Contains("phase KICKOFF, time scale 1", _Kickoff);
		// Only the x and y of the kickoff camera are pinned; z is left out of the check.
		Assert.Contains("camera at (0.0, 180.0, ", _Kickoff);
		Assert.Contains("looking (0.0, -0.8, 0.6)", _Kickoff);
		Assert.Contains("[HandsLoop] Tap to start", _Kickoff);
		Assert.False(_Particles.isPlaying);
		Animator _Hand = Object.FindObjectOfType<HandsLoop>().GetComponentInChildren<Animator>();
		Assert.Equal("In", _Hand.playedState);
		// The hand hint enters with In at kickoff and plays Out once the player drags and two
		// seconds pass.
		_Session.Run("drag 0 100 0.5", "wait 2");
		Assert.Equal("Out", _Hand.playedState);
	}

	#endregion

	#region Rules

	/// <summary>
	/// A single key K maps to a value that names its language, so the returned text shows which
	/// dictionary was chosen.
	/// </summary>
	private static LocalizationDictionary Dictionary(string _Language, bool _Included, string _Value)
	{
		LocalizationDictionary _Dictionary = new LocalizationDictionary { language = _Language, isIncluded = _Included };
		_Dictionary.dictionary.Add(new SerializableDictionnary { key = "K", value = _Value });
		return _Dictionary;
	}

	/// <summary>
	/// The device language is set before the component is made, and forcedLanguage is emptied so
	/// the device decides; English is always included, Chinese only when asked.
	/// </summary>
	private static Localization Make(SystemLanguage _Language, bool _ChineseIncluded)
	{
		Application.systemLanguage = _Language;
		Localization _Localization = new GameObject("Localization").AddComponent<Localization>();
		_Localization.forcedLanguage = "";
		_Localization.actualPool = ScriptableObject.CreateInstance<LocalizationPool>();
		_Localization.actualPool.localizationDictionaries.Add(Dictionary("EN", true, "en"));
		_Localization.actualPool.localizationDictionaries.Add(Dictionary("ZH-CN", _ChineseIncluded, "zh"));
		return _Localization;
	}

	[Fact]
	public void LanguageIsTheDevicesIncludedOneElseEnglish()
	{
		new Session();
		// Both Chinese variants map to ZH-CN when it is included; an excluded dictionary or a
		// language without one falls back to English, as does an explicit FR request.
		Assert.Equal("zh", Make(SystemLanguage.ChineseSimplified, true).GetTranslation("K"));
		Assert.Equal("zh", Make(SystemLanguage.Chinese, true).GetTranslation("K"));
		Assert.Equal("en", Make(SystemLanguage.ChineseSimplified, false).GetTranslation("K"));
		Assert.Equal("en", Make(SystemLanguage.French, true).GetTranslation("K"));
		Assert.Equal("en", Make(SystemLanguage.Chinese, true).GetTranslation("K", "FR"));
	}

	[Fact]
	public void MissingKeyGivesEmptyText()
	{
		new Session(null, "ChineseSimplified");
		// A missing key gives an empty string from the component and the static helper alike, even
		// for an explicit language.
		Assert.Equal("", Localization.instance.GetTranslation("No_Such_Key"));
		Assert.Equal("", RunTimeLocalization.GetTranslation("No_Such_Key"));
		Assert.Equal("", Localization.instance.GetTranslation("No_Such_Key", "EN"));
		Assert.Equal("胜利", RunTimeLocalization.GetMatchResult(MatchResult.Success));
		// Forfeit has no translation and gets a fixed English fallback.
		Assert.Equal("Unknown Result", RunTimeLocalization.GetMatchResult(MatchResult.Forfeit));
	}

	[Fact]
	public void CohortSettersReachGameModeManagerOnTheNextLoad()
	{
		Session _Session = new Session();
		foreach ((string _Option, EGameMode _Mode, int _Value) in new[] { ("SetTwoHalves", EGameMode.TIME_BREAK, 2),
			("SetFourQuarters", EGameMode.TIME_BREAK, 4), ("SetBestOfThree", EGameMode.BEST_OF_SERIE, 3), ("SetControl", EGameMode.TOUCHDOWN_STREAK, 5) })
		{
			_Session.Run("option " + _Option);
			// The setter alone leaves the manager on the previous mode; each pair differs from the
			// one before it, so this holds every time round the loop.
			Assert.NotEqual((_Mode, _Value), (GameModeManager.Instance.CurrentModeType, GameModeManager.Instance.ModeValue));
			_Session.Run("option Restart");
			Assert.Equal((_Mode, _Value), (GameModeManager.Instance.CurrentModeType, GameModeManager.Instance.ModeValue));
		}
	}

	[Fact]
	public void TimeScaleIsSetPerPhaseAndSlowTimeRampsBack()
	{
		new Session();
		FXManager _Fx = SingletonMB<FXManager>.Instance;
		// The phase handler is private, so it is reached by reflection and called with each phase
		// in turn.
		MethodInfo _OnPhase = typeof(FXManager).GetMethod("OnGamePhaseChanged", BindingFlags.Instance | BindingFlags.NonPublic);
		foreach ((GamePhase _Phase, float _Scale) in new[] { (GamePhase.KICKOFF, 1f), (GamePhase.TOUCHDOWN, 0.07f), (GamePhase.SHOP, 0.07f),
			(GamePhase.SUCCESS, 0f), (GamePhase.MAIN_MENU, 1f), (GamePhase.OVERTIME, 0.07f), (GamePhase.FAILURE, 0f), (GamePhase.CARREER, 0f),
			(GamePhase.ENDTIME, 0.07f), (GamePhase.EXTRATIME, 0f), (GamePhase.GAME_MODE_BREAK, 0.07f) })
		{
			_OnPhase.Invoke(_Fx, new object[] { _Phase });
			Assert.Equal(_Scale, Time.timeScale);
		}
		_OnPhase.Invoke(_Fx, new object[] { GamePhase.KICKOFF });
		// SlowTime(1) drops the scale to between 0.1 and 0.2, climbs through the middle after half
		// a second, and is back at exactly 1 after 1.1 seconds with fixedDeltaTime at 0.02.
		_Fx.SlowTime(1);
		Assert.InRange(Time.timeScale, 0.1f, 0.2f);
		UnityEngine.StandIn.Loop.RunSeconds(0.5f);
		Assert.InRange(Time.timeScale, 0.3f, 0.8f);
		UnityEngine.StandIn.Loop.RunSeconds(0.6f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0.02f, Time.fixedDeltaTime);
	}

	[Fact]
	public void CameraShakePlaysWhileTimeIsStopped()
	{
		new Session();
		// SUCCESS sets the time scale to 0, so the shake must advance on time that ignores the
		// scale.
		typeof(FXManager).GetMethod("OnGamePhaseChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(SingletonMB<FXManager>.Instance, new object[] { GamePhase.SUCCESS });
		CameraShake _Shake = SingletonMB<CameraShake>.Instance;
		_Shake.Shake(CameraShake.ShakePower.Heavy);
		UnityEngine.StandIn.Loop.RunSeconds(0.1f);
		Assert.NotEqual(Vector3.zero, _Shake.transform.localPosition);
		UnityEngine.StandIn.Loop.RunSeconds(0.2f);
		// By 0.3 seconds a heavy shake has died out and the camera is back near its rest position.
		Assert.True(_Shake.transform.localPosition.magnitude < 1e-4f);
	}

	#endregion
}
