/*
 * Drives a player's visual and haptic feedback from gameplay events: particle effects per movement
 * state, a direction arrow and dash gauge during kickoff, collision effects and boost effects.
 * Initialize wires it to the player's sibling components and to the FSM and FX singletons. After
 * that, each handler reacts to one event source. Boost feedback also depends on the booster data
 * passed in and on the player's cohort.
 */
using UnityEngine;
using UnityEngine.UI;
using Managers;

/// <summary>
/// Player fx controller
/// </summary>
public class PlayerFxController : MonoBehaviour
{
    private FSMManager m_FsmManager;

    private Player m_Player;
    private PhysicBody m_PhysicBody;
    private DodgeDetector m_DodgeDetector;
    private Controller m_InputController;
    private BoosterData m_BumpBoosterData;
    private BoosterData m_DodgeBoosterData;

    private AnimatorController m_AnimatorController;
    private FXManager m_FxManager;

    [Header("Movement FX")]
    [SerializeField]
    private Transform m_DirectionArrow;
    [SerializeField]
    private Image m_DashJauge;
    [SerializeField]
    private Animator m_DashJaugeAnimator;

    [SerializeField]
    private ParticleSystem m_FxRunning;
    [SerializeField]
    private ParticleSystem m_FxSprinting;
    [SerializeField]
    private ParticleSystem m_FxOverSpeed;
    [SerializeField]
    private ParticleSystem m_FxBoosting;

    [Header("Collision FX")]
    [SerializeField]
    private GameObject m_FxCollision;

    private const float c_DashFillUpSpeed = 1f;

    /// <summary>
    /// Must be called before any event fires; it caches sibling components and subscribes to them
    /// once. Later calls only replace the booster data.
    /// </summary>
    public void Initialize(BoosterData _BumpBooster, BoosterData _DodgeBooster)
    {

        m_BumpBoosterData = _BumpBooster;
        m_DodgeBoosterData = _DodgeBooster;
        if (m_Player != null)
            return;

        m_Player = GetComponent<Player>();
        m_PhysicBody = GetComponent<PhysicBody>();
        m_DodgeDetector = GetComponent<DodgeDetector>();
        m_FsmManager = SingletonMB<FSMManager>.Instance;

        m_InputController = GetComponent<Controller>();
        m_AnimatorController = GetComponent<AnimatorController>();
        m_FxManager = SingletonMB<FXManager>.Instance;

        m_Player.OnStateChange += OnStateChanged;
        m_DodgeDetector.OnDodge += OnDodge;
        m_PhysicBody.OnCollisionAnyDirection += OnCollisionFromAnyDirection;
        m_PhysicBody.OnTackleResult += OnTackleResult;

        m_InputController.OnDirectionReceived += OnDirectionReceived;
        m_InputController.OnInputUp += OnInputUp;
        m_AnimatorController.OnOverSpeed += OnOverSpeed;

        // Only human-controlled players get the arrow; the over-speed effect starts hidden.
        m_DirectionArrow.gameObject.SetActive((m_Player.PlayerType == PlayerType.Human));
        m_FxOverSpeed.gameObject.SetActive(false);
    }

    public void DashJaugeDisplay(float _FillAmount)
    {
        m_DashJauge.fillAmount = _FillAmount;
    }

    public void DashReadyAnimation()
    {
        m_DashJaugeAnimator.Play("IsReady");
    }

    private void OnOverSpeed(bool _IsOverSpeed)
    {
        // AI players never show the over-speed effect.
        if (m_Player.PlayerType == PlayerType.Human)
            m_FxOverSpeed.gameObject.SetActive(_IsOverSpeed);
    }



    private void OnInputUp(Vector2 _ScreenPos)
    {
        // Hides the arrow on release; the dash gauge fill is left as it is.
        m_DirectionArrow.gameObject.SetActive(false);
    }


    private void OnDirectionReceived(Vector2 _Direction)
    {
        // The arrow only follows input during kickoff, and only for a human player.
        if (m_FsmManager.currentPhase == GamePhase.KICKOFF && m_Player.PlayerType == PlayerType.Human)
        {
            ArrowRotation();
        }
    }

    private void OnTackleResult(CollisionData _CollisionData, TackleResult _Result)
    {
        // Needs a successful tackle, an active bump boost and the bump-boost cohort; then the
        // boost particles play and time is slowed with 0.1f.
        if (_Result == TackleResult.Success && m_BumpBoosterData.m_IsBoostActive && VoodooSauce.GetPlayerCohort() == "WithBumpBoost")
        {
            m_FxBoosting.Play();
            m_FxManager.SlowTime(0.1f);
        }
    }
	
	private void OnCollisionFromAnyDirection(CollisionData _CollisionData)
    {
		// A new, unparented collision effect is spawned at the player's position for every
		// collision event.
		Instantiate(m_FxCollision, transform.position, Quaternion.identity);
	}
	
    private void OnDodge(Player _Dodger)
    {
        // Same gating as the tackle boost, using the dodge booster and its own cohort, plus a
        // heavy haptic pulse.
        if (m_DodgeBoosterData.m_IsBoostActive && VoodooSauce.GetPlayerCohort() == "WithDodgeBoost")
        {
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Heavy);
            m_FxBoosting.Play();
            m_FxManager.SlowTime(0.1f);
        }
    }


    private void OnStateChanged(MoveState _State)
    {
        // Player raises OnStateChange before storing the new value, so State still holds the old
        // one here; assigning the same state again is skipped.
        if (_State == m_Player.State)
            return;

        // States not listed, such as Idle, leave the running and sprinting effects as they were.
        switch (_State)
        {
            case MoveState.Ragdoll:
                m_FxRunning.gameObject.SetActive(false);
                m_FxSprinting.gameObject.SetActive(false);
                break;
            case MoveState.Bumped:
                m_FxRunning.gameObject.SetActive(false);
                m_FxSprinting.gameObject.SetActive(false);
                break;
            case MoveState.BallHolder:
                m_FxRunning.gameObject.SetActive(true);
                m_FxSprinting.gameObject.SetActive(true);
                break;
            case MoveState.Run:
                m_FxRunning.gameObject.SetActive(true);
                m_FxSprinting.gameObject.SetActive(false);
                break;
            case MoveState.Sprint:
                m_FxRunning.gameObject.SetActive(true);
                m_FxSprinting.gameObject.SetActive(true);
                break;
        }
    }

    private void ArrowRotation()
    {
        m_DirectionArrow.gameObject.SetActive(true);
        // Faces the body's desired direction, then rotates 90 degrees about the arrow's local X
        // axis.
        m_DirectionArrow.transform.rotation = Quaternion.LookRotation(m_PhysicBody.DesiredDirection, Vector3.up);
        m_DirectionArrow.transform.rotation *= Quaternion.Euler(90, 0, 0);
        // Fills at 1 per second while a direction is held, about 0.0167 per frame at 60 fps;
        // Image.fillAmount is clamped to 0..1, so the gauge is full after one second.
        m_DashJauge.fillAmount += c_DashFillUpSpeed * Time.deltaTime;
    }
}
