/*
 * Moves a player away from the nearest opponent within detection range. With no opponent in range,
 * it heads toward the nearest touchdown instead. The flee direction refreshes at the delayer's
 * reaction pace, while the touchdown direction is computed on every call.
 */
using System.Collections.Generic;
using UnityEngine;

public class DodgeNearestToSelf : BehaviourState
{
    public DodgeNearestToSelf(Player _Player, DodgeNearestToSelfCaracs _Caracs)
    {
        m_Delayer = new UpdateDelayer(_Caracs.m_ReactionTime);
        // Squared to match the squared-distance query below: a range of 10 becomes 100.
        m_SqDetectionDistance = Mathf.Pow(_Caracs.m_DetectionDistance, 2);
        m_Ball = SingletonMB<Ball>.Instance;
        m_Player = _Player;
    }

    #region Base State Method

    public override Vector2 DefineDirection()
    {
        List<Player> l_InRangePlayers = BehaviourMethods.GetPlayersWithinDistanceFromTarget(m_Player.transform, m_SqDetectionDistance, m_Player.transform);
        // Drops teammates, leaving only opponents.
        l_InRangePlayers = BehaviourMethods.RemovePlayersFromTeam(m_Player.Team, l_InRangePlayers);

        if (l_InRangePlayers.Count > 0)
        {
            m_Delayer.Update(() =>
            {
                Vector3 l_NearestOpponentFlatPosition = BehaviourMethods.GetNearestFromTarget(l_InRangePlayers, m_Player.transform).transform.position.Flat();
                // Uses the list built during this call, so the nearest opponent is current when
                // the delayer fires.
                m_Delayer.m_LastDirection = BehaviourMethods.PlayerAvoidTarget(m_Player, l_NearestOpponentFlatPosition);
            });

            // Between delayer updates, the earlier flee direction is reused.
            return m_Delayer.m_LastDirection;
        }
        else
        {
            Vector3 l_NearestTouchdownPosition = BehaviourMethods.GetNearestTouchdownPosition(m_Player, m_Ball);
            return BehaviourMethods.PlayerMoveTowardsTarget(m_Player, l_NearestTouchdownPosition);
        }
    }

    #endregion

    #region Fields

    private Ball m_Ball;
    private Player m_Player;
    private float m_SqDetectionDistance;
    private UpdateDelayer m_Delayer;

    #endregion
}
