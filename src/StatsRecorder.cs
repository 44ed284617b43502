/*
 * Tallies one player's tackles, touchdowns and ball-carrying yards into m_Stats. It does this by
 * listening, from Awake onward, to the player's own move system and to the shared ball's events.
 */
using Events;
using UnityEngine;

public class StatsRecorder : MonoBehaviour
{
    #region Fields
    private MoveSystem m_MoveSystem;
    private Player m_Player;
    private Ball m_Ball;
    public StatsInfo m_Stats;
    private float m_pickUpBallAt;
    #endregion

    #region Unity Callbacks
    private void Awake()
    {
        m_Player = GetComponent<Player>();
        m_MoveSystem = GetComponent<MoveSystem>();
        m_Ball = SingletonMB<Ball>.Instance;

        m_MoveSystem.OnTackleOpponent += OnTackle;
        m_Ball.OnTouchDown += OnTouchDown;
        m_Ball.OnBallHolderChange += OnBallHolderChange;
    }
    #endregion

    #region Event Callbacks
    private void OnBallHolderChange(Player _Holder, Player _LastHolder, float _YardPosition)
    {
        if (m_Player == _Holder)
            m_pickUpBallAt = _YardPosition;
        if (m_Player == _LastHolder)
        {
            // The gain is the yard position where the ball was lost minus the position where it
            // was picked up, clamped to 0–100. Picked up at 20 and lost at 35 adds 15; lost at 10
            // adds nothing.
            float yards = _YardPosition - m_pickUpBallAt;
            m_Stats.m_Yards += Mathf.Clamp(yards, 0, 100);
            m_pickUpBallAt = 0;
        }
    }

    private void OnTouchDown(Team _Team, Player _Scorer)
    {
        if (_Scorer == m_Player)
            m_Stats.m_TouchDown++;
    }

    private void OnTackle()
    {
        m_Stats.m_Tackle++;
    }
    #endregion
}
