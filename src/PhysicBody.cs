/*
 * Moves a player's sphere each fixed step: it first looks for nearby bodies through MapManager,
 * then turns and moves the transform through Physic. The Player's OnStateChange event switches the
 * collision, rotation and movement flags and loads speed limits from the MovementCaracData stored
 * by Initialize. On contact both bodies get a CollisionData view with themselves as ThisPlayer and
 * run OnCollision. OnCollision sorts the hit into ally, front or back and by state rank, then sets
 * bump speed, direction and state and raises the matching events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(SphereCollider))]
public class PhysicBody : MonoBehaviour
{
    public enum ECollisionType { NORMAL, EXPLOSION };

    private Player          m_Player;
    private SphereCollider  m_Collider;
    private MapManager      m_MapManager;
    private Ball            m_Ball;
    /// <summary>
    /// Reused for every search; FindEntities fills it by ref, so no new list is made per step.
    /// </summary>
    private List<GameObject>m_MapBuffer;
                            
    /// <summary>
    /// Only a cache: the BallHolder getter refreshes it from the Ball singleton on each read.
    /// </summary>
    [SerializeField] private bool m_BallHolder = false;

    [Header("Collision")]
    [SerializeField] private LayerMask  m_CollisionLayer;
    [SerializeField] private bool       m_CollisionActive   = false;
    [SerializeField] private bool       m_MovementActive    = false;
    [SerializeField] private bool       m_RotationActive    = false;

    [Header("Movement")]
    [SerializeField] private Vector3    m_Velocity          = Vector3.zero;
    [SerializeField] private float      m_Speed             = 0;
    [SerializeField] private float      m_DesiredSpeed      = 0;
    [SerializeField] private float      m_AngularSpeed      = 0;
    [SerializeField] private float      m_Acceleration      = 0;
    [SerializeField] private float      m_Deceleration      = 0;
                                        
    [SerializeField] private Vector3    m_Direction         = Vector3.zero;
    [SerializeField] private Vector3    m_DesiredDirection  = Vector3.zero;
                                        
    [SerializeField] private Vector3    m_BumpDirection     = Vector3.zero;
    [SerializeField] private float      m_BumpSpeed         = 0;

    [Header("Limits")]
    [SerializeField] private float      m_MinSpeed          = 0;
    [SerializeField] private float      m_MinAngularSpeed   = 0;
    [SerializeField] private float      m_MaxSpeed          = 0;
    [SerializeField] private float      m_MaxAngularSpeed   = 0;
    /// <summary>
    /// Holds the configured max speed without the random variation; states restore MaxSpeed from
    /// m_VariedMaxSpeed instead.
    /// </summary>
    [SerializeField] private float      m_OverallMaxSpeed   = 0;

    [Header("Bump Strength")]
    [SerializeField] private float      m_LightBumpStregth  = 0;
    [SerializeField] private float      m_StrongBumpStregth = 0;

    /// <summary>
    /// Null until Initialize runs; the BallHolder, Run and Sprint states read it.
    /// </summary>
    private MovementCaracData m_MoveCaracs = null;
    private float m_VariedMaxSpeed = 0;
    
    /// <summary>
    /// Each event starts as an empty delegate, so callers can invoke it without a null check.
    /// </summary>
    public UnityAction<CollisionData>   OnCollisionAnyDirection= delegate (CollisionData _CollisionData) { };
    public UnityAction<CollisionData, PlayerType>   OnBallInterception = delegate (CollisionData _CollisionData, PlayerType _PlayerType) { };
    public UnityAction<CollisionData, TackleResult> OnTackleResult = delegate (CollisionData _CollisionData, TackleResult _Result) { };

    public UnityAction<CollisionData>           OnCollisionBack          = delegate (CollisionData _CollisionData)                  { };
    public UnityAction<CollisionData>           OnCollisionFrontInferior = delegate (CollisionData _CollisionData)                  { };
    public UnityAction<CollisionData>           OnCollisionFrontSuperior = delegate (CollisionData _CollisionData)                  { };
    public UnityAction<CollisionData, MoveState>OnCollisionFrontEqual    = delegate (CollisionData _CollisionData, MoveState _State)  { };
    
    public UnityAction<PhysicBody, CollisionData> OnBodyEnter= delegate (PhysicBody _Collision, CollisionData _CollisionData) { };
    public UnityAction<bool> OnMovementActiveChange= delegate (bool _IsActive) { };

    /// <summary>
    /// The state is stored on the Player, not on this body.
    /// </summary>
    public MoveState State
    {
        get
        {
            return m_Player.State;
        }
        set
        {
            m_Player.State = value; 
        }
    }
    public Player Player { get { return m_Player; } set { m_Player = value; } }
    public bool BallHolder { get { m_BallHolder = SingletonMB<Ball>.Instance.IsBallHolder(m_Player); return m_BallHolder; } }
                            
    /// <summary>
    /// Raises OnMovementActiveChange on every set, even when the value does not change.
    /// </summary>
    public bool MovementActive { get { return m_MovementActive; } set { m_MovementActive = value; OnMovementActiveChange(value); } }
    public bool RotationActive { get { return m_RotationActive; } set { m_RotationActive = value; } }
    public bool CollisionActive { get { return m_CollisionActive; } set { m_CollisionActive = value; } }

                            
    /// <summary>
    /// This is a per-step displacement, not a speed: Speed 10 along forward with no bump and
    /// deltaTime 0.02 gives a step of 0.2 units.
    /// </summary>
    public Vector3 Velocity { get { m_Velocity = (this.transform.forward * Speed + BumpDirection * BumpSpeed) * Time.deltaTime; return m_Velocity; } }
    public float Speed { get { return m_Speed; } set { m_Speed = value; } }
    /// <summary>
    /// Clamped only when assigned; lowering MaxSpeed later leaves a larger DesiredSpeed in place
    /// until it is set again.
    /// </summary>
    public float DesiredSpeed { get { return m_DesiredSpeed; } set { m_DesiredSpeed = Mathf.Clamp(value, MinSpeed, MaxSpeed); } }
    public float BumpSpeed { get { return m_BumpSpeed; } set { m_BumpSpeed = value; } }
    public float Acceleration { get { return m_Acceleration; } set { m_Acceleration = value; } }
    public float Deceleration { get { return m_Deceleration; } set { m_Deceleration = value; } }
    /// <summary>
    /// Falls linearly as Speed rises and is then clamped. With angular limits 2 and 10 and speeds 0
    /// to 100: Speed 0 gives 8, Speed 50 gives 4, and Speed 100 gives 0, which is clamped to 2.
    /// Each read overwrites whatever the setter stored.
    /// </summary>
    public float AngularSpeed { get { float _AngularSpeed = (MaxAngularSpeed - (MinAngularSpeed + Speed * (MaxAngularSpeed - MinAngularSpeed) / (MaxSpeed - MinSpeed)));m_AngularSpeed = Mathf.Clamp(_AngularSpeed, MinAngularSpeed, MaxAngularSpeed);return m_AngularSpeed;} set { m_AngularSpeed = value; } }
    public float MinAngularSpeed { get { return m_MinAngularSpeed; } set { m_MinAngularSpeed = value; } }
    public float MinSpeed { get { return m_MinSpeed; } set { m_MinSpeed = value; } }
    public float MaxAngularSpeed { get { return m_MaxAngularSpeed; } set { m_MaxAngularSpeed = value; } }
    public float MaxSpeed { get { return m_MaxSpeed; } set { m_MaxSpeed = value; } }
    public float OverallMaxSpeed { get { return m_OverallMaxSpeed; } set { m_OverallMaxSpeed = value; } }
    public Vector3 BumpDirection { get { return m_BumpDirection; } set { m_BumpDirection = value; } }
    /// <summary>
    /// Always the current transform.forward; there is no setter, so turning goes through
    /// DesiredDirection and Physic.Rotate.
    /// </summary>
    public Vector3 Direction    { get { m_Direction = transform.forward; return m_Direction; } }
    public Vector3 DesiredDirection { get { return m_DesiredDirection; } set { m_DesiredDirection = value; } }

    /// <summary>
    /// Needs a Player on the same GameObject; the OnStateChange subscription is what drives
    /// OnStateChanged.
    /// </summary>
    private void Awake()
    {
        m_Collider  = GetComponent<SphereCollider>();
        m_Player    = GetComponent<Player>();
        m_MapManager= SingletonMB<MapManager>.Instance;
        m_Ball      = SingletonMB<Ball>.Instance;
        m_MapBuffer = new List<GameObject>();

        m_Player.OnStateChange += OnStateChanged;
    }

    private void OnStateChanged(MoveState _State)
    {
        // A change to the state the Player already reports is ignored, so the setup below runs
        // only for a different state.
        if(_State == this.State)
            return;

        switch (_State)
        {
            case MoveState.Idle:
                {
                    // Idle reads the max speed that Initialize sets, so Initialize must run
                    // before the first state change.
                    MaxSpeed = m_VariedMaxSpeed;
                    RotationActive = true;
                    CollisionActive = true;
                    MovementActive = true;
                    break;
                }

            case MoveState.Ragdoll:
                {
                    CollisionActive = false;
                    RotationActive = false;
                    MovementActive = false;
                    break;
                }

            // MovementActive is left as it is, so Physic.Move keeps carrying the body along
            // BumpDirection at BumpSpeed.
            case MoveState.Bumped:
                {
                    RotationActive = false;
                    CollisionActive = false;
                    break;
                }

            // Equal min and max angular speed keep AngularSpeed constant while holding the ball,
            // and zero BumpSpeed removes any bump push from Velocity.
            case MoveState.BallHolder:
                {
                    RotationActive  = true;
                    CollisionActive = true;

                    MinSpeed        = 0;
                    MaxSpeed        = m_MoveCaracs.m_MaxSpeedWithBall;
                    Acceleration    = m_MoveCaracs.m_AccelerationWithBall;
                    MinAngularSpeed = m_MoveCaracs.m_AngularSpeedWithBall;
                    MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedWithBall;
                    BumpSpeed       = 0;

                    break;
                }

            // Run and Sprint restore the varied max speed and the normal acceleration and turn
            // rates.
            case MoveState.Run:
                {
                    RotationActive  = true;
                    CollisionActive = true;
                    MaxSpeed        = m_VariedMaxSpeed;
                    Acceleration    = m_MoveCaracs.m_Acceleration;
                    MinAngularSpeed = m_MoveCaracs.m_AngularSpeedMin;
                    MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedMax;
                    BumpSpeed       = 0;
                    break;
                }

            case MoveState.Sprint:
                {
                    RotationActive  = true;
                    CollisionActive = true;
                    MinSpeed        = 0;
                    MaxSpeed        = m_VariedMaxSpeed;
                    Acceleration    = m_MoveCaracs.m_Acceleration;
                    MinAngularSpeed = m_MoveCaracs.m_AngularSpeedMin;
                    MaxAngularSpeed = m_MoveCaracs.m_AngularSpeedMax;
                    BumpSpeed       = 0;
                    break;
                }

            // Any other state turns off collision, rotation and movement, just as Ragdoll does.
            default:
                {
                    RotationActive = false;
                    CollisionActive = false;
                    MovementActive = false;
                    break;
                }
        }
    }

    /// <summary>
    /// Acceleration is not set here; it comes from the first BallHolder, Run or Sprint change.
    /// </summary>
    public void Initialize(MovementCaracData _MovementCaracData, BumpCaracData _BumpCaracData)
    {
        m_MoveCaracs        = _MovementCaracData;

        // Movement Caracs
        MinAngularSpeed     = _MovementCaracData.m_AngularSpeedMin;
        MaxAngularSpeed     = _MovementCaracData.m_AngularSpeedMax;

        MinSpeed            = 0;
        OverallMaxSpeed     = _MovementCaracData.m_MaxSpeed;
        // Deceleration is set only here, so it is the same in every state.
        Deceleration        = _MovementCaracData.m_Deceleration;

        // Each player gets a max speed within ±5 of the configured value, for example 95–105 for
        // 100, which Idle, Run and Sprint restore. OverallMaxSpeed keeps the unvaried value.
        float _VariationAmplitude = Constants.MoveSystem.c_MaxSpeedRandom;
        float _Max = _MovementCaracData.m_MaxSpeed;
        // Random.Range with float arguments can return either end of the range.
        MaxSpeed = m_VariedMaxSpeed = Random.Range(_Max - _VariationAmplitude, _Max + _VariationAmplitude);

        // Tackle Caracs
        m_LightBumpStregth  = _BumpCaracData.m_LightBumpStrength;
        m_StrongBumpStregth = _BumpCaracData.m_StrongBumpStrength;

    }

    private void FixedUpdate()
    {
        // Detection runs before Rotate and Move, so hits are tested with the position and velocity
        // left by the previous step.
        CollisionDetection();
        Physic.Rotate(this);
        Physic.Move(this);
    }

    // Detecting collisions around the player when it moves.
    private void CollisionDetection()
    {
        // The search reaches past the collider by the distance moved in the last step.
        CollisionDetection(m_Collider.radius, m_Velocity.magnitude, true);
    }

    private void CollisionDetection(float _Radius, float _VelMag, bool _AffectSelf = true, ECollisionType _CollisionType = ECollisionType.NORMAL)
    {
        float _SearchRadius = _Radius;
        if (_CollisionType == ECollisionType.NORMAL)
            _SearchRadius += _VelMag;

        // The radius is squared before it goes to MapManager: a radius of 0.5 plus a 0.2 step
        // gives 0.7, passed as 0.49.
        _SearchRadius *= _SearchRadius;

        // Returns early when MapManager reports nothing within the radius, before the buffer is
        // filled.
        if (m_MapManager.IsEntityPresent(gameObject, this.transform.position, _SearchRadius) == false)
            return;

        m_MapManager.FindEntities(gameObject, this.transform.position, _SearchRadius, ref m_MapBuffer);
        for (int _Index = 0; _Index < m_MapBuffer.Count; ++_Index)
        {
            PhysicBody _CollidedPhysics = m_MapBuffer[_Index].GetComponent<PhysicBody>();
            if (_CollidedPhysics == null)
                continue;

            // This body itself is skipped only when _AffectSelf is false, and both bodies must
            // have collision turned on.
            if ((_CollidedPhysics == this && _AffectSelf == false) || CollisionActive == false || _CollidedPhysics.CollisionActive == false)
                continue;

            Vector3 _CollidedDirection = _CollidedPhysics.transform.position - transform.position;
            // In normal detection, a body farther than two radii plus the step is kept only if it
            // lies within 30 degrees of this body's velocity. For radius 0.5 and step 0.2 that
            // distance is 1.2. Both spheres are measured with this body's radius.
            if (_CollisionType == ECollisionType.NORMAL && _CollidedDirection.magnitude > _Radius * 2 + _VelMag && Vector3.Angle(m_Velocity, _CollidedDirection) > 30)
                continue;

            // Both bodies receive the same summed velocity of the pair.
            Vector3 _PostCollisionVelocity  = m_Velocity + _CollidedPhysics.m_Velocity;
            Vector3 _CollisionVector        = _CollidedPhysics.transform.position - transform.position;

            // The contact point sits on this sphere's surface, on the line toward the other body.
            Vector3 _CollisionPoint         = transform.position + _CollisionVector.normalized * _Radius;

            CollisionData _CollisionData    = Physic.CreateCollisionData(this, _CollidedPhysics, _CollisionPoint, _PostCollisionVelocity);
            // The second view swaps the roles, so each side sees itself as ThisPlayer, with its
            // own front or back test.
            CollisionData _CollidedData     = Physic.CreateCollisionData(_CollidedPhysics, this, _CollisionPoint, _PostCollisionVelocity);

            if (_AffectSelf)
            {
                OnBodyEnter(_CollidedPhysics, _CollisionData);
                OnCollision(_CollidedPhysics, _CollisionData);
            }

            // The other body is always told, so one detection resolves the hit for both sides.
            _CollidedPhysics.OnBodyEnter(this, _CollidedData);
            _CollidedPhysics.OnCollision(this, _CollidedData);

            // Normal detection stops at the first body handled; EXPLOSION goes on through every
            // body found.
            if (_CollisionType == ECollisionType.NORMAL)
                break;
        }
    }

    private void OnCollision(PhysicBody _Collision, CollisionData _CollisionData)
    {
        // Only hits on opponents raise the any-direction event and shake the camera.
        if(_CollisionData.IsAllyCollision == false)
            OnBumpFromAnyDirection(_CollisionData);

        if (_CollisionData.IsAllyCollision)
        {
            OnAllyContact(_CollisionData);
        }
        else
        {
            // Attacking means the contact point was in front of this body, by Physic's front test;
            // a back hit always fails the tackle.
            if (_CollisionData.ThisPlayer.IsPlayerAttacking)   // Collisions on running players
            {
                // States are ranked by enum value. Equal states are settled only for Sprint, where
                // this body wins, and Run, where both are bumped for a draw. Any other shared
                // state leads to nothing here.
                if (IsStateStronger(_CollisionData))
                {
                    OnBumpFrontSuperior(_CollisionData);
                }
                else if (IsStateEqual(_CollisionData))
                {
                    if (State == MoveState.Sprint)
                    {
                        OnBumpFrontEqualSprint(_CollisionData);
                        OnBumpSuccess(_CollisionData, TackleResult.Success);
                    }
                    else if (State == MoveState.Run)
                    {
                        OnBumpFrontEqualRun(_CollisionData);
                        OnBumpDraw(_CollisionData);
                    }
                }
                else
                {
                    OnBumpFrontInferior(_CollisionData);
                    OnBumpFailure(_CollisionData);
                }
            }
            else
            {
                OnBumpBack(_CollisionData);
                OnBumpFailure(_CollisionData);
            }
        }
    }

    private void OnBumpFromAnyDirection(CollisionData _CollisionData)
    {
        OnCollisionAnyDirection(_CollisionData);
        // Only Human players shake the camera, not FakeHuman ones.
        if(m_Player.PlayerType == PlayerType.Human)
            SingletonMB<CameraShake>.Instance.Shake(CameraShake.ShakePower.Heavy);

    }

    private void OnBumpSuccess(CollisionData _CollisionData, TackleResult _Result)
    {
        OnTackleResult(_CollisionData, _Result);
    }

    private void OnBumpFrontSuperior(CollisionData _CollisionData)
    {
        switch (this.Player.PlayerType)
        {
            case PlayerType.Human:
            case PlayerType.FakeHuman:
                {
                    // Human-controlled winners keep their current speed.
                    Speed = this.Speed;
                    break;
                }
            // An AI winner is still stopped, lightly bumped along the loser's buffered velocity
            // direction and switched to Bumped.
            case PlayerType.IA:
                {
                    Speed = 0;
                    BumpDirection = _CollisionData.CollidedPlayer.Velocity.Direction;
                    BumpSpeed = m_LightBumpStregth;
                    State = MoveState.Bumped;
                    break;
                }
        }

        CheckBallInterception(_CollisionData, this.Player.PlayerType);
        OnCollisionFrontSuperior(_CollisionData);
    }

    private void OnBumpFrontEqualSprint(CollisionData _CollisionData)
    {
        switch (this.Player.PlayerType)
        {
            case PlayerType.Human:
                {
                    // Humans lose a fifth of their speed, so 50 becomes 40.
                    Speed *= 0.8f;
                    break;
                }
            case PlayerType.FakeHuman:
                {
                    Speed *= 0.8f;
                    break;
                }
            case PlayerType.IA:
                {
                    Speed = 0;
                    // An AI is stopped and knocked back strongly; it goes Ragdoll only when both
                    // players are AI.
                    State = (_CollisionData.IsHumanCollision) ? MoveState.Bumped : MoveState.Ragdoll;
                    BumpSpeed = m_StrongBumpStregth;
                    BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
                    break;
                }
        }

        OnCollisionFrontEqual(_CollisionData, MoveState.Sprint);
    }

    private void OnBumpDraw(CollisionData _CollisionData)
    {
        OnTackleResult(_CollisionData, TackleResult.Draw);
    }

    private void OnBumpFrontEqualRun(CollisionData _CollisionData)
    {
        // In Run against Run, this body is bumped lightly whatever its player type.
        BumpSpeed = m_LightBumpStregth;
        BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
        State = MoveState.Bumped;
        OnCollisionFrontEqual(_CollisionData, MoveState.Run);
    }

    private void OnBumpFailure(CollisionData _CollisionData)
    {
        OnTackleResult(_CollisionData, TackleResult.Failure);
    }

    private void OnBumpFrontInferior(CollisionData _CollisionData)
    {
        // Human players take a light bump and go Bumped; AI players take the strong bump and go
        // Ragdoll.
        switch (this.Player.PlayerType)
        {
            case PlayerType.Human:
            case PlayerType.FakeHuman:
                {
                    BumpSpeed = m_LightBumpStregth;
                    State = MoveState.Bumped;
                    break;
                }

            case PlayerType.IA:
                {
                    BumpSpeed = m_StrongBumpStregth;
                    State = MoveState.Ragdoll;
                    break;
                }
        }

        // The push follows the other body's buffered velocity and is set after the state change.
        BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
        OnCollisionFrontInferior(_CollisionData);
    }

    private void OnBumpBack(CollisionData _CollisionData)
    {
        // The outcome by player type is the same as for a losing front hit.
        switch (this.Player.PlayerType)
        {
            case PlayerType.Human:
            case PlayerType.FakeHuman:
                {
                    BumpSpeed = m_LightBumpStregth;
                    State = MoveState.Bumped;
                    break;
                }

            case PlayerType.IA:
                {
                    BumpSpeed = m_StrongBumpStregth;
                    State = MoveState.Ragdoll;
                    break;
                }
        }

        BumpDirection = _CollisionData.CollidedPlayer.Velocity.Value.normalized;
        OnCollisionBack(_CollisionData);
    }

    private void OnAllyContact(CollisionData _CollisionData)
    {
        // If a player collides with a team mate, no specific behavior is necessary.
    }



    private bool CheckBallInterception(CollisionData _CollisionData, PlayerType _InterceptorType)
    {
        // Tackling a player who does not hold the ball is a plain success and returns false.
        if (_CollisionData.CollidedPlayer.IsBallHolder == false)
        {
            OnBumpSuccess(_CollisionData, TackleResult.Success);
            return false;
        }
        else
        {
            // Only Human and FakeHuman interceptors take the ball here; for an AI interceptor the
            // events fire but Ball.Holder does not change.
            if (_InterceptorType == PlayerType.FakeHuman || _InterceptorType == PlayerType.Human)
            {
                m_Ball.Holder = m_Player;
                State = MoveState.BallHolder;
            }
            OnBallInterception(_CollisionData, _InterceptorType);
            OnBumpSuccess(_CollisionData, TackleResult.SuccessInterception);
        }
        return true;
    }

    private bool IsStateStronger(CollisionData _CollisionData)
    {
        // GetHashCode of an enum is its underlying value, so the declaration order of MoveState
        // decides which state beats which.
        return (_CollisionData.ThisPlayer.State.GetHashCode() > _CollisionData.CollidedPlayer.State.GetHashCode());
    }

    private bool IsStateEqual(CollisionData _CollisionData)
    {
        return (_CollisionData.ThisPlayer.State == _CollisionData.CollidedPlayer.State);
    }
}
