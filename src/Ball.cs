/*
 * Singleton that owns the ball's physics, possession, pitch bounds and touchdown detection.
 * Possession changes go through the Holder setter, which updates Team and raises
 * OnBallHolderChange. Each frame the ball is pushed back if it leaves the pitch, checked for a
 * touchdown during KICKOFF, and snapped to the holder's ball anchor. Game phase changes reset or
 * park the ball, and a free ball is taken by the first player it collides with who is not bumped
 * or ragdolled.
 */
using UnityEngine;
using UnityEngine.Events;

public class Ball : SingletonMB<Ball>
{
    public UnityAction<bool> OnTrailEnable = delegate { };
    public UnityAction<Team, Player> OnTouchDown = delegate { };
    public UnityAction<Player, Player, float> OnBallHolderChange = delegate { };

    /// <summary>
    /// Shifts z so the -m_PitchSizeZ end reads 0.
    /// </summary>
    public float BallPitchPosition { get { return transform.position.z + m_PitchSizeZ; } }
    /// <summary>
    /// Percentage along the pitch: with m_PitchSizeZ 50 and z 0, 50 * 100 / 100 gives 50.
    /// </summary>
    public float BallYardPosition { get { return BallPitchPosition * 100 / m_PitchLength; } }

    #region EDITOR

    // Pitch

    [Header("HOLDER")]
    [SerializeField]
    Team m_Team;
    [SerializeField]
    Player m_Holder;

    [Header("PITCH")]
    public float m_PitchSizeX;
    public float m_PitchSizeZ;
    public float m_TouchDownPositionZ;

    public float m_PitchLength;

    // Gizmos
    [Header("DEBUG")]
    [SerializeField]
    private bool m_DisplayGizmos;

    #endregion

    #region GAMEPLAY

    public Team Team
    {
        set { m_Team = value; }
        get { return m_Team; }
    }

    public Player Holder
    {
        get
        {
            return m_Holder;
        }

        set
        {
            // Assigning the current holder again does nothing, so no event or haptic fires.
            if (m_Holder == value)
            {
                return;
            }

            Player _LastHolder = m_Holder;

            m_Holder = value;

            // A null holder sets the team to None.
            Team = m_Holder != null ? m_Holder.Team : Team.None;

            if (m_Holder && m_Holder.PlayerType == PlayerType.Human && m_UserInfo.IsVibration)
                HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium);

            // Listeners receive the new holder, the previous one and the yard position at the
            // moment of change.
            OnBallHolderChange(value, _LastHolder, BallYardPosition);
        }
    }

    public bool IsBallHolder(Player _Player) { return _Player == Holder; }

    /// <summary>
    /// Change ball holder to null if the player carac is the ball holder
    /// </summary>
    /// <param name="_Player"></param>
    public void CheckDropBall(Player _Player)
    {
        if (Holder == null)
        {
            return;
        }

        if (_Player == Holder)
        {
            Holder = null;
        }
    }

    #endregion

    #region Getters

    bool m_IsTouchDown;

    #endregion

    #region Managers

    private Rigidbody m_Rigidbody;
    FSMManager m_FsmManager;
    private BallSkin m_BallSkin;
    private UserInfo m_UserInfo;

    #endregion

    #region Initialization

    private void Awake()
    {
        // Overwrites any serialized length with twice the half-size.
        m_PitchLength = m_PitchSizeZ * 2;

        m_UserInfo = UserInfo.Instance;

        // Managers

        m_FsmManager = FSMManager.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;

        m_Rigidbody = GetComponent<Rigidbody>();
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        gameObject.SetActive(_Gamephase != GamePhase.MAIN_MENU);

        // Cleared on every phase change so that only SHOP leaves the ball kinematic.
        m_Rigidbody.isKinematic = false;

        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:
                Reset();
                break;

            case GamePhase.SHOP:
                Reset();
                transform.position = new Vector3(12.8F, 6.2f, -373f);
                m_Rigidbody.isKinematic = true;
                break;

            case GamePhase.KICKOFF:
                Reset();
                break;
            case GamePhase.SUCCESS:
            case GamePhase.FAILURE:
                Reset();
                break;
            // GAME keeps the ball where it is.
            case GamePhase.GAME:
                break;
        }
    }

    #endregion

    #region Update

    private void Update()
    {
        CheckPitchLimit();
        CheckTouchDown();

        if (Holder)
        {
            // Runs after the checks, so a held ball follows the holder's anchor rather than its
            // own physics.
            transform.position = Holder.m_BallPosition.position;
        }
    }

    #endregion

    #region Other

    /// <summary>
    /// Check if the ball out of the pitch limit
    /// </summary>
    private void CheckPitchLimit()
    {
        if (transform.position.x > m_PitchSizeX
            || transform.position.x < -m_PitchSizeX
            || transform.position.z > m_PitchSizeZ
            || transform.position.z < -m_PitchSizeZ)
        {
            if (Holder)
            {
                Player _LastHolder = Holder;
                Holder = null;
                CheckDropBall(_LastHolder);
                // The dropping player is forced back to Idle.
                _LastHolder.State = MoveState.Idle;
            }

            // The direction points toward the world origin, including its y part, so an
            // out-of-bounds ball is moved 20 units inward and launched back toward the centre at
            // speed 20.
            var _Direction = -transform.position.normalized;
            transform.position = transform.position + (_Direction * 20f);
            m_Rigidbody.velocity = _Direction * 20f;
        }
    }

    void CheckTouchDown()
    {
        if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
        {
            return;
        }
        // m_IsTouchDown lets a touchdown fire only once until Reset.
        if (Holder == null || m_IsTouchDown)
        {
            return;
        }
        // Team A scores past +m_TouchDownPositionZ and Team B past its negative.
        if (transform.position.z > m_TouchDownPositionZ && Holder.Team == Team.A)
        {
            m_IsTouchDown = true;

            OnTouchDown(Team.A, m_Holder);
        }
        if (transform.position.z < -m_TouchDownPositionZ && Holder.Team == Team.B)
        {
            m_IsTouchDown = true;

            OnTouchDown(Team.B, m_Holder);
        }
    }

    #endregion

    #region EDITOR

    private void OnDrawGizmos()
    {
        if (!m_DisplayGizmos)
        {
            return;
        }
        // Pitch Bounds
        Gizmos.color = Color.green;
        // Both boxes are centred on the world origin, matching the symmetric bounds used by the
        // checks.
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(m_PitchSizeX * 2, 2, m_PitchSizeZ * 2));

        // TouchDown Bounds
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(m_PitchSizeX * 2, 2, m_TouchDownPositionZ * 2));
    }

    #endregion

    #region PHYSICS

    private void OnCollisionEnter(Collision _Collision)
    {
        var _BumpedPlayer = _Collision.transform.GetComponent<Player>();

        if (_BumpedPlayer && Holder == null)
        {
            // Bumped or ragdolled players cannot pick up a free ball.
            if (_BumpedPlayer.State == MoveState.Bumped ||
                _BumpedPlayer.State == MoveState.Ragdoll)
            {
                return;
            }

            Holder = _BumpedPlayer;

            _BumpedPlayer.State = MoveState.BallHolder;
        }
    }

    #endregion

    public void Reset()
    {
        m_Rigidbody.angularVelocity = Vector3.zero;
        m_Rigidbody.velocity = Vector3.zero;
        transform.rotation = Quaternion.identity;
        // The trail is switched off before the teleport and back on after it, so no streak is
        // drawn to the reset point.
        OnTrailEnable(false);
        transform.position = Vector3.up * 5f;
        m_IsTouchDown = false;
        OnTrailEnable(true);
        // Clearing the holder last raises OnBallHolderChange with the reset position.
        Holder = null;
    }
}
