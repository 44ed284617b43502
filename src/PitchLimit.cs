/*
 * Builds six box colliders around the pitch from the Constants.Pitch sizes. When a player enters
 * one, it moves the player 10 units back along x and bumps it away from its facing.
 */
using UnityEngine;

public class PitchLimit : MonoBehaviour
{
    Vector3 m_PitchLimits;
    BoxCollider[] m_Colliders;
    [SerializeField] bool m_DisplayDebug;

    private void Awake()
    {
        m_Colliders = transform.GetComponentsInChildren<BoxCollider>();
        m_PitchLimits = new Vector3(Constants.Pitch.c_Width, Constants.Pitch.c_Height, Constants.Pitch.c_Lenght);
        Initialize(m_PitchLimits.x, m_PitchLimits.y, m_PitchLimits.z);
    }

    public void Initialize(float _X, float _Y, float _Z)
    {
        // Needs at least six child BoxColliders, in GetComponentsInChildren order: right, left,
        // front and back walls at half the size, a top at half the height and a floor at the local
        // origin, each 1 unit thick. A width of 60 puts the side walls at x ±30.
        m_Colliders[0].center = Vector3.right * _X / 2f;
        m_Colliders[0].size = new Vector3(1f, _Y, _Z);

        m_Colliders[1].center = Vector3.left * _X / 2f;
        m_Colliders[1].size = new Vector3(1f, _Y, _Z);

        m_Colliders[2].center = Vector3.forward * _Z / 2f;
        m_Colliders[2].size = new Vector3(_X, _Y, 1f);

        m_Colliders[3].center = Vector3.back * _Z / 2f;
        m_Colliders[3].size = new Vector3(_X, _Y, 1f);

        m_Colliders[4].center = Vector3.up * _Y / 2f;
        m_Colliders[4].size = new Vector3(_X, 1f, _Z);

        m_Colliders[5].center = Vector3.zero;
        m_Colliders[5].size = new Vector3(_X, 1f, _Z);
    }

    private void OnDrawGizmos()
    {
        if (!m_DisplayDebug)
            return;

        Gizmos.color = Color.red;
        Gizmos.DrawWireCube(Vector3.zero, m_PitchLimits);
    }

    private void OnTriggerEnter(Collider _Other)
    {
        Player _Player = _Other.gameObject.GetComponent<Player>();
        if (_Player == null)
            return;

        Vector3 _NewPosition = _Player.transform.position;
        // Only x changes, toward the centre, whichever wall was hit: x -31 becomes -21 and x 31
        // becomes 21.
        _NewPosition.x = _NewPosition.x <= 0 ? _NewPosition.x + 10 : _NewPosition.x - 10;
        _Player.transform.position = _NewPosition;

        PhysicBody _Body = _Player.m_MoveSystem.m_PhysicBody;
        _Body.Speed = 30;
        _Body.BumpDirection = -_Body.Direction;
        _Body.BumpSpeed = 100;
        _Player.State = MoveState.Bumped;
    }
}
