/*
 * Runs a single-elimination tournament in which team 0 is always the player and each team's Step
 * is the round it has reached. Game-phase changes drive it: entering a game initializes the
 * bracket when tournament mode is forced, success advances one round, and failure marks the
 * tournament lost. m_State records where the session stands, and the persisted TournamentInfos
 * holds the bracket between runs.
 */
using UnityEngine;
using System.Collections.Generic;
using Managers;

/// <summary>
/// The negative order makes Awake run before scripts at the default order.
/// </summary>
[DefaultExecutionOrder(-50)]
public class TournamentManager : SingletonMB<TournamentManager>
{
    TournamentInfos m_TournamentInfos;

    public TournamentInfos TournamentInfos
    {
        get
        {
            return m_TournamentInfos;
        }
        set
        {
            m_TournamentInfos = value;
        }
    }

    public bool m_ForceLaunchTournamentMode = true;
    public int TournamentSteps = 4;
    public bool IsInTournament { get; private set; }
    public bool m_ShowDebug;

    public enum EState
    {
        NONE,
        INITIALIZED,
        PLAYING,
        WON,
        LOST
    }
    public EState m_State;
    GameManager m_GameManager;
    InventoryManager m_Inventory;
    UserInfo m_UserInfo;
    void Awake()
    {
        m_GameManager = GameManager.Instance;
        m_Inventory = InventoryManager.Instance;
        m_UserInfo = UserInfo.Instance;
        TournamentInfos = new TournamentInfos();
        TournamentInfos.Load(TournamentSteps);
        FSMManager.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        #region With_AB_Tournament60s Specific
        // The flag is recomputed from the player cohort on every phase change, overriding the
        // inspector value.
        if (VoodooSauce.GetPlayerCohort() == "With_AB_Tournament60s")
            m_ForceLaunchTournamentMode = true;
        else
            m_ForceLaunchTournamentMode = false;
        #endregion

        switch (_GamePhase)
        {
            case GamePhase.MAIN_MENU:
                {
                    m_State = EState.NONE;
                    break;
                }
            case GamePhase.GAME:
                {
                    #region With_AB_Tournament60s Specific
                    if(m_ForceLaunchTournamentMode)
                    {
                        InitTournament();
                        m_State = EState.PLAYING;
                        if (m_ShowDebug)
                        {
                            TournamentInfos.Show();
                        }
                    }
                    #endregion
                    break;
                }
            case GamePhase.SUCCESS:
                {
                    // Success and failure only count once a tournament has started during this
                    // session.
                    if (m_State != EState.NONE)
                    {
                        if (m_ShowDebug)
                        {
                            TournamentInfos.Show();
                        }
                        MoveUp();
                        if (m_ShowDebug)
                        {
                            TournamentInfos.Show();
                        }
                    }
                    break;
                }
            case GamePhase.FAILURE:
                {
                    if(m_State != EState.NONE)
                    {
                        FailTournament();
                        if (m_ShowDebug)
                        {
                            TournamentInfos.Show();
                        }
                    }
                    break;
                }
        }
    }

    void FailTournament()
    {
        m_State = EState.LOST;
        TournamentInfos.Initialized = false;
    }

    /// <summary>
    /// Records the match score on the opponent before the step changes, because GetCurrentEnemyTeam
    /// depends on the current step. Then one team from each consecutive pair in the current round
    /// moves up. With 16 teams at step 0, 8 teams reach step 1.
    /// </summary>
    void MoveUp()
    {
        // Register score and save it for end visual / rematch solution
        PersistentTeamInfos l_Opponent = GetCurrentEnemyTeam();
        l_Opponent.LosingScore = m_GameManager.ScoreTeamB;
        l_Opponent.PlayerScore = m_GameManager.ScoreTeamA;

        // Fetch current level opponents
        List<PersistentTeamInfos> l_CurrentPool = TournamentInfos.m_Teams.FindAll(x => x.Step == TournamentInfos.Step);

        // Determine one winner / level
        for (int i = 0; i < l_CurrentPool.Count; i += 2)
        {
            int l_PairIndex = 0;
            if (i > 0)
            {
                // The first pair always advances its first entry. Each later pair picks 0 or 1 at
                // random, because the int Random.Range excludes 2.
                l_PairIndex = Random.Range(0, 2);
            }
            l_CurrentPool[i + l_PairIndex].Step += 1;
        }

        TournamentInfos.Step += 1;

        // Reaching the final step wins the tournament and clears the initialized flag, so the next
        // one starts fresh.
        if (TournamentInfos.Step == TournamentSteps)
        {
            m_State = EState.WON;
            TournamentInfos.Initialized = false;
        }
    }

    void InitTournament()
    {
        if (TournamentInfos == null)
        {
            TournamentInfos = new TournamentInfos();
        }
        // A saved, unfinished tournament keeps its teams. New random teams are only created when
        // none are initialized.
        if (!TournamentInfos.Initialized)
        {
            CreateTeams();
        }
        // The player's entry is refreshed from current user data on every start, and opponent
        // colours are then checked against it.
        TournamentInfos.m_Teams[0].LoadPlayerData();
        CheckTournamentColors();
        IsInTournament = true;
        m_State = EState.INITIALIZED;
    }

    void CheckTournamentColors()
    {
        int l_PlayerTeamColorID = GetPlayerTeam().ColorID;
        string l_PlayerTeamColorFamily = GetPlayerTeam().ColorData.m_ColorFamily;
        for(int i = 1; i < TournamentInfos.m_Teams.Count; i++)
        {
            string l_TeamColorFamily = TournamentInfos.m_Teams[i].ColorData.m_ColorFamily;
            // Recolours an opponent that shares the player's colour ID, or its colour family when
            // the player's family is not null.
            if(TournamentInfos.m_Teams[i].ColorID == l_PlayerTeamColorID
                || (l_PlayerTeamColorFamily != null && l_TeamColorFamily == l_PlayerTeamColorFamily))
            {
                TournamentInfos.m_Teams[i].LoadRandomColor();
            }
        }
    }

    void CreateTeams()
    {
        for (int i = 0; i < TournamentInfos.m_Teams.Count; i++)
        {
            TournamentInfos.m_Teams[i].LoadRandomData();
        }
        TournamentInfos.Initialized = true;
        TournamentInfos.Step = 0;
    }

    public PersistentTeamInfos GetCurrentEnemyTeam()
    {
        return GetEnemyTeam(TournamentInfos.Step);
    }

    public PersistentTeamInfos GetEnemyTeam(int _Step)
    {
        // The current round looks at the second team in the pool, and any other round looks at the
        // first. Returns null when the pool has too few teams.
        int l_PairIndex = _Step == TournamentInfos.Step ? 1 : 0;
        List<PersistentTeamInfos> l_CurrentPool = TournamentInfos.m_Teams.FindAll(x => x.Step == _Step);
        if (l_CurrentPool.Count > l_PairIndex)
        {
            return l_CurrentPool[l_PairIndex];
        }
        return null;
    }

    public PersistentTeamInfos GetPlayerTeam()
    {
        return m_TournamentInfos.m_Teams[0];
    }

    public bool IsOver()
    {
        // Over once the step reaches the configured number of steps.
        return m_TournamentInfos.Step >= TournamentSteps;
    }
}
