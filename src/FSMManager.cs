using UnityEngine;

public class FSMManager : SingletonMB<FSMManager>
{
    private GamePhase m_CurrentPhase;

    public GamePhase currentPhase { get => m_CurrentPhase; }

    public delegate void OnGamePhaseChanged(GamePhase _GamePhase);
    public event OnGamePhaseChanged onGamePhaseChanged;
    public TournamentManager m_Tournament;

    #region Monobehaviours

    private void Awake()
    {
        m_Tournament = SingletonMB<TournamentManager>.Instance;

        // Set the Fps max to 60
        Application.targetFrameRate = 60;
    }

    private void Start()
    {
        // The player's cohort decides whether the game opens on the subscription screen or the
        // main menu.
        ChangePhase(VoodooSauce.GetPlayerCohort() == "With_AB_AllUnlocks" ? GamePhase.SUBSCRIPTION : GamePhase.MAIN_MENU);
    }

    #endregion

    #region EventHandler

    private void OnIAPManagerInit()
    {
        // Si on essaye de lancer un match et que l'on a pas encore init on montre le popup

        if (m_CurrentPhase == GamePhase.MAIN_MENU)
            SingletonMB<SubManager>.Instance.ShowSubPopup();
    }

    #endregion

    /// <summary>
    /// Change l'état global du jeu afin d'éffectuer des actions.
    /// </summary>
    /// <param name="_GamePhase">Nouvelle phase</param>
    public void ChangePhase(GamePhase _GamePhase)
    {
        // Avant d'éffectuer le changement on regarde dans quel état on passe
        // Si c'est un état qui n'a rapport avec le gameplay on montre le crosspromo
        if (_GamePhase == GamePhase.MAIN_MENU)
            VoodooSauce.ShowCrossPromo(null, null);
        else
            VoodooSauce.HideCrossPromo();

        switch (_GamePhase)
        {
            case GamePhase.GAME:
                VoodooSauce.OnGameStarted();
                break;
            case GamePhase.FAILURE:
                // Only Team A's score is reported, and the SDK call runs before listeners see the
                // new phase.
                VoodooSauce.OnGameFinished(false, SingletonMB<Managers.GameManager>.Instance.ScoreTeamA);
                SingletonMB<TrackingManager>.Instance.TrackMatchResult("MatchLost");
                break;
            case GamePhase.SUCCESS:
                VoodooSauce.OnGameFinished(true, SingletonMB<Managers.GameManager>.Instance.ScoreTeamA);
                SingletonMB<TrackingManager>.Instance.TrackMatchResult("MatchWon");
                break;
            default:
                break;
        }

        // Application du changement d'état
        m_CurrentPhase = _GamePhase;

        if (onGamePhaseChanged != null)
            onGamePhaseChanged(_GamePhase);

        // GAME never persists. Listeners receive GAME, then KICKOFF at once, and currentPhase ends
        // as KICKOFF.
        if (m_CurrentPhase == GamePhase.GAME)
            ChangePhase(GamePhase.KICKOFF);
    }

    public void AfterGame()
    {
        // Si tournoi actif, pas en retry et pas terminé, on passe par le tournoi
        if (m_Tournament.m_State != TournamentManager.EState.NONE && currentPhase != GamePhase.FAILURE && m_Tournament.IsOver() == false)
        {
            // In an active, unfinished tournament, a win goes back to the tournament overview
            // instead of reloading.
            ChangePhase(GamePhase.TOURNAMENT_OVERVIEW);
        }
        else
        {
            // Otherwise an interstitial plays, then scene 1 reloads and the music follows the
            // saved sound setting. A missing setting counts as off.
            VoodooSauce.ShowInterstitial(() => {
                UnityEngine.SceneManagement.SceneManager.LoadScene(1);
                SettingsView.instance.isFirstButSound = 1;
                SettingsView.instance.isONAudio = PlayerPrefs.GetInt(SettingsView.instance.soundSave, 0);
                if (SettingsView.instance.isONAudio == 1)
                {
                    SettingsView.instance.bgmSound.GetComponent<AudioSource>().Play();
                }
                else
                {
                    SettingsView.instance.bgmSound.GetComponent<AudioSource>().Stop();
                }
            });
        }
    }
}
