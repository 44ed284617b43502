/*
 * Charges a dash gauge while directional input arrives, fires a faster, non-rotating dash when the
 * input is released on a full gauge, and restores movement after a timed delay. Controller events
 * drive it: each direction event adds charge and each release either fires or just empties the
 * gauge. ActiveDash schedules ResetDash through the shared delay manager. Any game phase change
 * puts everything back at rest with the body stopped.
 */
using UnityEngine;

public class Dash
{
    /// <summary>
    /// Gauge fill per second of held direction, so a full charge takes 1 / 1.4, about 0.71 s.
    /// </summary>
    const float c_DashProgressSpeed = 1.4f;

    public Dash(PhysicBody _PhysicBody, PlayerFxController _FxController, Controller _Controller, float _DashDuration)
    {
        m_PhysicBody = _PhysicBody;
        m_DashDuration = _DashDuration;
        m_FxController = _FxController;
        m_Controller = _Controller;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_Controller.OnInputUp += OnInputUp;
        m_Controller.OnDirectionReceived += OnDirectionReceived;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
    }

    #region Propreties

    bool IsDashReady
    {
        get => m_IsDashReady;
        set => m_IsDashReady = value;
    }

    bool IsDashing
    {
        get => m_IsDashing;
        set => m_IsDashing = value;
    }

    /// <summary>
    /// Clamped to [0,1], so the gauge never overflows. Every write, resets to 0 included, re-checks
    /// readiness and refreshes the gauge display.
    /// </summary>
    float DashProgress
    {
        get => m_DashProgress;
        set
        {
            m_DashProgress = Mathf.Clamp01(value);
            CheckIfDashReady(m_DashProgress);
            m_FxController.DashJaugeDisplay(m_DashProgress);
        }
    }

    #endregion

    #region EventsHandler

    void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        InitializeDash();
    }

    void CheckIfDashReady(float _CurrentProgress)
    {
        // Ready means a full gauge with no dash running.
        bool l_IsDashReady = _CurrentProgress >= 1f && !IsDashing;

        // Readiness latches: once true, only a fired dash, ResetDash or InitializeDash clear it.
        // This makes the animation and haptic play once per charge.
        if (IsDashReady == true)
            return;

        if (l_IsDashReady == true)
        {
            m_FxController.DashReadyAnimation();
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium);
        }

        // Reached only while not latched, so this can store false as well as true.
        IsDashReady = l_IsDashReady;
    }

    void OnDirectionReceived(Vector2 _Direction)
    {
        // The gauge does not charge during a dash.
        if (IsDashing)
            return;
        DashProgress += c_DashProgressSpeed * Time.deltaTime;
    }

    void OnInputUp(Vector2 _ScreenPosition)
    {
        if (IsDashReady)
            ActiveDash();

        // Runs on every release, so a partial charge is lost.
        ResetProgress();
    }

    #endregion

    void ActiveDash()
    {
        m_PhysicBody.RotationActive = false;
        IsDashing = true;
        // Clears the latch so the next full charge plays the ready effects again.
        IsDashReady = false;
        // Multiplies the current speed, not MaxSpeed: for example, 4 becomes 12.
        m_PhysicBody.Speed *= 3;
        // The handle is kept so SkipDash can end the dash early. ResetDash runs after
        // m_DashDuration.
        m_ActionDelay = SingletonMB<ActionDelayManager>.Instance.DelayAction(m_DashDuration, ResetDash, false);
    }

    void ResetProgress()
    {
        DashProgress = 0f;
    }

    void SkipDash()
    {
        // Does nothing until a dash has stored a delay.
        if (m_ActionDelay)
            m_ActionDelay.SkipDelayer();
    }

    void ResetDash()
    {
        m_PhysicBody.RotationActive = true;
        // The dash exits at half of max speed, not at the speed it started from.
        m_PhysicBody.Speed = m_PhysicBody.MaxSpeed / 2;
        IsDashing = false;
        ResetProgress();
        IsDashReady = false;
    }

    void InitializeDash()
    {
        // A phase change stops the body, unlike ResetDash's half speed.
        m_PhysicBody.Speed = 0f;
        IsDashing = false;
        ResetProgress();
        IsDashReady = false;
    }

    #region Fields

    PhysicBody m_PhysicBody;
    PlayerFxController m_FxController;

    Controller m_Controller;
    FSMManager m_FsmManager;
    ActionDelay m_ActionDelay;

    bool m_IsDashReady;
    bool m_IsDashing;
    float m_DashProgress;
    float m_DashDuration;

    #endregion
}
