/*
 * Runs one match: it keeps the two team scores, a game clock run by a coroutine, and the
 * golden-goal and extra-time flags. It reacts to ball touchdowns and to phase changes from the FSM
 * manager, and it pushes scores and time to the progression view. When the clock runs out it asks
 * the active game mode whether the match is over. It then routes to extra time, overtime, a
 * game-mode break or the final result screen. Most transitions are delayed through the action
 * delayer so that an intermediate phase such as ENDTIME or TOUCHDOWN shows first.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

namespace Managers
{
public class GameManager : SingletonMB<GameManager>
{
    [SerializeField] int m_RealDuration;
    [SerializeField] int m_GameDuration;
    [SerializeField] int m_ExtraTimeDuration;
    [SerializeField] int m_ScoreTeamA;
    [SerializeField] int m_ScoreTeamB;
    [SerializeField] bool m_OverTimeActive = true;
    [SerializeField] bool m_ExtraTimeActive = true;

    int m_CountDown;

    Dalmevan.LevelViews.ProgressionView m_ProgressionView;
    Ball m_Ball;
    PlayerManager m_PlayerManager;
    FSMManager m_FsmManager;
    UserInfo m_UserInfo;
    CurrencyView m_CurrencyView;
    GameModeManager m_GameModeManager;
    ActionDelayManager m_ActionDelayer;

    /// <summary>
    /// Both events start as empty delegates, so they can be invoked without a null check.
    /// </summary>
    public UnityAction OnGameOverCountDown = () => { };

    public UnityAction<GamePhase> OnGameOver = (GamePhase) => { };

    bool m_IsOverTime;
    bool m_IsExtraTime;
    bool m_Playing;
    /// <summary>
    /// Real seconds per game-clock tick, derived in SetCountDownTo.
    /// </summary>
    float m_FakeSecondMultiplier;

    public static GameManager instance;
    
    /// <summary>
    /// The handle is kept so the clock can be stopped on any phase change and restarted without two
    /// coroutines ticking at once.
    /// </summary>
    Coroutine m_CountdownCoroutine = null;

    
    public MatchResult MatchResult
    {
        // An active game mode decides the result. Only without one do the raw scores decide, where
        // a tie is a Draw.
        get
        {
            if (m_GameModeManager != null && m_GameModeManager.GameMode != null)
                return m_GameModeManager.GameMode.MatchResult;

            if (ScoreTeamA < ScoreTeamB)
                return MatchResult.Defeat;
            else if (ScoreTeamA > ScoreTeamB)
                return MatchResult.Success;

            return MatchResult.Draw;
        }
    }

    public int TimeLeft
    {
        // The countdown counts elapsed game seconds. For example, a GameDuration of 90 with a
        // countdown of 30 gives 60 seconds left, and the value can go negative.
        get { return m_GameDuration - m_CountDown; }
    }
    public bool OverTimeActive
    {
        get { return m_OverTimeActive; }
        set { m_OverTimeActive = value; }
    }
    public bool ExtraTimeActive
    {
        get { return m_ExtraTimeActive; }
        set { m_ExtraTimeActive = value; }
    }
    public int ScoreTeamA
    {
        get { return m_ScoreTeamA; }
    }
    public int ScoreTeamB
    {
        get { return m_ScoreTeamB; }
    }
    public int GameDuration
    {
        get { return m_GameDuration; }
    }
    public float FakeSecondMultiplier
    {
        get { return m_FakeSecondMultiplier; }
    }

    void Awake()
    {
        // The static field is set here in addition to the singleton base class.
        instance = this;

        m_ScoreTeamA = m_ScoreTeamB = 0;
        m_ProgressionView = Dalmevan.LevelViews.ProgressionView.Instance;
        m_ActionDelayer = ActionDelayManager.Instance;
        m_FsmManager = FSMManager.Instance;
        m_Ball = Ball.Instance;
        m_PlayerManager = PlayerManager.Instance;
        m_UserInfo = UserInfo.Instance;
        m_CurrencyView = CurrencyView.Instance;
        m_GameModeManager = GameModeManager.Instance;

        m_UserInfo.SetCurrencyTo(m_UserInfo.Currency, scaleAnim : true);

        m_Ball.OnTouchDown += OnTouchDown;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChange;
    }

    public int GetXPGain(MatchResult _Result)
    {
        return m_GameModeManager.GameMode.GetRewardXP(_Result);
    }

    void SetCountDownTo(bool _IsOn)
    {
        if (_IsOn)
        {
            // For example, a real duration of 60 and a game duration of 90 gives about 0.667 real
            // seconds per tick. When both durations are 0, the result is 0/0 = NaN, which falls
            // back to 1.
            m_FakeSecondMultiplier = (float)m_RealDuration / m_GameDuration;

            if (Mathf.Approximately(m_RealDuration, 0f) || float.IsNaN(m_FakeSecondMultiplier))
                m_FakeSecondMultiplier = 1f;

            if (m_CountdownCoroutine != null)
                StopCoroutine(m_CountdownCoroutine);
            
            m_CountdownCoroutine = StartCoroutine(CountDown());
        }
        else
        {
            if (m_CountdownCoroutine != null)
                StopCoroutine(m_CountdownCoroutine);
        }
    }
    
    void OnGamePhaseChange(GamePhase _Gamephase)
    {

        // The clock runs only in KICKOFF, so every other phase stops it.
        SetCountDownTo(_Gamephase == GamePhase.KICKOFF);

        switch (_Gamephase)
        {
            case GamePhase.GAME:
                m_IsExtraTime = false;
                m_GameModeManager.GameMode.OnGameInit();
                break;
            case GamePhase.KICKOFF:
                m_PlayerManager.Reset();
                m_PlayerManager.AllowPlayersMovement();
                // This re-arms the once-per-kickoff guard that TimerEnd clears.
                m_Playing = true;
                break;
            case GamePhase.SUCCESS:
                m_IsExtraTime = false;
                break;
            case GamePhase.FAILURE:
                m_IsExtraTime = false;
                break;
            case GamePhase.OVERTIME:
                m_IsExtraTime = false;
                break;
            case GamePhase.TOUCHDOWN:
                break;
        }
    }

    void OnTouchDown(Team _ScoringTeam, Player _Player)
    {
        m_ProgressionView.SetTeamScore(_ScoringTeam, ScoreTouchDown(_ScoringTeam));
        m_GameModeManager.GameMode.OnTouchDown(_ScoringTeam);
        TransitionTo(GamePhase.TOUCHDOWN);
    }

    int ScoreTouchDown(Team _ScoringTeam)
    {
        // Any team other than A is scored as team B.
        switch (_ScoringTeam)
        {
            case Team.A:
                {
                    m_ScoreTeamA++;
                    return m_ScoreTeamA;
                }
            default:
                {
                    m_ScoreTeamB++;
                    return m_ScoreTeamB;
                }
        }
    }

    IEnumerator CountDown()
    {
        while (enabled)
        {
            // Normally the countdown grows and TimeLeft shrinks. In overtime it shrinks, so the
            // displayed time climbs.
            m_CountDown += !m_IsOverTime ? 1 : -1;
            
            

            m_ProgressionView.SetProgression(TimeLeft, m_IsOverTime);
            // The m_Playing check makes TimerEnd fire once per kickoff. Overtime never ends on
            // time and waits for a golden goal.
            if (TimeLeft <= 0 && m_Playing && !m_IsOverTime)
                TimerEnd();
            // Ticks use the scaled interval until the last 5 seconds. Those ticks, and every
            // extra-time tick, last one real second.
            yield return new WaitForSeconds(!m_IsExtraTime && TimeLeft > 5 ? m_FakeSecondMultiplier : 1f);
        }
    }

    public bool IsGoldenGoal()
    {
        return m_IsOverTime;
    }

    
    public void TimerEnd()
    {
        // Clearing m_Playing first stops the next clock tick from calling TimerEnd again.
        m_Playing = false;

        m_GameModeManager.GameMode.OnGameOver();

        if (m_GameModeManager.GameMode.IsOver())
        {
            GameOver();
        }
        else
        {
            m_FsmManager.ChangePhase(GamePhase.ENDTIME);
            m_ActionDelayer.DelayAction(2f, () =>
            {
                TransitionTo(GamePhase.GAME_MODE_BREAK);
            });
        }
    }

   
    public void OvertimeGoal()
    {
        Debug.Log("第一行错");
        m_Playing = false;
        m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);
        Debug.Log("第二行错");
        if (m_GameModeManager.GameMode.IsOver())
        {
            m_ActionDelayer.DelayAction(3f, GameOver);
            Debug.Log("第三行错");
        }
        else {
            TransitionTo(GamePhase.GAME_MODE_BREAK);
            Debug.Log("第四行错");
        }
    }

    
    /// <summary>
    /// A Defeat goes to extra time and a Draw goes to overtime when those options are on.
    /// Otherwise, or for a Success, play falls through to the end screen.
    /// </summary>
    public void GameOver()
    {
        switch (MatchResult)
        {
            case MatchResult.Defeat:
            {
                if (!ExtraTimeActive)
                    goto default;
                TransitionTo(GamePhase.EXTRATIME);
                break;
            }
            case MatchResult.Draw:
            {
                if (!OverTimeActive)
                    goto default;
                TransitionTo(GamePhase.OVERTIME);
                break;
            }
            default:
            {
                    // After a golden goal the result loads at once. A regular end first shows
                    // ENDTIME for 2 seconds.
                    if (m_IsOverTime)
                        LoadGameOver();
                    else
                    {
                        m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                        m_ActionDelayer.DelayAction(2f, LoadGameOver);
                    }
                break;
            }
        }
    }

    /// <summary>
    /// Only the four handled phases do anything here. Any other phase is ignored.
    /// </summary>
    void TransitionTo(GamePhase _Phase)
    {
        switch (_Phase)
        {
            case GamePhase.TOUCHDOWN:
            {
                // During overtime a touchdown is a golden goal and skips the normal kickoff
                // restart.
                if (m_IsOverTime)
                    OvertimeGoal();
                else
                {
                    m_FsmManager.ChangePhase(GamePhase.TOUCHDOWN);
                    // After a regular touchdown there is a 3-second pause, then an interstitial ad
                    // with LoadKickOff passed as its callback.
                    m_ActionDelayer.DelayAction(3f, LoadKickOffAfterFS);
                }
                break;
            }
            case GamePhase.OVERTIME:
            {
                // The clock is stopped here because it only restarts when the next KICKOFF phase
                // arrives.
                if (m_CountdownCoroutine != null)
                    StopCoroutine(m_CountdownCoroutine);

                m_IsOverTime = true;
                m_FsmManager.ChangePhase(GamePhase.OVERTIME);
                m_ActionDelayer.DelayAction(2f, LoadKickOff);
                break;
            }
            case GamePhase.EXTRATIME:
                {
                m_FsmManager.ChangePhase(GamePhase.ENDTIME);
                // ENDTIME shows for 2 seconds before the EXTRATIME phase begins.
                m_ActionDelayer.DelayAction(2f, () => m_FsmManager.ChangePhase(GamePhase.EXTRATIME));
                break;
            }
            case GamePhase.GAME_MODE_BREAK:
            {
                m_GameModeManager.GameMode.OnGameBreak();
                m_FsmManager.ChangePhase(GamePhase.GAME_MODE_BREAK);
                break;
            }
        }
    }

    public void LoadKickOffAfterFS()
    {
        VoodooSauce.ShowInterstitial(LoadKickOff);
    }

    public void OnRVShownWhileFailure()
    {
        m_GameModeManager.GameMode.OnRVShownWhileFailure();
    }

    public void LoadExtraTime()
    {
        // The extra-time flag forces one-second ticks in CountDown. The flag is cleared again on
        // GAME, SUCCESS, FAILURE and OVERTIME.
        m_IsExtraTime = true;
        m_GameModeManager.GameMode.OnLoadExtraTime();
        // For example, an extra-time duration of 30 sets TimeLeft to 32. The first tick then shows
        // 31.
        SetTime(m_ExtraTimeDuration + 2);
        if (m_CountdownCoroutine != null)
            StopCoroutine(m_CountdownCoroutine);
        // Entering KICKOFF restarts the countdown coroutine through OnGamePhaseChange.
        m_FsmManager.ChangePhase(GamePhase.KICKOFF);
    }

    public void ReloadTime()
    {
        SetTime(m_GameDuration);
    }

    public void SetTime(int _Time)
    {
        // The countdown is stored as elapsed time, so TimeLeft becomes _Time. This also leaves
        // overtime.
        m_CountDown = m_GameDuration - _Time;
        m_IsOverTime = false;
        m_Ball.Reset();
        m_PlayerManager.Reset();
    }

    public void LoadKickOff()
    {
        m_Ball.Reset();
        m_PlayerManager.Reset();
        m_FsmManager.ChangePhase(GamePhase.KICKOFF);
    }

    public void LoadGameOver()
    {
        // drop the ball whenever the state changes
        m_Ball.Holder = null;
        // The result here comes from the raw scores, not from MatchResult. A tie yields FAILURE.
        GamePhase gamePhase = m_ScoreTeamA > m_ScoreTeamB ? GamePhase.SUCCESS : GamePhase.FAILURE;
        m_FsmManager.ChangePhase(gamePhase);
        RankingManager.Instance.RefreshXP(gamePhase);
        OnGameOver.Invoke(gamePhase);
    }

    public void AddCurrency(int _Value)
    {
        m_UserInfo.SetCurrencyTo(m_UserInfo.Currency + _Value, true);
    }

    #region LEVEL PARAMETER SETTERS
    public void ChangeGameTime(int _RealTime)
    {
        // Equal real and game times give a multiplier of 1, which is one real second per tick.
        ChangeGameTime(_RealTime, _RealTime);
    }

    public void ChangeGameTime(int _RealTime, int _GameTime)
    {
        m_RealDuration = _RealTime;
        m_GameDuration = _GameTime;
    }

    public void ResetScore()
    {
        m_ScoreTeamA = m_ScoreTeamB = 0;
        m_ProgressionView.SetTeamScore(Team.A, 0);
        m_ProgressionView.SetTeamScore(Team.B, 0);
    }

    public void ForceGoldenGoal()
    {
        // With this flag set the clock counts up and TimerEnd never fires, so only a touchdown can
        // end play.
        m_IsOverTime = true;
    }

    public void GetGameProgress(out int _ScoreA, out int _ScoreB)
    {
        m_GameModeManager.GameMode.GetGameProgress(out _ScoreA, out _ScoreB);
    }

    #endregion
}
}
