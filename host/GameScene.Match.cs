// The game scene's match objects and in-match screens (see GameScene.cs). The pitch runs along z: team A starts on
// the -z side and scores past +Ball.m_TouchDownPositionZ, team B the other way.
using System.Collections.Generic;
using System.Linq;
using Dalmevan.LevelViews;
using Managers;
using RandomizeSuite;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class GameScene
{
	/// <summary>
	/// These are team A's six spawn points, all on the -z half. Spawners mirrors them for team B by
	/// negating x and z, so (-110, 0, -90) becomes (110, 0, 90).
	/// </summary>
	private static readonly Vector3[] s_Spawns = { new Vector3(0, 0, -60), new Vector3(-110, 0, -90), new Vector3(110, 0, -90),
		new Vector3(-60, 0, -200), new Vector3(60, 0, -200), new Vector3(0, 0, -330) };

	private static void BuildMatch(Transform _Root)
	{
		// The match objects hang under _Root. RandomizeStringList gets no parent, so it sits at
		// the scene root.
		Obj("MapManager", _Root, typeof(MapManager));
		Obj("RandomizeStringList", null, typeof(RandomizeStringList));
		Set(Obj("FXManager", _Root).AddComponent<FXManager>(), "m_FxShockWavePrefab", Resources.Load<GameObject>("Prefabs/ShockWave"));

		GameObject _Players = Obj("PlayerManager", _Root);
		// PlayerManager, TeamGenerator and TeamRandomizer share the one PlayerManager object.
		PlayerManager _Manager = _Players.AddComponent<PlayerManager>();
		Set(_Manager, "m_PlayerPrefab", Resources.Load<GameObject>("Prefabs/Player"));
		Set(_Manager, "m_GlobalBehaviourCaracs", Resources.Load<BehaviourCaracsData>("Data/BehaviourCaracs/Global"));
		Set(_Manager, "m_Names", Resources.Load<StringPool>("Data/Names"));
		TeamGenerator _Generator = _Players.AddComponent<TeamGenerator>();
		// Each pool is an inclusive index range of the loaded teams: (0, 2) gives 3 teams and (1,
		// 4) gives 4. The ranges overlap, so one team can appear in several pools.
		Set(_Generator, "m_OpponentTeamsV1Easy", Teams(0, 2));
		Set(_Generator, "m_OpponentTeamsV1Medium", Teams(1, 4));
		_Generator.m_OpponentTeamsV2Medium = Teams(2, 5);
		TeamRandomizer _Randomizer = _Players.AddComponent<TeamRandomizer>();
		// Both random teams share this behaviour array. Team A draws only Medium traits, while
		// team B draws from Slow and Medium.
		BehaviourData[] _Behaviours = { Resources.Load<BehaviourData>("Data/Behaviours/Attacker"), Resources.Load<BehaviourData>("Data/Behaviours/Runner"), Resources.Load<BehaviourData>("Data/Behaviours/Defender") };
		Set(_Randomizer, "m_UserCaracs", Resources.Load<CharacterData>("Data/Characters/User"));
		Set(_Randomizer, "m_RandomTeamA", new RandomTeam { m_TeamCaracs = Caracs("Medium"), m_TeamBehaviours = _Behaviours });
		Set(_Randomizer, "m_RandomTeamB", new RandomTeam { m_TeamCaracs = Caracs("Slow", "Medium"), m_TeamBehaviours = _Behaviours });

		TeamSpawnManager _Spawns = Obj("TeamSpawnManager", _Root).AddComponent<TeamSpawnManager>();
		// Side 1 keeps team A's points. Side -1 mirrors them into team B's +z half.
		Set(_Spawns, "m_TeamASpawners", Spawners("TeamA", _Spawns.transform, 1));
		Set(_Spawns, "m_TeamBSpawners", Spawners("TeamB", _Spawns.transform, -1));

		Ball _Ball = Obj("Ball", _Root, typeof(Rigidbody), typeof(SphereCollider)).AddComponent<Ball>();
		// The ball starts 5 units up with a collider radius of 6. The pitch is 300 by 640, with
		// the touchdown line at z 560.
		_Ball.transform.position = Vector3.up * 5;
		_Ball.GetComponent<SphereCollider>().radius = 6;
		_Ball.m_PitchSizeX = 300;
		_Ball.m_PitchSizeZ = 640;
		_Ball.m_TouchDownPositionZ = 560;
		Obj("BallVisual", _Ball.transform, typeof(BallVisual));

		BallHUD _Hud = Obj("BallHUD", _Root).AddComponent<BallHUD>();
		// The HUD tints neutral white, team A blue and team B red. PlayerManager gets this HUD at
		// the end of the block.
		Set(_Hud, "m_NeutralColor", Color.white);
		Set(_Hud, "m_TeamAColor", Color.blue);
		Set(_Hud, "m_TeamBColor", Color.red);
		Set(_Hud, "m_GroundSignTransform", Obj("GroundSign", _Hud.transform, typeof(MeshRenderer)).transform);
		Image _Sign = Add<Image>("HUDSign", _Hud.transform);
		_Sign.gameObject.AddComponent<RectTransform>();
		Set(_Hud, "m_HUDSignVisual", _Sign);
		Set(_Manager, "m_BallHUD", _Hud);

		PitchManager _Pitches = Obj("PitchManager", _Root).AddComponent<PitchManager>();
		_Pitches.m_SelectionType = ESelectionType.PLAYER_SELECTED;
		_Pitches.m_PitchBase = Fill(Add<PitchBase>("PitchBase", _Pitches.transform));
		Set(_Pitches, "m_RandomPitches", Resources.LoadAll<PitchData>("Customization/Pitches"));
		// The walls' trigger messages reach PitchLimit through the root's Rigidbody, as in Unity.
		Transform _Limits = Obj("PitchLimit", _Root, typeof(PitchLimit), typeof(Rigidbody)).transform;
		// The limit body is kinematic, so it holds still while its six child triggers report
		// through it.
		_Limits.GetComponent<Rigidbody>().isKinematic = true;
		foreach (string _Side in new[] { "Right", "Left", "Front", "Back", "Top", "Bottom" })
			Add<BoxCollider>(_Side, _Limits).isTrigger = true;

		MainCamera _Camera = Obj("MainCamera", _Root).AddComponent<MainCamera>();
		_Camera.m_TouchdownRotationSpeed = 10;
		// Four camera settings are loaded, Camera0 through Camera3, in index order.
		Set(_Camera, "m_CameraSettings", Enumerable.Range(0, 4).Select(i => Resources.Load<CameraData>("Data/Cameras/Camera" + i)).ToArray());
		Transform _Shaker = Obj("CameraShake", _Camera.transform, typeof(CameraShake)).transform;
		// This Camera carries the MainCamera tag, so it is the one Camera.main returns, for
		// example to the host's show command.
		Add<Camera>("Camera", _Shaker).gameObject.tag = "MainCamera";
		Obj("Spark", Obj("FxRankUp", _Camera.transform, typeof(ParticuleSystemController)).transform, typeof(ParticleSystem));

		CelebrationManager _Celebration = Obj("CelebrationManager", _Root).AddComponent<CelebrationManager>();
		Transform _Stage = Obj("CelebrationStage", _Celebration.transform).transform, _Shop = Obj("ShopStage", _Celebration.transform).transform;
		// The celebration stage stands at z -60, the same spot as team A's first spawn. The shop
		// stage stands further back, at z -411.
		_Stage.position = new Vector3(0, 0, -60);
		_Shop.position = new Vector3(0, 0, -411);
		for (int i = 0; i < 5; i++)
			Prefabs.Puppet("Puppet" + i, _Stage, CharacterSkinType.Celebration).transform.localPosition = new Vector3(i * 20 - 40, 0, 0);
		Prefabs.Puppet("ShopPuppet", _Shop, CharacterSkinType.Shop);
		Set(_Celebration, "m_CelebrationStage", _Stage.gameObject);
		Set(_Celebration, "m_ShopStage", _Shop.gameObject);
		// The defeat dances hold a single entry.
		Set(_Celebration, "m_DefeatDances", new[] { Resources.Load<CelebrationData>("Data/DefeatDances/Sad") });

		Obj("Particles", Obj("MenuParticles", _Root, typeof(MenuParticles)).transform, typeof(ParticleSystem));
	}

	private static TeamData[] Teams(int _First, int _Last)
	{
		TeamData[] _All = Resources.LoadAll<TeamData>("Data/Teams");
		// Both ends are inclusive, so (2, 5) takes indices 2 through 5. With fewer assets, Take
		// simply returns fewer teams.
		return _All.Skip(_First).Take(_Last - _First + 1).ToArray();
	}

	private static CharacterData[] Caracs(params string[] _Names)
	{
		// Each name is loaded from Data/Characters. A name that finds no asset leaves null in the
		// array.
		return _Names.Select(n => Resources.Load<CharacterData>("Data/Characters/" + n)).ToArray();
	}

	/// <summary>A team's spawn points: _Side 1 for team A (-z half, facing +z), -1 for team B.</summary>
	private static GameObject Spawners(string _Name, Transform _Parent, int _Side)
	{
		GameObject _Team = Obj(_Name, _Parent);
		for (int i = 0; i < s_Spawns.Length; i++)
		{
			Transform _Spawn = Add<Spawner>("Spawn" + i, _Team.transform).transform;
			// Side -1 negates x and z and turns the spawn 180 degrees, so team B faces -z.
			_Spawn.position = new Vector3(s_Spawns[i].x * _Side, 0, s_Spawns[i].z * _Side);
			_Spawn.rotation = Quaternion.Euler(0, _Side > 0 ? 0 : 180, 0);
		}
		return _Team;
	}

	private static void BuildMatchViews(Transform _Canvas)
	{
		// Created after the screens: its Awake sets the currency on CurrencyView, whose Awake must have run.
		GameManager _Game = Obj("GameManager", GameObject.Find("Managers").transform).AddComponent<GameManager>();
		Set(_Game, "m_OverTimeActive", true);
		Set(_Game, "m_ExtraTimeActive", true);
		// Overtime and extra time are both on, and extra time lasts 15.
		Set(_Game, "m_ExtraTimeDuration", 15);

		ProgressionView _Hud = View<ProgressionView>(_Canvas);
		// Both scores start at "0". The pause panel gets its two buttons and is then hidden until
		// the pause button shows it.
		_Hud.m_ScoreTeamA.text = _Hud.m_ScoreTeamB.text = "0";
		Buttons(_Hud, "OnPauseBut");
		Button(_Hud, "OnReturnGame", _Hud.pausePanel.transform);
		Button(_Hud, "OnReturnMainSecen", _Hud.pausePanel.transform);
		_Hud.pausePanel.SetActive(false);
		Fill(Add<HandsLoop>("HandsLoop", _Canvas));

		TimeStopView _Stop = Screen<TimeStopView>(_Canvas);
		_Stop.m_TitleImg = Add<Image>("m_TitleImg", _Stop.transform);
		_Stop.m_TitleImg.gameObject.AddComponent<AspectRatioFitter>();
		// The title sprites are in the order touchdown, overtime, time up.
		_Stop.m_TitleImages = new[] { Sprite("TitleTouchdown"), Sprite("TitleOverTime"), Sprite("TitleTimeUp") };
		RVButton _Rv = Fill(Add<RVButton>("m_RvAnimBtn", _Stop.transform));
		_Stop.m_RvAnimBtn = _Rv.gameObject;
		foreach (string _Method in new[] { "OnRvContinueButton", "ContinueButton", "ContinueToDefeat" })
			Button(_Stop, _Method, _Rv.transform);
		Fill(_Stop);

		GameModeView _Modes = View<GameModeView>(_Canvas);
		_Modes.m_TimeBreakSubView = Fill(Screen<TimeBreakSubView>(_Modes.transform));
		BestOfSeriesSubView _Best = Screen<BestOfSeriesSubView>(_Modes.transform);
		// The best-of series shows 3 dots and the win streak shows 5, with a cursor and an RV
		// button.
		_Best.m_MatchSeries = Dots(_Best.transform, 3);
		_Modes.m_BestOfSeriesSubView = Fill(_Best);
		WinStreakSubView _Streak = Screen<WinStreakSubView>(_Modes.transform);
		_Streak.m_MatchSeries = Dots(_Streak.transform, 5);
		_Streak.m_Cursor = Cursor(_Streak.transform);
		_Streak.m_RVButton = Fill(Button(_Modes, "OnRVButton", _Streak.transform).gameObject.AddComponent<RVButton>());
		_Streak.winOrFailImageArray = new[] { Sprite("Win"), Sprite("Fail") };
		_Modes.m_WinStreakSubView = Fill(_Streak);
		Buttons(_Modes, "OnSkip");

		SuccessView _Success = Screen<SuccessView>(_Canvas);
		// The success screen keeps references to its continue and bonus buttons, and the bonus
		// button also carries an RVButton. The failure screen keeps only its continue button.
		_Success.m_ContinueButton = Button(_Success, "OnContinueButton").gameObject;
		_Success.m_BonusButton = Button(_Success, "OnShowRV").gameObject;
		Fill(_Success.m_BonusButton.AddComponent<RVButton>());
		_Success.m_GameResultSubView = Result(_Success.transform);
		Fill(Add<StatsDisplayer>("StatsDisplayer", _Success.transform));
		Fill(_Success);

		FailureView _Failure = Screen<FailureView>(_Canvas);
		_Failure.m_ContinueButton = Button(_Failure, "OnContinueButton").gameObject;
		Button(_Failure, "OnShowRV");
		_Failure.m_GameResultSubView = Result(_Failure.transform);
		Fill(Add<StatsDisplayer>("StatsDisplayer", _Failure.transform));
		Fill(_Failure);

		RankingView _Ranking = Screen<RankingView>(_Canvas);
		_Ranking.outLineImage = Add<Image>("outLineImage", _Ranking.transform).gameObject;
		_Ranking.buttonRV = Button(_Ranking, "OnClickTowTimesReward").gameObject;
		Fill(_Ranking);

		// The ActionDelay prefab comes from the Prefabs registry.
		Set(Obj("ActionDelayManager", _Canvas).AddComponent<ActionDelayManager>(), "m_ActionDelayPrefab", Resources.Load<GameObject>("Prefabs/ActionDelay"));
	}

	private static Sprite Sprite(string _Name)
	{
		return Resources.Load<Sprite>("Sprites/" + _Name);
	}

	private static Image Cursor(Transform _Parent)
	{
		Image _Cursor = Add<Image>("m_Cursor", _Parent);
		_Cursor.gameObject.AddComponent<RectTransform>();
		return _Cursor;
	}

	/// <summary>A column of series dots (RectTransform 50 wide, sprites and text colours for BLACK and YELLOW).</summary>
	private static List<MatchSerieDot> Dots(Transform _Parent, int _Count)
	{
		List<MatchSerieDot> _Dots = new List<MatchSerieDot>();
		for (int i = 0; i < _Count; i++)
		{
			RectTransform _Rect = Obj("Dot" + i, _Parent).AddComponent<RectTransform>();
			_Rect.sizeDelta = new Vector2(50, 50);
			// The dots stack 100 apart going up: Dot0 at y 0, Dot1 at y 100, Dot2 at y 200.
			_Rect.localPosition = new Vector3(0, 100 * i, 0);
			MatchSerieDot _Dot = Fill(_Rect.gameObject.AddComponent<MatchSerieDot>());
			_Dot.m_BackgroundSprite = new[] { Sprite("DotBlack"), Sprite("DotYellow") };
			// Entries pair up by index: black sprite with white text at 0, yellow sprite with
			// black text at 1.
			_Dot.m_TextColor = new[] { Color.white, new Color(0, 0, 0, 1) };
			_Dots.Add(_Dot);
		}
		return _Dots;
	}

	/// <summary>The end-of-match result: one block per mode type (scores, series dots, streak dots with the cursor).</summary>
	private static GameResultSubView Result(Transform _Parent)
	{
		GameResultSubView _Result = Screen<GameResultSubView>(_Parent);
		// Each mode gets its own block: scores in TextMeshProUGUI, 3 series dots, or 5 streak dots
		// with a cursor.
		_Result.m_TimeBreakGameObject = Obj("TimeBreak", _Result.transform);
		Transform _Scores = _Result.m_TimeBreakGameObject.transform;
		_Result.m_TeamAScoreText = Add<TMPro.TextMeshProUGUI>("m_TeamAScoreText", _Scores);
		_Result.m_TeamBScoreText = Add<TMPro.TextMeshProUGUI>("m_TeamBScoreText", _Scores);
		_Result.m_BestOfSeriesGameObject = Obj("BestOfSeries", _Result.transform);
		_Result.m_MatchSerieDots = Dots(_Result.m_BestOfSeriesGameObject.transform, 3);
		_Result.m_WinStreakGameObject = Obj("WinStreak", _Result.transform);
		_Result.m_MatchStreakDots = Dots(_Result.m_WinStreakGameObject.transform, 5);
		_Result.m_Cursor = Cursor(_Result.m_WinStreakGameObject.transform);
		return Fill(_Result);
	}
}
