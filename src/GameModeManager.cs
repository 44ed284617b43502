/*
 * Picks the active game mode and match timing from the player's cohort, then initializes that
 * mode. Awake sets a touchdown-streak default with value 5 and time 0, and builds one instance of
 * each mode. Start overrides the type, ModeValue and game time by cohort string. It then calls
 * Init on the chosen mode only. Execution order 120 places its Awake and Start after scripts with
 * lower order.
 */
using System.Collections.Generic;
using Managers;
using UnityEngine;

[DefaultExecutionOrder(120)]
public class GameModeManager : SingletonMB<GameModeManager>
{
    private GameManager m_GameManager;
    private Dictionary<EGameMode, GameMode> m_GameModes;

    public EGameMode CurrentModeType { get; set; }
    public int ModeValue { get; private set; }

    public GameMode GameMode
    {
        get
        {
            // Null before Awake builds the dictionary, or if the current type has no entry.
            if (m_GameModes != null && m_GameModes.ContainsKey(CurrentModeType))
                return m_GameModes[CurrentModeType];
            return null;
        }
    }

    private void Awake()
    {
        m_GameManager = SingletonMB<GameManager>.Instance;

        // These defaults stand until Start, so readers during Awake see streak mode.
        CurrentModeType = EGameMode.TOUCHDOWN_STREAK;
        ModeValue = 5;
        m_GameManager.ChangeGameTime(0);

        m_GameModes = new Dictionary<EGameMode, GameMode>
        {
            { EGameMode.BEST_OF_SERIE, new BestOfSeriesMode() },
            { EGameMode.TIME_BREAK, new TimeBreakMode() },
            { EGameMode.TOUCHDOWN_STREAK, new TouchdownStreakMode() }
        };
    }

    private void Start()
    {
        switch (VoodooSauce.GetPlayerCohort())
        {
            case "With_AB_FourQuarters40s":
                CurrentModeType = EGameMode.TIME_BREAK;
                ModeValue = 4;
                m_GameManager.ChangeGameTime(40, 60);
                break;

            case "With_AB_TwoQuarters60s":
                CurrentModeType = EGameMode.TIME_BREAK;
                ModeValue = 2;
                m_GameManager.ChangeGameTime(60, 90);
                break;

            case "With_AB_BestOfThree60s":
                CurrentModeType = EGameMode.BEST_OF_SERIE;
                ModeValue = 3;
                m_GameManager.ChangeGameTime(60, 60);
                break;

            // Two cohorts share the same timing.
            case "With_AB_Tournament60s":
            case "With_AB_Game60s":
                CurrentModeType = EGameMode.TIME_BREAK;
                ModeValue = 0;
                m_GameManager.ChangeGameTime(60, 90);
                break;

            case "With_AB_Game90s":
                CurrentModeType = EGameMode.TIME_BREAK;
                ModeValue = 0;
                m_GameManager.ChangeGameTime(90, 120);
                break;

            case "With_AB_Game120s":
                CurrentModeType = EGameMode.TIME_BREAK;
                ModeValue = 0;
                m_GameManager.ChangeGameTime(120, 120);
                break;

            // Unknown cohorts get the same values as Awake's defaults.
            default:
                CurrentModeType = EGameMode.TOUCHDOWN_STREAK;
                ModeValue = 5;
                m_GameManager.ChangeGameTime(0);
                break;
        }

        // Only the selected mode is initialized; the others keep null managers until their own
        // Init runs.
        m_GameModes[CurrentModeType].Init();
    }
}
