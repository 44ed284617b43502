/*
 * Steers a player toward the opponent nearest the ball, blended with separation from close allies.
 * The work runs inside an UpdateDelayer built from the reaction time, and m_LastDirection is
 * returned whether or not the callback ran on this call.
 */
using System.Collections.Generic;
using UnityEngine;

public class BumpNearestToBall : BehaviourState
{
    Ball m_Ball;
    Player m_Player;
    List<Player> m_OpponentPlayers;
    UpdateDelayer m_Delayer;

    public BumpNearestToBall(Player _Player,List<Player> _OpponentPlayers, BumpNearestToBallCaracs _Caracs)
    {
        m_Delayer = new UpdateDelayer(_Caracs.m_ReactionTime);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
        m_OpponentPlayers = _OpponentPlayers;
    }

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() => 
        {
            Player _NearestPlayerToTheBall = BehaviourMethods.GetNearestFromTarget(m_OpponentPlayers, m_Ball.transform);

            Vector2 _SeparationDirection = BehaviourMethods.SeparationDirection(m_Player);
            Vector2 _Direction = BehaviourMethods.PlayerMoveTowardsTarget(m_Player, _NearestPlayerToTheBall.transform);

            // The average halves each part. Heading (1, 0) with no allies near gives (0.5, 0).
            m_Delayer.m_LastDirection = BehaviourMethods.AverageDirection(new Vector2[] { _Direction, _SeparationDirection });
        });

        return m_Delayer.m_LastDirection;
    }
}
