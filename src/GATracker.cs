/*
 * Collects each round's statistics and game-phase changes from other singletons and derives values
 * from them. Awake subscribes to the phase-change event and to GameTracker's match-stats event.
 * When stats arrive, they are stored in three fields, and each entity's ball-possession percentage
 * is computed against the two teams' combined possession time. Entering the GAME phase reads the
 * player's cohort, celebration and pitch from the inventory.
 */
using UnityEngine;

public class GATracker : SingletonMB<GATracker>
{
    private global::Managers.GameManager m_GameManager;

    private Ball m_Ball;

    private InventoryManager m_Inventory;

    private TrackedFootballEntity m_PlayerTracking;

    private TrackedFootballEntity m_TeamATracking;

    private TrackedFootballEntity m_TeamBTracking;

    private void Awake()
    {
        m_Inventory = InventoryManager.Instance;
        m_GameManager = global::Managers.GameManager.Instance;
        m_Ball = Ball.Instance;
        FSMManager.Instance.onGamePhaseChanged += OnGamePhaseChanged;
        GameTracker.Instance.OnMatchStatsTracked += OnMatchStatsTracked;
    }

    private void Start()
    {
        if (string.IsNullOrEmpty(VoodooSauce.GetPlayerCohort()))
        {
        }
    }

    /// <summary>
    /// Runs when GameTracker publishes a finished round's entities. The three fields must be set
    /// before SendMatchStatistics runs, because it reads them rather than the arguments.
    /// </summary>
    private void OnMatchStatsTracked(TrackedFootballEntity _Player, TrackedFootballEntity _TeamA, TrackedFootballEntity _TeamB)
    {
        m_PlayerTracking = _Player;
        m_TeamATracking = _TeamA;
        m_TeamBTracking = _TeamB;
        SendMatchStatistics();
    }

    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        switch (_GamePhase)
        {
            case GamePhase.OVERTIME:
                break;
            case GamePhase.GAME:
                SendCustomizationInformations();
                break;
        }
    }

    /// <summary>
    /// Example: team A held the ball 30 s and team B 20 s, so the total is 50. A human possession
    /// of 12 s then gives 24 percent, team A 60 and team B 40.
    /// </summary>
    private void SendMatchStatistics()
    {
        float totalPossessionTime = m_TeamATracking.m_BallPossessionTime + m_TeamBTracking.m_BallPossessionTime;
        SendTrackedStatistics(ref m_PlayerTracking, "player", totalPossessionTime);
        SendTrackedStatistics(ref m_TeamATracking, "teamA", totalPossessionTime);
        SendTrackedStatistics(ref m_TeamBTracking, "teamB", totalPossessionTime);
    }

    /// <summary>
    /// Passed by ref, so the computed percentage is written back into this component's own field.
    /// </summary>
    private void SendTrackedStatistics(ref TrackedFootballEntity _Entity, string _Name, float _PossessionTime)
    {
        _Entity.m_BallPossessionPercent = _Entity.m_BallPossessionTime / _PossessionTime * 100f;
    }

    private void SendCustomizationInformations()
    {
        string label = "game";
        if (VoodooSauce.GetPlayerCohort() == "With_AB_AllUnlocks")
        {
            label = "unlockedShop";
        }

        CelebrationAnim celebrationAnim = m_Inventory.GetCelebration().m_CelebrationAnim;
        PitchData pitchData = m_Inventory.GetPitch();
        // GetPitch may return null, so ID is read only when a pitch came back.
        if (pitchData != null)
        {
            string pitchID = pitchData.ID.ToString();
        }
    }
}
