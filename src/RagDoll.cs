/*
 * Ragdoll object that Initialize launches once and that then hides itself. It reacts to FSMManager
 * game phase changes: it hides on success or failure and is destroyed at kickoff. Awake subscribes
 * the handler and OnDestroy removes the same handler.
 */
using UnityEngine;

public class RagDoll : MonoBehaviour
{
    private Rigidbody m_Rigidbody;
    private FSMManager m_FsmManager = null;
    private CharacterSkinController m_SkinController = null;

    private void Awake()
    {
        m_FsmManager = FSMManager.Instance;
        m_SkinController = this.GetComponent<CharacterSkinController>();
        m_FsmManager.onGamePhaseChanged += GamePhaseChanged;
    }
    private void OnDestroy()
    {
        m_FsmManager.onGamePhaseChanged -= GamePhaseChanged;
    }

    private void GamePhaseChanged(GamePhase _Gamephase)
    {
        switch(_Gamephase)
        {
            case GamePhase.SUCCESS:
            case GamePhase.FAILURE:
                if(this.gameObject)
                {
                    this.gameObject.SetActive(false);
                }
                break;
            case GamePhase.KICKOFF:
                    Destroy(this.gameObject);
                break;
        }
    }
    public void Initialize(Vector3 _Direction)
    {
        m_Rigidbody = this.GetComponentInChildren<Rigidbody>();

        // Applies an impulse along up plus the normalized direction, scaled by 2000. For example,
        // a direction of (1,0,0) gives (2000,2000,0).
        m_Rigidbody.AddForce(
             (Vector3.up + _Direction.normalized) * 2000f,
            ForceMode.Impulse);
        // SelfDestroy only deactivates the object after 2.5 s; the object is actually destroyed at
        // the next KICKOFF phase.
        Invoke("SelfDestroy", 2.5f);
    }

    public void SelfDestroy()
    {
        this.gameObject.SetActive(false);
    }

    public void Reset()
    {
        // Needs Initialize to have run first, because m_Rigidbody is assigned only there. Moves
        // the child rigidbody back to its parent's origin.
        m_Rigidbody.transform.localPosition = Vector3.zero;
    }

    public CharacterSkinController SkinController
    {
        get => m_SkinController;
        set => m_SkinController = value;
    }
}
