/*
 * Drives a player's character animation from its PhysicBody once per frame during the KICKOFF
 * phase only. Initialize must run before the first Update, because Update reads the FSM manager
 * that Initialize caches. Each frame the speed is compared with the thresholds in
 * StateTransitionData to pick an animation and a MoveState, and that MoveState is written back to
 * the PhysicBody. When DanceOnIdle is set, staying idle long enough switches the idle animation to
 * a celebration.
 */
using UnityEngine;
using UnityEngine.Events;

public class AnimatorController : MonoBehaviour
{
    /// <summary>
    /// Raised every KICKOFF frame with true while speed exceeds OverallMaxSpeed by more than 0.1,
    /// and false otherwise.
    /// </summary>
    public UnityAction<bool> OnOverSpeed = delegate(bool _IsActive) { };

    #region Accessors


    public bool DanceOnIdle { set; get; }

    #endregion

    #region Manager

    private CharacterSkinController m_SkinController;
    private PhysicBody m_PhysicBody;

    private FSMManager m_FsmManager;

    #endregion

    #region DATA

    /// <summary>
    /// Seconds spent at or below idle speed; it only advances or resets while DanceOnIdle is true.
    /// </summary>
    private float m_IdleDuration;

    public const float c_DanceStartDuration = 2.5f;

    private StateTransitionData m_StateTransitionData;

    #endregion

    #region Initialization

    public void Initialize(StateTransitionData _StateTransitionData)
    {
        m_StateTransitionData = _StateTransitionData;

        // Managers

        m_FsmManager = FSMManager.Instance;

        // Player
        m_SkinController = GetComponentInChildren<CharacterSkinController>();

        m_PhysicBody = GetComponent<PhysicBody>();

        m_IdleDuration = 0f;
    }


    private void Update()
    {
        if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
        {
            return;
        }
        DefineAnimation();
    }

    private void DefineAnimation()
    {
        // The 0.1 margin keeps small overshoots of the cap from reporting over-speed.
        OnOverSpeed(m_PhysicBody.Speed > m_PhysicBody.OverallMaxSpeed + 0.1f);

        switch (m_PhysicBody.State)
        {
            case MoveState.Bumped:
                SetAnimationTo("Hit");
                break;
            // Ragdoll plays nothing and leaves the body's state untouched.
            case MoveState.Ragdoll:

                break;

            default:

                var _IsBallHolder = m_PhysicBody.BallHolder;

                var _IsIdle = m_PhysicBody.Speed <= m_StateTransitionData.m_IdleSpeed;

                var _MoveState = MoveState.Idle;

                // Sprint is only for players without the ball; a ball holder above sprint speed
                // falls through to RunningBall.
                if (m_PhysicBody.Speed > m_StateTransitionData.m_SprintSpeed && !_IsBallHolder)
                {
                    SetAnimationTo("Sprinting");
                    _MoveState = MoveState.Sprint;
                }
                else if (m_PhysicBody.Speed > m_StateTransitionData.m_IdleSpeed)
                {
                    SetAnimationTo(_IsBallHolder ? "RunningBall" : "Running");
                    _MoveState = _IsBallHolder ? MoveState.BallHolder : MoveState.Run;
                }
                else
                {
                    // Celebration starts once idle time reaches 2.5 s, e.g. after about 150 frames
                    // at 60 fps.
                    if (m_IdleDuration < c_DanceStartDuration || !DanceOnIdle)
                        SetAnimationTo("Idle");
                    else
                        SetAnimationToCelebration();

                    // A ball holder keeps the BallHolder state even when standing still.
                    _MoveState = _IsBallHolder ? MoveState.BallHolder : MoveState.Idle;
                }

                m_PhysicBody.State = _MoveState;

                if (DanceOnIdle)
                {
                    // _IsIdle uses the same test as the idle branch, so any move above idle speed
                    // resets the timer to zero.
                    m_IdleDuration = _IsIdle ? m_IdleDuration + Time.deltaTime : 0f;
                }
                break;
        }
    }

    private void SetAnimationTo(string _AnimationName)
    {
        // Nothing plays while the skin object is inactive.
        if (!m_SkinController.m_CharacterSkin.gameObject.activeSelf)
        {
            return;
        }
        m_SkinController.m_CharacterSkin.PlayAnimation(_AnimationName, 1f);
    }

    private void SetAnimationToCelebration()
    {
        if (!m_SkinController.m_CharacterSkin.gameObject.activeSelf)
        {
            return;
        }
        m_SkinController.m_CharacterSkin.PlayPlayerCelebration();
    }

    #endregion
}
