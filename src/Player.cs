/*
 * A player component that keeps its entry in a position map current, exposes team, type and
 * movement state, and can be reset to its spawn point. Awake caches child and sibling components.
 * Start registers the player in the map and updates it once. After that, Update re-maps only after
 * noticeable movement, and OnDestroy unregisters.
 */
using UnityEngine;

public class Player : MappedObject
{
    /// <summary>
    /// Squared distance threshold, so moving more than 1 unit since the last update triggers a map
    /// update.
    /// </summary>
    private const float c_SqrMapOffset = 1f;


    [SerializeField]
    MoveState m_State = MoveState.Idle;
    [SerializeField]
    Team m_Team;
    [SerializeField]
    PlayerType m_PlayerType;

    [HideInInspector]
    public PlayerLabel m_Label;
    [HideInInspector]
    public Transform m_SpawnPosition;     // Position at the creation of the player
    [HideInInspector]
    public Transform m_BallPosition;  // Default position of the ball
    [HideInInspector]
    public MoveSystem m_MoveSystem;     // Link to the player's brain
    [HideInInspector]
    public StatsRecorder m_StatsRecorder;
    public bool IsLeader {get; set;}


    CharacterSkinController m_SkinController;

    Vector3 m_LastPosition;

    /// <summary>
    /// Starts as an empty delegate, so it can be invoked without a null check.
    /// </summary>
    public UnityEngine.Events.UnityAction<MoveState> OnStateChange = delegate { };
    public MoveState State
    {
        get { return m_State; }
        set
        {
            // A ball holder cannot be switched to Run or Sprint; such a call is dropped without
            // raising the event.
            if (m_State == MoveState.BallHolder && (value == MoveState.Run || value == MoveState.Sprint))
                return;
            // Raised before the field changes, and also when the value is unchanged, so listeners
            // still read the previous value through State.
            OnStateChange(value);
            if (m_State != value)
                m_State = value;
        }
    }

    public Team Team
    {
        get { return m_Team; }
        set { m_Team = value; }
    }

    public PlayerType PlayerType
    {
        get { return m_PlayerType; }
        set { m_PlayerType = value; }
    }

    public CharacterSkinController SkinController
    {
        get { return m_SkinController; }
        set { m_SkinController = value; }
    }

    protected override void Awake()
    {
        base.Awake();
        m_SkinController = GetComponentInChildren<CharacterSkinController>();
        m_Transform = transform;
        m_MoveSystem = GetComponent<MoveSystem>();
        m_Label = GetComponentInChildren<PlayerLabel>(true);
    }

    void Start()
    {
        RegisterMap();
        UpdateMap();
    }

    void Update()
    {
        // m_LastPosition starts at the origin, so a player placed more than 1 unit away re-maps on
        // its first Update.
        if ((m_Transform.position - m_LastPosition).sqrMagnitude > c_SqrMapOffset)
        {
            UpdateMap();
            m_LastPosition = m_Transform.position;
        }
    }

    void OnDestroy()
    {
        UnregisterMap();
    }

    public void Respawn()
    {
        // Clears the body's speed as well as moving the player back to its spawn transform.
        m_MoveSystem.m_PhysicBody.Speed = 0;
        m_Transform.position = m_SpawnPosition.position;
    }

    // Return the squared distance between the target and the current position
    public float SqrtDistanceFrom(Transform _Target)
    {
        return Vector3.SqrMagnitude(_Target.transform.position - m_Transform.position);
    }

    /// <summary>
    /// Same squared distance, measured from a raw position; compare results with squared
    /// thresholds.
    /// </summary>
    public float SqrtDistanceFrom(Vector3 _TargetPosition)
    {
        return Vector3.SqrMagnitude(_TargetPosition - m_Transform.position);
    }
}
