/*
 * Steers a player toward the ball and blends that heading with a separation direction. The
 * direction is refreshed through a delayer built from the reaction time.
 */
using UnityEngine;

public class StraightToBall : BehaviourState
{
    #region Fields
    private Player m_Player;
    private Ball m_Ball;
    private UpdateDelayer m_Delayer;
    #endregion

    #region Constructor
    public StraightToBall(Player _Player, StraightToBallCarac _Caracs)
    {
        m_Delayer = new UpdateDelayer(_Caracs.m_ReactionTime);
        m_Player = _Player;
        m_Ball = SingletonMB<Ball>.Instance;
    }
    #endregion

    #region public methods
    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(delegate
        {
            // The seek direction is stored first and then replaced by its average with the
            // separation vector, so only the blend is kept.
            m_Delayer.m_LastDirection = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, m_Ball.transform);
            Vector2 _Repulse = BehaviourMethods.SeparationDirection(m_Player);

            m_Delayer.m_LastDirection = BehaviourMethods.AverageDirection(new Vector2[] {
                m_Delayer.m_LastDirection,
                _Repulse
            });
        });

        // Returns whatever direction the delegate last stored.
        return m_Delayer.m_LastDirection;
    }
    #endregion
}
