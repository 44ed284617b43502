/*
 * Tracks live football statistics per round and keeps lifetime counters in persistent storage.
 * Each KICKOFF counts a round, creates fresh entities for the human player and both teams, and
 * subscribes to every player's intercept and bump events. Ball-holder changes, touchdowns and
 * Update's per-frame possession timing then feed those entities. A touchdown closes the round: it
 * updates round win streaks, detaches from the players, publishes the three entities through
 * OnMatchStatsTracked and adds them to the lifetime totals. Game-over and GAME-phase events
 * maintain match counts and match win streaks.
 */
using UnityEngine;
using UnityEngine.Events;

public class GameTracker : SingletonMB<GameTracker>
{
	/// <summary>
	/// Seconds accumulated while tracking is on and no one holds the ball.
	/// </summary>
	[SerializeField]
	private float m_BallOnCenter;

	[SerializeField]
	private TrackedFootballEntity m_PlayerTracking;

	[SerializeField]
	private TrackedFootballEntity m_TeamATracking;

	[SerializeField]
	private TrackedFootballEntity m_TeamBTracking;

	/// <summary>
	/// Starts as an empty delegate, so invoking it with no subscribers does nothing instead of
	/// throwing.
	/// </summary>
	public UnityAction<TrackedFootballEntity, TrackedFootballEntity, TrackedFootballEntity> OnMatchStatsTracked = delegate
	{
	};

	/// <summary>
	/// The player list captured at the last KICKOFF. Unsubscribing goes through this same list, so
	/// it must not be replaced before UntrackPlayers runs.
	/// </summary>
	private System.Collections.Generic.List<Player> m_TrackedPlayers;

	/// <summary>
	/// True between TrackPlayers and UntrackPlayers. It gates Update's timing and tells KICKOFF
	/// whether the previous round's subscriptions are still attached.
	/// </summary>
	private bool m_Playing;

	/// <summary>
	/// Each counter below pairs a preference key with a default of 0. The static PersistentVariable
	/// fields are shared by every instance and are created lazily by the matching property getter.
	/// </summary>
	private const int c_DefaultNbMatchPlayed = 0;

	private const string c_NbMatchPlayedPrefKey = "nbMatchPlayed";

	public static PersistentVariable<int> s_PersistentNbMatchPlayed;

	private const int c_DefaultNbMatchVictory = 0;

	private const string c_NbMatchVictoryPrefKey = "nbMatchVictory";

	public static PersistentVariable<int> s_PersistentNbMatchVictory;

	private const int c_DefaultNbVictory = 0;

	private const string c_NbVictoryPrefKey = "nbVictory";

	public static PersistentVariable<int> s_PersistentNbVictory;

	private const int c_DefaultNbTouchDown = 0;

	private const string c_NbTouchDownPrefKey = "nbTouchdowns";

	public static PersistentVariable<int> s_PersistentNbTouchDown;

	private const int c_DefaultNbTouchDownTeamTaken = 0;

	private const string c_NbTouchDownTeamTakenPrefKey = "nbTouchdownsTeamTaken";

	public static PersistentVariable<int> s_PersistentNbTouchDownTeamTaken;

	private const int c_DefaultNbTouchDownTeamScored = 0;

	private const string c_NbTouchDownTeamScoredPrefKey = "nbTouchdownsTeamScored";

	public static PersistentVariable<int> s_PersistentNbTouchDownTeamScored;

	private const int c_DefaultNbYards = 0;

	private const string c_NbYardsPrefKey = "nbYards";

	public static PersistentVariable<int> s_PersistentNbYards;

	private const int c_DefaultNbTackles = 0;

	private const string c_NbTacklesPrefKey = "nbTackles";

	public static PersistentVariable<int> s_PersistentNbTackles;

	private const int c_DefaultNbBestRoundWinStreak = 0;

	private const string c_NbBestRoundWinStreakPrefKey = "nbBestRoundWinStreak";

	public static PersistentVariable<int> s_PersistentNbBestRoundWinStreak;

	private const int c_DefaultNbBestMatchWinStreak = 0;

	private const string c_NbBestMatchWinStreakPrefKey = "nbBestMatchWinStreak";

	public static PersistentVariable<int> s_PersistentNbBestMatchWinStreak;

	private const int c_DefaultNbCurrentRoundWinStreak = 0;

	private const string c_NbCurrentRoundWinStreakPrefKey = "nbCurrentRoundWinStreak";

	public static PersistentVariable<int> s_PersistentNbCurrentRoundWinStreak;

	private const int c_DefaultNbCurrentMatchWinStreak = 0;

	private const string c_NbCurrentMatchWinStreakPrefKey = "nbCurrentMatchWinStreak";

	public static PersistentVariable<int> s_PersistentNbCurrentMatchWinStreak;

	private const int c_DefaultNbKickOff = 0;

	private const string c_NbKickOffPrefKey = "nbKickOff";

	public static PersistentVariable<int> s_PersistentNbKickOff;

	private Ball m_Ball;

	/// <summary>
	/// Yard position at which the human last picked up the ball, used to measure the run when that
	/// player loses it.
	/// </summary>
	private float m_PickUpBallAt;

	/// <summary>
	/// Every counter property follows this pattern: the getter creates the variable on first read,
	/// but the setter does not. Increments and += read first, so they are fine; a plain assignment
	/// must come after at least one read.
	/// </summary>
	public int NbRoundPlayed
	{
		get
		{
			if (s_PersistentNbKickOff == null)
			{
				s_PersistentNbKickOff = new PersistentVariable<int>(c_NbKickOffPrefKey, c_DefaultNbKickOff);
			}

			return s_PersistentNbKickOff.Value;
		}

		set
		{
			s_PersistentNbKickOff.Value = value;
		}
	}

	/// <summary>
	/// Returns -1 when no round has been played, so callers can tell "no data" from 0 percent.
	/// Example: 3 victories over 4 rounds gives 75.
	/// </summary>
	public float RoundWinRate
	{
		get
		{
			if (NbRoundPlayed > 0)
			{
				return (float)NbRoundVictory / NbRoundPlayed * 100f;
			}

			return -1f;
		}
	}

	/// <summary>
	/// Incremented only on team A touchdowns, so it counts rounds won by team A.
	/// </summary>
	public int NbRoundVictory
	{
		get
		{
			if (s_PersistentNbVictory == null)
			{
				s_PersistentNbVictory = new PersistentVariable<int>(c_NbVictoryPrefKey, c_DefaultNbVictory);
			}

			return s_PersistentNbVictory.Value;
		}

		set
		{
			s_PersistentNbVictory.Value = value;
		}
	}

	public int NbBestRoundWinStreak
	{
		get
		{
			if (s_PersistentNbBestRoundWinStreak == null)
			{
				s_PersistentNbBestRoundWinStreak = new PersistentVariable<int>(c_NbBestRoundWinStreakPrefKey, c_DefaultNbBestRoundWinStreak);
			}

			return s_PersistentNbBestRoundWinStreak.Value;
		}

		set
		{
			s_PersistentNbBestRoundWinStreak.Value = value;
		}
	}

	public int NbMatchPlayed
	{
		get
		{
			if (s_PersistentNbMatchPlayed == null)
			{
				s_PersistentNbMatchPlayed = new PersistentVariable<int>(c_NbMatchPlayedPrefKey, c_DefaultNbMatchPlayed);
			}

			return s_PersistentNbMatchPlayed.Value;
		}

		set
		{
			s_PersistentNbMatchPlayed.Value = value;
		}
	}

	public int NbMatchVictory
	{
		get
		{
			if (s_PersistentNbMatchVictory == null)
			{
				s_PersistentNbMatchVictory = new PersistentVariable<int>(c_NbMatchVictoryPrefKey, c_DefaultNbMatchVictory);
			}

			return s_PersistentNbMatchVictory.Value;
		}

		set
		{
			s_PersistentNbMatchVictory.Value = value;
		}
	}

	public int NbBestMatchWinStreak
	{
		get
		{
			if (s_PersistentNbBestMatchWinStreak == null)
			{
				s_PersistentNbBestMatchWinStreak = new PersistentVariable<int>(c_NbBestMatchWinStreakPrefKey, c_DefaultNbBestMatchWinStreak);
			}

			return s_PersistentNbBestMatchWinStreak.Value;
		}

		set
		{
			s_PersistentNbBestMatchWinStreak.Value = value;
		}
	}

	public int NbTouchdownsTeamScored
	{
		get
		{
			if (s_PersistentNbTouchDownTeamScored == null)
			{
				s_PersistentNbTouchDownTeamScored = new PersistentVariable<int>(c_NbTouchDownTeamScoredPrefKey, c_DefaultNbTouchDownTeamScored);
			}

			return s_PersistentNbTouchDownTeamScored.Value;
		}

		set
		{
			s_PersistentNbTouchDownTeamScored.Value = value;
		}
	}

	public int NbTouchdownsTeamTaken
	{
		get
		{
			if (s_PersistentNbTouchDownTeamTaken == null)
			{
				s_PersistentNbTouchDownTeamTaken = new PersistentVariable<int>(c_NbTouchDownTeamTakenPrefKey, c_DefaultNbTouchDownTeamTaken);
			}

			return s_PersistentNbTouchDownTeamTaken.Value;
		}

		set
		{
			s_PersistentNbTouchDownTeamTaken.Value = value;
		}
	}

	public int NbTouchdowns
	{
		get
		{
			if (s_PersistentNbTouchDown == null)
			{
				s_PersistentNbTouchDown = new PersistentVariable<int>(c_NbTouchDownPrefKey, c_DefaultNbTouchDown);
			}

			return s_PersistentNbTouchDown.Value;
		}

		set
		{
			s_PersistentNbTouchDown.Value = value;
		}
	}

	public int NbYards
	{
		get
		{
			if (s_PersistentNbYards == null)
			{
				s_PersistentNbYards = new PersistentVariable<int>(c_NbYardsPrefKey, c_DefaultNbYards);
			}

			return s_PersistentNbYards.Value;
		}

		set
		{
			s_PersistentNbYards.Value = value;
		}
	}

	public int NbTackles
	{
		get
		{
			if (s_PersistentNbTackles == null)
			{
				s_PersistentNbTackles = new PersistentVariable<int>(c_NbTacklesPrefKey, c_DefaultNbTackles);
			}

			return s_PersistentNbTackles.Value;
		}

		set
		{
			s_PersistentNbTackles.Value = value;
		}
	}

	public int NbCurrentRoundWinStreak
	{
		get
		{
			if (s_PersistentNbCurrentRoundWinStreak == null)
			{
				s_PersistentNbCurrentRoundWinStreak = new PersistentVariable<int>(c_NbCurrentRoundWinStreakPrefKey, c_DefaultNbCurrentRoundWinStreak);
			}

			return s_PersistentNbCurrentRoundWinStreak.Value;
		}

		set
		{
			s_PersistentNbCurrentRoundWinStreak.Value = value;
		}
	}

	public int NbCurrentMatchWinStreak
	{
		get
		{
			if (s_PersistentNbCurrentMatchWinStreak == null)
			{
				s_PersistentNbCurrentMatchWinStreak = new PersistentVariable<int>(c_NbCurrentMatchWinStreakPrefKey, c_DefaultNbCurrentMatchWinStreak);
			}

			return s_PersistentNbCurrentMatchWinStreak.Value;
		}

		set
		{
			s_PersistentNbCurrentMatchWinStreak.Value = value;
		}
	}

	/// <summary>
	/// Same -1 sentinel as the round rates. The per-match and per-round averages below divide
	/// lifetime totals by NbMatchPlayed or NbRoundPlayed in the same way. Example: 12 touchdowns
	/// over 4 matches gives 3.
	/// </summary>
	public float MatchWinRate
	{
		get
		{
			if (NbMatchPlayed > 0)
			{
				return (float)NbMatchVictory / NbMatchPlayed * 100f;
			}

			return -1f;
		}
	}

	public float NbTouchdownPerMatch
	{
		get
		{
			if (NbMatchPlayed > 0)
			{
				return (float)NbTouchdowns / NbMatchPlayed;
			}

			return -1f;
		}
	}

	public float NbTacklePerMatch
	{
		get
		{
			if (NbMatchPlayed > 0)
			{
				return (float)NbTackles / NbMatchPlayed;
			}

			return -1f;
		}
	}

	public float NbYardsPerMatch
	{
		get
		{
			if (NbMatchPlayed > 0)
			{
				return (float)NbYards / NbMatchPlayed;
			}

			return -1f;
		}
	}

	public float NbTouchdownPerRound
	{
		get
		{
			if (NbRoundPlayed > 0)
			{
				return (float)NbTouchdowns / NbRoundPlayed;
			}

			return -1f;
		}
	}

	public float NbTacklePerRound
	{
		get
		{
			if (NbRoundPlayed > 0)
			{
				return (float)NbTackles / NbRoundPlayed;
			}

			return -1f;
		}
	}

	public float NbYardsPerRound
	{
		get
		{
			if (NbRoundPlayed > 0)
			{
				return (float)NbYards / NbRoundPlayed;
			}

			return -1f;
		}
	}

	/// <summary>
	/// Deletes every PlayerPrefs key, not only the ones used here.
	/// </summary>
	[ContextMenu("Reset Player Prefs")]
	public void ResetUserStats()
	{
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Example: with 2 matches recorded, 6 - 2 = 4 is added, so the result is 6 whatever the
	/// starting value was.
	/// </summary>
	[ContextMenu("Set Matches Played to 6")]
	public void Play6Matches()
	{
		// += reads first, which creates the counters (see NbRoundPlayed).
		NbRoundPlayed += 6 - NbRoundPlayed;
		NbMatchPlayed += 6 - NbMatchPlayed;
	}

	/// <summary>
	/// Subscribes to phase changes, game over, touchdowns and ball-holder changes. Per-player
	/// events are attached later, at each KICKOFF.
	/// </summary>
	private void Awake()
	{
		m_Ball = Ball.Instance;
		FSMManager.Instance.onGamePhaseChanged += OnGamePhaseChanged;
		global::Managers.GameManager.Instance.OnGameOver += OnGameOver;
		m_Ball.OnTouchDown += OnTouchDown;
		m_Ball.OnBallHolderChange += OnBallHolderChange;
		m_Playing = false;
	}

	/// <summary>
	/// Example: a current streak of 3 with a best of 2 becomes 4 after a SUCCESS, and the best
	/// becomes 4. A FAILURE first records the best, then resets the current streak to 0. Other
	/// phases change nothing.
	/// </summary>
	private void OnGameOver(GamePhase _GamePhase)
	{
		if (_GamePhase == GamePhase.SUCCESS)
		{
			NbCurrentMatchWinStreak++;
			if (NbBestMatchWinStreak < NbCurrentMatchWinStreak)
			{
				NbBestMatchWinStreak = NbCurrentMatchWinStreak;
			}

			NbMatchVictory++;
		}

		if (_GamePhase == GamePhase.FAILURE)
		{
			if (NbBestMatchWinStreak < NbCurrentMatchWinStreak)
			{
				NbBestMatchWinStreak = NbCurrentMatchWinStreak;
			}

			NbCurrentMatchWinStreak = 0;
		}
	}

	/// <summary>
	/// GAME counts a match; KICKOFF counts a round and restarts tracking.
	/// </summary>
	private void OnGamePhaseChanged(GamePhase _GamePhase)
	{
		if (_GamePhase == GamePhase.GAME)
		{
			NbMatchPlayed++;
		}

		if (_GamePhase == GamePhase.KICKOFF)
		{
			NbRoundPlayed++;
			// A round that ended without a touchdown is still attached: detach it first.
			if (m_Playing)
			{
				UntrackPlayers();
			}
			InitTrackingData();
			// The list is replaced only after the old subscriptions were removed from it.
			m_TrackedPlayers = PlayerManager.Instance.GetPlayers();
			TrackPlayers();
		}
	}

	/// <summary>
	/// The team of the last holder is charged with a lost ball.
	/// </summary>
	private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
	{
		if (_LastHolder != null)
		{
			GetTeam(_LastHolder.Team).m_LostBalls++;
			if (_LastHolder.PlayerType == PlayerType.Human)
			{
				m_PlayerTracking.m_LostBalls++;
				// Example: picked up at 20 and lost at 55 gives 35 yards. A backward run of -10
				// counts as 0, and any gain is capped at 100.
				float yards = _YardPosition - m_PickUpBallAt;
				m_PlayerTracking.m_Yards += Mathf.Clamp(yards, 0f, 100f);
				m_PickUpBallAt = 0f;
			}
		}

		// Only a human taking the ball starts a new measured run.
		if (_Holder != null && _Holder.PlayerType == PlayerType.Human)
		{
			m_PickUpBallAt = _YardPosition;
		}
	}

	/// <summary>
	/// The scoring team gets the touchdown. The player entity gets it only when the scorer is the
	/// human.
	/// </summary>
	private void OnTouchDown(Team _Team, Player _Scorer)
	{
		GetTeam(_Team).m_Touchdowns++;
		if (_Scorer != null && _Scorer.PlayerType == PlayerType.Human)
		{
			m_PlayerTracking.m_Touchdowns++;
		}

		// Team A scoring extends the round win streak and counts a round victory. Team B scoring
		// records the best streak and then resets the current one. Other teams affect no streak.
		switch (_Team)
		{
			case Team.A:
				NbCurrentRoundWinStreak++;
				if (NbBestRoundWinStreak < NbCurrentRoundWinStreak)
				{
					NbBestRoundWinStreak = NbCurrentRoundWinStreak;
				}

				NbRoundVictory++;
				break;
			case Team.B:
				if (NbBestRoundWinStreak < NbCurrentRoundWinStreak)
				{
					NbBestRoundWinStreak = NbCurrentRoundWinStreak;
				}

				NbCurrentRoundWinStreak = 0;
				break;
		}

		// Order matters: events are detached first, so nothing changes the entities while
		// subscribers read them, and they are saved afterwards.
		UntrackPlayers();
		OnMatchStatsTracked(m_PlayerTracking, m_TeamATracking, m_TeamBTracking);
		SavePersistentStats();
	}

	/// <summary>
	/// Adds the round's values to the lifetime totals: the player's bumps count as tackles, and
	/// yards are rounded to whole numbers.
	/// </summary>
	private void SavePersistentStats()
	{
		NbTouchdowns += m_PlayerTracking.m_Touchdowns;
		NbTouchdownsTeamScored += m_TeamATracking.m_Touchdowns;
		NbTouchdownsTeamTaken += m_TeamBTracking.m_Touchdowns;
		NbTackles += m_PlayerTracking.m_Bumps;
		NbYards += Mathf.RoundToInt(m_PlayerTracking.m_Yards);
	}

	/// <summary>
	/// Any team other than A maps to team B's entity.
	/// </summary>
	private TrackedFootballEntity GetTeam(Team _Team)
	{
		switch (_Team)
		{
			case Team.A:
				return m_TeamATracking;
			default:
				return m_TeamBTracking;
		}
	}

	/// <summary>
	/// Fresh entities per round, so each round's numbers start from zero.
	/// </summary>
	private void InitTrackingData()
	{
		m_PlayerTracking = new TrackedFootballEntity();
		m_TeamATracking = new TrackedFootballEntity();
		m_TeamBTracking = new TrackedFootballEntity();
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

	/// <summary>
	/// Possession time goes to the holder's team, and also to the player entity when the holder is
	/// human. The early return means frames with a holder never add to m_BallOnCenter.
	/// </summary>
	private void Update()
	{
		if (m_Playing)
		{
			if (m_Ball.Holder != null)
			{
				GetTeam(m_Ball.Holder.Team).m_BallPossessionTime += Time.deltaTime;
				if (m_Ball.Holder.PlayerType == PlayerType.Human)
				{
					m_PlayerTracking.m_BallPossessionTime += Time.deltaTime;
				}

				return;
			}

			m_BallOnCenter += Time.deltaTime;
		}
	}

	private void OnBumpEnemy(Player _Player)
	{
		GetTeam(_Player.Team).m_Bumps++;
		if (_Player.PlayerType == PlayerType.Human)
		{
			m_PlayerTracking.m_Bumps++;
		}
	}

	private void OnInterceptBall(Player _Player)
	{
		GetTeam(_Player.Team).m_Interceptions++;
		if (_Player.PlayerType == PlayerType.Human)
		{
			m_PlayerTracking.m_Interceptions++;
		}
	}
}
