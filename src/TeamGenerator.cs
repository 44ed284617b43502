/*
 * Picks the opposing team for a match from one of three difficulty-ordered TeamData arrays and
 * shifts that pick during the match. The first Matchmaking call, made while no opponent is held,
 * chooses by rank or by user skill. Later calls either keep the opponent, redo the skill pick, or
 * move the stored index one or two steps based on the score gap and who scored last. Awake must
 * run first: it caches the singletons and subscribes to the ball's touchdown event, which feeds
 * m_LastTouchdownScorer. m_CurrentOpponent and m_CurrentOpponentIndex carry the choice from one
 * call to the next.
 */
using Managers;
using RandomizeSuite;
using UnityEngine;
using UnityEngine.Analytics;
using Dalmevan.LevelViews;

public class TeamGenerator : MonoBehaviour
{
    #region Attributes
    /// <summary>
    /// Tolerance in win-rate units. With a target of 60, any round win rate from 55 to 65 counts as
    /// close.
    /// </summary>
    private const float m_WinRateAccuracy = 5f;
    /// <summary>
    /// Overwritten on every Matchmaking call from its _WinRate argument and read by the skill-based
    /// pick.
    /// </summary>
    private float m_OverallWinRateTargetted;
    [SerializeField]
    private int m_PlayerRank;
    [SerializeField]
    private int m_ChampionRank;
    [SerializeField]
    private int ScoreA;
    [SerializeField]
    private int ScoreB;
    /// <summary>
    /// Set by OnTouchDown from the ball event and read by DefineIAProgress to break ties in the
    /// score comparison.
    /// </summary>
    private Team m_LastTouchdownScorer;
    private Ball m_Ball;
    private GameManager m_GameManager;
    private RankingManager m_RankingManager;
    [SerializeField]
    private TeamData[] m_OpponentTeamsV1Easy;
    [SerializeField]
    private TeamData[] m_OpponentTeamsV1Medium;
    public TeamData[] m_OpponentTeamsV2Medium;
    private TeamData m_CurrentOpponent;
    [SerializeField]
    private int m_CurrentOpponentIndex;
    #endregion

    private void Awake()
    {
        m_GameManager = GameManager.Instance;
        m_RankingManager = RankingManager.Instance;
        m_Ball = Ball.Instance;
        m_PlayerRank = m_RankingManager.CurrentRank().Rank;
        // Index of the highest rank, used as the divisor in the rank-based pick.
        m_ChampionRank = m_RankingManager.m_RankData.m_Ranks.Length - 1;
        m_Ball.OnTouchDown += OnTouchDown;
    }

    /// <summary>
    /// Returns the easy array only for V1Easy and the V2 medium array only for V2Medium. Every
    /// other value falls back to the V1 medium array.
    /// </summary>
    private TeamData[] GetDifficulty(DifficultyVersion _DifficultyVersion)
    {
        if(_DifficultyVersion == DifficultyVersion.V1Easy)
        {
            return m_OpponentTeamsV1Easy;
        }
        else if (_DifficultyVersion != DifficultyVersion.V2Medium)
        {
            return m_OpponentTeamsV1Medium;
        }
        else 
        {
            return m_OpponentTeamsV2Medium;
        }
    }

    private void OnTouchDown(Team _Team, Player _Scorer)
    {
        m_LastTouchdownScorer = _Team;
    }

    /// <summary>
    /// Compares ScoreA - ScoreB with the target. With a target of 1, a score of 3-1 gives a gap of
    /// 2, so the result is Harder, or Same if team B scored last. A gap of 0 gives Easier, or Same
    /// if team A scored last. A gap equal to the target gives Easier only when B scored last.
    /// </summary>
    public IAProgress DefineIAProgress(int _ScoreDifTargeted)
    {
        int l_ScoreDif = ScoreA - ScoreB;
        if (l_ScoreDif > _ScoreDifTargeted) // User Winning
        {
            if(m_LastTouchdownScorer == Team.B)
            {
                return IAProgress.Same;
            }
            return IAProgress.Harder;
        }
        if (l_ScoreDif < _ScoreDifTargeted) // User Looses
        {
            if (m_LastTouchdownScorer == Team.A)
            {
                return IAProgress.Same;
            }
            return IAProgress.Easier;
        }    
        if(m_LastTouchdownScorer == Team.B)
        {
            return IAProgress.Easier;
        }
        return IAProgress.Same;
    }

    public TeamData Matchmaking(MatchmakingType _MatchmakingType, bool _IsAdaptedDuringMatch = true, DifficultyVersion _DifficultyVersion = DifficultyVersion.V1Medium, float _WinRate = 99)
    {
        TeamData[] l_Teams = GetDifficulty(_DifficultyVersion);

        m_OverallWinRateTargetted = _WinRate;

        // No opponent is held yet, so this is the first pick. Its index is written straight into
        // m_CurrentOpponentIndex.
        if (m_CurrentOpponent == null)
        {
            switch (_MatchmakingType)
            {
                case MatchmakingType.Rank:
                    {
                        m_CurrentOpponent = DefineTeamBasedOnRank(l_Teams, out m_CurrentOpponentIndex);
                        return m_CurrentOpponent;
                    }
                case MatchmakingType.Skill:
                    {
                        m_CurrentOpponent = DefineTeamBasedOnSkill(l_Teams, out m_CurrentOpponentIndex);
                        return m_CurrentOpponent;
                    }
                default:
                    {
                        m_CurrentOpponent = DefineTeamBasedOnRank(l_Teams, out m_CurrentOpponentIndex);
                        return m_CurrentOpponent;
                    }
            }
        }
        else if (!_IsAdaptedDuringMatch || _MatchmakingType == MatchmakingType.Skill) 
        {
            if (_MatchmakingType == MatchmakingType.Skill)
            {      
                    m_CurrentOpponent = DefineTeamBasedOnSkill(l_Teams, out m_CurrentOpponentIndex);
                    ProgressionView.Instance.DisplayDebugInfo(m_CurrentOpponent);
                    ProgressionView.Instance.DisplayUserLevel();
            }
            return m_CurrentOpponent;
        }

        // Fills ScoreA and ScoreB from the game manager. These fields are what DefineIAProgress
        // reads.
        m_GameManager.GetGameProgress(out ScoreA, out ScoreB);
        IAProgress l_IADifficulty = DefineIAProgress(1);

        switch (l_IADifficulty)
        {
            case IAProgress.Easier:
                {
                    // Players in the "With_Balancing_Scie" cohort drop two difficulty steps after
                    // a bad result instead of one.
                    if (VoodooSauce.GetPlayerCohort() == "With_Balancing_Scie")
                        m_CurrentOpponentIndex -= 2;
                    else
                        m_CurrentOpponentIndex--;
                    break;
                }
            case IAProgress.Harder:
                {
                    m_CurrentOpponentIndex++;
                    break;
                }
        }

        // Keeps the index inside the array after a shift. An index of 1 minus 2 becomes 0, and
        // stepping past the last team stays on the last team.
        m_CurrentOpponentIndex = Mathf.Clamp(m_CurrentOpponentIndex, 0, l_Teams.Length - 1);
        m_CurrentOpponent = l_Teams[m_CurrentOpponentIndex];

        ProgressionView.Instance.DisplayDebugInfo(m_CurrentOpponent);
        ProgressionView.Instance.DisplayUserLevel();
        return l_Teams[m_CurrentOpponentIndex];
    }

    /// <summary>
    /// Starts from the tracker's SkillLevel. If the round win rate lies outside the tolerance band,
    /// the index moves 2 easier when the rate is at or below the target and 2 harder when it is
    /// above. For example, skill 3, target 60 and rate 40 give index 1 before clamping.
    /// </summary>
    public TeamData DefineTeamBasedOnSkill(TeamData[] _Teams, out int _TeamIndex)
    {
        UserSkillTracker l_UserSkill = UserSkillTracker.Instance;
        _TeamIndex = l_UserSkill.SkillLevel;
        if (!IsUserCloseToTargettedWinRate)
        {
            float l_RoundWinRate = GameTracker.Instance.RoundWinRate;
            if (l_RoundWinRate <= m_OverallWinRateTargetted)
            {
                _TeamIndex -= 2;
            }
            else
            {
                _TeamIndex += 2;
            }
            if(GameTracker.Instance.RoundWinRate > m_OverallWinRateTargetted)
            {
                Debug.Log("Opponent is Harder");
            }
            else
            {
                Debug.Log("Opponent is Easier");
            }
            _TeamIndex = Mathf.Clamp(_TeamIndex, 0, _Teams.Length - 1);
            ProgressionView.Instance.DisplayDebugInfo(_Teams[_TeamIndex]);
            ProgressionView.Instance.DisplayUserLevel();
            // Skill tracking is switched on in both branches before returning.
            l_UserSkill.ActiveTracking(true);
            return _Teams[_TeamIndex];
        }
        l_UserSkill.ActiveTracking(true);
        _TeamIndex = Mathf.Clamp(_TeamIndex, 0, _Teams.Length - 1);
        ProgressionView.Instance.DisplayDebugInfo(_Teams[_TeamIndex]);
        ProgressionView.Instance.DisplayUserLevel();
        return _Teams[_TeamIndex];
    }

    TeamData DefineTeamBasedOnRank(TeamData[] _Teams, out int _TeamIndex)
    {
        _TeamIndex = Mathf.FloorToInt(((float)m_PlayerRank * _Teams.Length) / m_ChampionRank);
        _TeamIndex = Mathf.Clamp(m_CurrentOpponentIndex, 0, _Teams.Length - 1);
        ProgressionView.Instance.DisplayDebugInfo(_Teams[_TeamIndex]);
        return _Teams[_TeamIndex];
    }

    bool IsUserCloseToTargettedWinRate
    {
        get
        {
            return Mathf.Abs(m_OverallWinRateTargetted - GameTracker.Instance.RoundWinRate) <= m_WinRateAccuracy;
        }
    }
}
