/*
 * Turns gameplay and account events into unlock progress on the inventory's locked items.
 * StartTracking must run first: it restores the last login date, caches the singletons and
 * subscribes to phase, rank, ball and currency events. Each event adds to or overwrites Progress
 * on every locked item whose unlocking method matches. Per-game player listeners are attached when
 * the GAME phase starts and removed on SUCCESS or FAILURE.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class InventoryTracker
{
	private InventoryManager m_Inventory;

	private PlayerManager m_PlayerManager;

	private Ball m_Ball;

	private Managers.GameManager m_GameManager;

	private GameModeManager m_GameModeManager;

	private List<Player> m_TrackedPlayers;

	private bool m_Playing;

	private float m_PossessionTime;

	private float m_PickUpBallAt;

	private PersistentVariable<string> m_LastLoginPersistentDate;

	private DateTime m_LastLogin;

	private DateTime LastLogin
	{
		get
		{
			return m_LastLogin;
		}
		set
		{
			m_LastLogin = value;
			// Persisted as a long date string with no time of day, so only the calendar day
			// survives a restart.
			m_LastLoginPersistentDate.Value = m_LastLogin.ToString("D");
		}
	}

	public void StartTracking()
	{
		// With nothing saved the default is DateTime.MinValue, so the first CheckDays call counts
		// a play day.
		m_LastLoginPersistentDate = new PersistentVariable<string>("LastLogin", DateTime.MinValue.ToString("D"));
		m_LastLogin = DateTime.Parse(m_LastLoginPersistentDate.Value);
		m_Inventory = SingletonMB<InventoryManager>.Instance;
		m_PlayerManager = SingletonMB<PlayerManager>.Instance;
		m_GameManager = SingletonMB<Managers.GameManager>.Instance;
		m_Ball = SingletonMB<Ball>.Instance;
		m_GameModeManager = SingletonMB<GameModeManager>.Instance;
		m_Playing = false;
		SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
		SingletonMB<RankingManager>.Instance.OnRankUp += OnRankUp;
		m_Ball.OnTouchDown += OnTouchDown;
		m_Ball.OnBallHolderChange += OnBallHolderChange;
		SingletonMB<UserInfo>.Instance.OnCurrencyChange += OnCurrencyChangeEvent;
		SetUnlockProgression(SingletonMB<UserInfo>.Instance.Currency, EUnlockingMethod.CURRENCY);
	}

	public void CheckDays()
	{
		DateTime now = DateTime.Now;
		// Day, month and year are compared separately, and any field lower than today's counts. A
		// last login of 31 Jan and today 1 Feb passes on the month test. At most one day is added
		// per call.
		if (LastLogin.Day < now.Day || LastLogin.Month < now.Month || LastLogin.Year < now.Year)
		{
			IncreaseUnlockProgression(1f, EUnlockingMethod.PLAY_DAYS);
			LastLogin = DateTime.Now;
		}
	}

	private void OnRankUp(int _NewRank)
	{
		// Rank and currency progress is overwritten with the absolute value rather than added to.
		SetUnlockProgression(_NewRank, EUnlockingMethod.REACH_RANK);
	}

	public void StartGameTracking()
	{
		m_PossessionTime = 0f;
		m_TrackedPlayers = m_PlayerManager.GetPlayers();
		TrackPlayers();
	}

	public void EndGameTracking()
	{
		// In touchdown streak mode, played games and wins are instead counted per touchdown in
		// OnTouchDown.
		if (m_GameModeManager.CurrentModeType != EGameMode.TOUCHDOWN_STREAK)
		{
			IncreaseUnlockProgression(1f, EUnlockingMethod.PLAYED_GAMES);
		}
		// Relies on StartGameTracking having filled m_TrackedPlayers in the GAME phase.
		UntrackPlayers();
		m_PossessionTime = 0f;
		// Locked items with a one-game timeframe lose their progress after every game, so their
		// goal must be met within a single match.
		ResetUnlockProgression(0f, EUnlockingTimeframe.ONE_GAME);
	}

	private void OnGamePhaseChanged(GamePhase _GamePhase)
	{
		switch (_GamePhase)
		{
		case GamePhase.GAME:
			StartGameTracking();
			break;
		case GamePhase.SUCCESS:
			if (m_GameModeManager.CurrentModeType != EGameMode.TOUCHDOWN_STREAK)
			{
				IncreaseUnlockProgression(1f, EUnlockingMethod.WIN);
			}
			EndGameTracking();
			break;
		case GamePhase.FAILURE:
			EndGameTracking();
			break;
		}
	}

	private void TrackPlayers()
	{
		m_Playing = true;
		for (int i = 0; i < m_TrackedPlayers.Count; i++)
		{
			m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall += OnInterceptBall;
			m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy += OnBumpEnemy;
		}
	}

	private void UntrackPlayers()
	{
		m_Playing = false;
		for (int i = 0; i < m_TrackedPlayers.Count; i++)
		{
			m_TrackedPlayers[i].m_MoveSystem.OnInterceptBall -= OnInterceptBall;
			m_TrackedPlayers[i].m_MoveSystem.OnBumpEnemy -= OnBumpEnemy;
		}
	}

	private void OnBumpEnemy(Player _Player)
	{
		if (_Player != null && _Player.PlayerType == PlayerType.Human)
		{
			IncreaseUnlockProgression(1f, EUnlockingMethod.TACKLE);
		}
	}

	private void OnInterceptBall(Player _Player)
	{
		if (_Player != null && _Player.PlayerType == PlayerType.Human)
		{
			IncreaseUnlockProgression(1f, EUnlockingMethod.INTERCEPTION);
		}
	}

	private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
	{
		// When a human lets go of the ball after a timed possession, it earns the seconds held and
		// the yards gained, clamped to 0 to 100. Picked up at yard 20 at 30 s and passed at yard
		// 55 at 34 s gives 4 possession and 35 distance. Otherwise a human receiving the ball
		// starts the timer.
		if (_LastHolder != null && _LastHolder.PlayerType == PlayerType.Human && m_PossessionTime - Mathf.Epsilon > 0f)
		{
			IncreaseUnlockProgression(Time.time - m_PossessionTime, EUnlockingMethod.BALL_POSSESSION);
			IncreaseUnlockProgression(Mathf.Clamp(_YardPosition - m_PickUpBallAt, 0f, 100f), EUnlockingMethod.DISTANCE);
			m_PossessionTime = 0f;
			m_PickUpBallAt = 0f;
		}
		else if (_Holder != null && _Holder.PlayerType == PlayerType.Human)
		{
			m_PossessionTime = Time.time;
			m_PickUpBallAt = _YardPosition;
		}
	}

	private void OnTouchDown(Team _Team, Player _Player)
	{
		if (_Player != null && _Player.PlayerType == PlayerType.Human)
		{
			IncreaseUnlockProgression(1f, EUnlockingMethod.SCORE_TOUCHDOWN);
			if (m_GameManager.IsGoldenGoal())
			{
				IncreaseUnlockProgression(1f, EUnlockingMethod.SCORE_OVERTIME_TOUCHDOWN);
			}
		}
		// Runs for either team's touchdown, and only a Team A touchdown counts as a win.
		if (m_GameModeManager.CurrentModeType == EGameMode.TOUCHDOWN_STREAK)
		{
			IncreaseUnlockProgression(1f, EUnlockingMethod.PLAYED_GAMES);
			if (_Team == Team.A)
			{
				IncreaseUnlockProgression(1f, EUnlockingMethod.WIN);
			}
		}
	}

	private void IncreaseUnlockProgression(float _Value, EUnlockingMethod _Method)
	{
		for (int i = 0; i < m_Inventory.Items.Count; i++)
		{
			// Unlocked items are skipped, so an item's progress stops changing once it unlocks.
			if (!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingMethod == _Method)
			{
				m_Inventory.Items[i].Progress += _Value;
			}
		}
	}

	private void SetUnlockProgression(float _Value, EUnlockingMethod _Method)
	{
		for (int i = 0; i < m_Inventory.Items.Count; i++)
		{
			if (!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingMethod == _Method)
			{
				m_Inventory.Items[i].Progress = _Value;
			}
		}
	}

	private void ResetUnlockProgression(float _Value, EUnlockingTimeframe _Timeframe)
	{
		for (int i = 0; i < m_Inventory.Items.Count; i++)
		{
			if (!m_Inventory.Items[i].Unlocked && m_Inventory.Items[i].m_UnlockingTimeframe == _Timeframe)
			{
				m_Inventory.Items[i].Progress = _Value;
			}
		}
	}

	private void OnCurrencyChangeEvent(int _Value)
	{
		SetUnlockProgression(_Value, EUnlockingMethod.CURRENCY);
	}
}
