/*
 * Connects one player's input, physics events and state changes to movement responses. Awake
 * caches the Ball and FSMManager singletons and subscribes to Player, PhysicBody and DodgeDetector
 * events. Initialize must run after Awake because it relies on the m_Player and m_PhysicBody found
 * there; it loads state durations, hooks controller input and builds both boosters. Entering
 * Bumped or Ragdoll calls the ball's CheckDropBall for this player and schedules Reset, which
 * turns movement back on and returns the player to Run.
 */
using UnityEngine;
using UnityEngine.Events;

public class MoveSystem : MonoBehaviour
{


    [SerializeField]
    private GameObject m_RagdollPrefab;
    /// <summary>
    /// Each event starts as an empty delegate, so raising it with no subscribers never hits null.
    /// </summary>
    public UnityAction OnTackleOpponent = new UnityAction(delegate { });
    public UnityAction<Player> OnInterceptBall = new UnityAction<Player>(delegate (Player _Player) { });
    public UnityAction<Player> OnBumpEnemy = new UnityAction<Player>(delegate (Player _Agressor) { });


    [HideInInspector]
    public PhysicBody m_PhysicBody;


    [HideInInspector]
    public Booster m_DodgeBooster;


    [HideInInspector]
    public Booster m_BumpBooster;

    private StateDurationData m_StateDuration;

    private RagDoll m_RagDoll;

    private Player m_Player;

    private Ball m_Ball;

    private FSMManager m_FsmManager;

    private DodgeDetector m_DodgeDetector;

    private AnimatorController m_AnimatorController;

    private Dash m_Dash;

    /// <summary>
    /// Proxies the Player component's state; nothing is stored here.
    /// </summary>
    public MoveState State
    {
        get { return m_Player.State; }
        set { m_Player.State = value; }
    }

    public void Initialize(PlayerType _PlayerType, CharacterData _CharacterData)
    {

        m_StateDuration = _CharacterData.m_StateDurationCaracs;


        Controller controller = GetComponent<Controller>();
        // Removing before adding keeps a repeated Initialize from registering the handlers twice.
        controller.OnDirectionReceived -= OnDirectionReceived;
        controller.OnDirectionReceived += OnDirectionReceived;
        controller.OnInputUp -= OnInputUp;
        controller.OnInputUp += OnInputUp;

        m_AnimatorController = GetComponent<AnimatorController>();
        m_AnimatorController.Initialize(_CharacterData.m_StateTransitionCaracs);

        // Only human players dance while idle.
        m_AnimatorController.DanceOnIdle = m_Player.PlayerType == PlayerType.Human;

        // Movement starts off; Reset is what turns it back on in this class.
        m_PhysicBody.MovementActive = false;
        m_PhysicBody.Initialize(_CharacterData.m_MovementCaracs, _CharacterData.m_BumpCaracs);

        m_DodgeBooster = new Booster(m_PhysicBody, _CharacterData.m_DodgeBoosterData.m_Speed, _CharacterData.m_DodgeBoosterData.m_IsBoostActive);
        m_BumpBooster = new Booster(m_PhysicBody, _CharacterData.m_BumpBoosterData.m_Speed, _CharacterData.m_BumpBoosterData.m_IsBoostActive);


        GetComponent<PlayerFxController>().Initialize(_CharacterData.m_BumpBoosterData, _CharacterData.m_DodgeBoosterData);

    }




    void Awake()
    {

        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;

        m_Player = GetComponent<Player>();
        m_Player.OnStateChange += OnStateChanged;

        m_PhysicBody = GetComponentInChildren<PhysicBody>();
        m_PhysicBody.OnTackleResult += OnTackleResult;
        m_PhysicBody.OnBallInterception += OnBallInterception;
        m_PhysicBody.OnCollisionAnyDirection += OnCollisionFromAnyDirection;
        m_DodgeDetector = GetComponent<DodgeDetector>();
        m_DodgeDetector.OnDodge += OnDodge;
    }

    private void OnDodge(Player _Dodger)
    {

    }

    private void OnBallInterception(CollisionData _CollisionData, PlayerType _InterceptorType)
    {
        // Raises OnInterceptBall with this player only when the reported interceptor type is
        // Human.
        if (_InterceptorType == PlayerType.Human)
        {
            OnInterceptBall(m_Player);
        }
    }

    private void OnCollisionFromAnyDirection(CollisionData _CollisionData)
    {
        // Any collision raises OnTackleOpponent for a human player, whatever its outcome.
        if (m_Player.PlayerType == PlayerType.Human)
        {
            OnTackleOpponent();
        }
    }




    private void OnTackleResult(CollisionData _CollisionData, TackleResult _Result)
    {
        // A draw still notifies a human player of the bump, but only a clean success fires the
        // bump booster.
        if (_Result == TackleResult.Success || _Result == TackleResult.Draw)
        {
            if (m_Player.PlayerType == PlayerType.Human)
            {
                OnBumpEnemy(m_Player);
            }


            if (_Result != TackleResult.Draw)
            {
                m_BumpBooster.Active();
            }
        }
    }

    private void OnDirectionReceived(Vector2 _Direction)
    {
        if (m_FsmManager.currentPhase == GamePhase.KICKOFF)
        {
            // Kickoff steering always runs at full speed; input x and y map to world x and z.
            m_PhysicBody.DesiredSpeed = m_PhysicBody.MaxSpeed;
            m_PhysicBody.DesiredDirection = new Vector3(_Direction.x, 0, _Direction.y);
        }
    }

    private void OnInputUp(Vector2 _ScreenPos)
    {
        // With AutoRun, the player keeps its current heading and speed after release.
        if (SROptions.Current.AutoRun)
            return;
        // Without a dash, releasing input stops the player; with one, it keeps running at full
        // speed along its current direction.
        if (m_Dash == null)
        {
            m_PhysicBody.DesiredDirection = Vector3.zero;
            m_PhysicBody.DesiredSpeed = 0;
        }
        else
        {
            m_PhysicBody.DesiredDirection = m_PhysicBody.Direction;
            m_PhysicBody.DesiredSpeed = m_PhysicBody.MaxSpeed;
        }
    }

    private void OnStateChanged(MoveState _State)
    {
        if (_State == State) return;

        switch (_State)
        {
            case MoveState.Bumped:
                m_Ball.CheckDropBall(m_Player);
                // Invoke finds Reset by name, so renaming Reset silently breaks recovery from a
                // bump.
                Invoke("Reset", m_StateDuration.m_BumpDuration);
                break;
            case MoveState.Ragdoll:
                m_Ball.CheckDropBall(m_Player);

                // The ragdoll is a separate spawned object, and the player itself is respawned
                // straight away.
                SetUpRagDoll(m_Player);
                m_Player.Respawn();

                Invoke("Reset", m_StateDuration.m_RagDollDuration);
                break;
        }

    }

    public void Reset()
    {
        m_PhysicBody.MovementActive = true;
        m_Player.State = MoveState.Run;
    }

    private void SetUpRagDoll(Player _Player)
    {
        // Spawns 7 units above the player with its rotation, launches it with BumpDirection times
        // the body's current Speed, and scales it to three times the player's scale.
        m_RagDoll = Instantiate(m_RagdollPrefab, transform.position + Vector3.up * 7.0f, transform.rotation).GetComponent<RagDoll>();
        m_RagDoll.SkinController.InitializeCharacterSkin(_Player.SkinController.ColorData, _Player.SkinController.SkinData);
        m_RagDoll.Initialize(m_PhysicBody.BumpDirection * m_PhysicBody.Speed);
        m_RagDoll.transform.localScale = transform.localScale * 3.0f;
    }

}
