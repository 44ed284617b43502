using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Classe gérer les dodge côtés Défenses
/// </summary>
[RequireComponent(typeof(Player))]
public class DodgeDetector : MonoBehaviour
{
    #region Fields

    private Player m_Player;

    private List<Player> m_ClosePlayers;
    private List<Player> m_LastFrameClosePlayers;

    [SerializeField]
    private float m_DodgeCoolDown = 0.2f;
    private float m_LastDodgeTime;

    [SerializeField]
    private float m_DetectionDistance;
    private float m_SqDetectionDistance = 20f;

    public UnityAction<Player> OnDodge = delegate {  };

    #endregion

    #region Propreties

    /// <summary>
    /// The cooldown uses unscaled time, so slow motion does not lengthen it. With 0.2, no check
    /// runs for 0.2 real seconds after a dodge.
    /// </summary>
    private bool IsDodgeReady { get => m_DodgeCoolDown < Time.unscaledTime - m_LastDodgeTime; }

    #endregion

    #region UnityMethods

    private void Awake()
    {
        ResetDetector();
        // Distances are compared squared, so the serialized distance is squared once here.
        m_SqDetectionDistance = Mathf.Pow(m_DetectionDistance, 2);
        m_Player = GetComponent<Player>();
        m_Player.OnStateChange += OnStateChanged;
    }

    #endregion

    #region Event Handler
    // Je ne veux check les dodges que si je suis le teneur du ballon.
    // Du coup, si jamais je ne suis ni l'attaquant, ni le teneur -> je reset.
    // Si je suis pas le teneur -> je reset.
    //
    // Si je suis le teneur -> Je calcule.
    private void OnStateChanged(MoveState _NewState)
    {
        // Leaving the carrier role clears both lists, so a stale count cannot fire a dodge when
        // the ball is regained.
        if (_NewState != MoveState.BallHolder)
            ResetDetector();
    }


    #endregion

    private void ResetDetector()
    {
        m_ClosePlayers = new List<Player>();
        m_LastFrameClosePlayers = new List<Player>();
    }

    private void Update()
    {
        if (!IsDodgeReady)
            return;

        if (m_Player.State == MoveState.BallHolder)
        {
            m_ClosePlayers = BehaviourMethods.GetOpponentsWithinDistanceFromTarget(m_Player, m_SqDetectionDistance);
            m_ClosePlayers = BehaviourMethods.FilterFrontOpponents(m_ClosePlayers, m_Player);

            // A dodge is counted when fewer close, in-front opponents remain than in the previous
            // frame, meaning one fell behind or out of range.
            if (m_LastFrameClosePlayers.Count > m_ClosePlayers.Count)
            {
                m_LastDodgeTime = Time.unscaledTime;
                OnDodge.Invoke(m_Player);
                // After a dodge the next comparison starts from an empty list, so the same drop is
                // not reported twice.
                ResetDetector();
            }

            m_LastFrameClosePlayers = m_ClosePlayers;
        }
    }
}
