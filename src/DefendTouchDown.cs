/*
 * Keeps a defender between the ball and its own end zone. Team A defends negative z, the other
 * team positive z. Direction is recomputed only when the UpdateDelayer runs the callback, which is
 * its reaction time. Otherwise the cached last direction is returned. The x component always
 * tracks the ball, while y depends on where the defender stands.
 */
using System;
using UnityEngine;

public class DefendTouchDown : BehaviourState
{
    private Player m_Player;
    private Ball m_Ball;
    private UpdateDelayer m_Delayer;
    private float m_BallOffset = 50;
    private float m_TouchDownOffset = 150;

    public DefendTouchDown(Player _Player, DefendTouchDownCarac _Caracs)
    {
        m_Delayer = new UpdateDelayer(_Caracs.m_ReactionTime);
        float l_MinBallOffset = _Caracs.m_BallOffSetMin;
        float l_MaxBallOffset = _Caracs.m_BallOffSetMax;
        float l_MinTouchDownOffset = _Caracs.m_TouchDownOffsetMin;
        float l_MaxTouchDownOffset = _Caracs.m_TouchDownOffsetMax;

        // Both offsets are drawn once per instance, which varies spacing between defenders.
        m_BallOffset = UnityEngine.Random.Range(l_MinBallOffset, l_MaxBallOffset);
        m_TouchDownOffset = UnityEngine.Random.Range(l_MinTouchDownOffset, l_MaxTouchDownOffset);
        m_Player = _Player;
        m_Ball = SingletonMB<Ball>.Instance;
    }

    #region Base State Method

    public override Vector2 DefineDirection()
    {
        m_Delayer.Update(() =>
        {
            Vector2 l_DefensorPosition = new Vector2(m_Player.transform.position.x, m_Player.transform.position.z);
            Vector2 l_DirectionToBall = new Vector2(m_Ball.transform.position.x, m_Ball.transform.position.z);
            l_DirectionToBall = (l_DirectionToBall - l_DefensorPosition).normalized;

            // Near its own end zone, the defender also follows the ball's depth.
            if (IsCloseToTouchdown(m_Player.Team))
                m_Delayer.m_LastDirection.y = l_DirectionToBall.y;
            else if (!IsBetweenBallAndTouchdown(m_Player.Team))
                m_Delayer.m_LastDirection.y = m_Player.Team == Team.A ? -1 : 1;

            // When goal-side and away from the end zone, y keeps its value from the previous
            // update.
            m_Delayer.m_LastDirection.x = l_DirectionToBall.x;
        });

        // Returned on every call, even when the delayer skipped the callback.
        return m_Delayer.m_LastDirection;
    }

    #endregion

    #region Region

    private bool IsCloseToTouchdown(Team _Team)
    {
        bool result = false;

        // With m_PitchSizeZ 500 and offset 150, Team A counts as close when z < -350.
        if (_Team == Team.A)
            result = m_Player.transform.position.z < (-m_Ball.m_PitchSizeZ) + m_TouchDownOffset;
        else
            result = m_Player.transform.position.z > m_Ball.m_PitchSizeZ - m_TouchDownOffset;

        return result;
    }

    private bool IsBetweenBallAndTouchdown(Team _Team)
    {
        bool result = false;

        // Goal-side means at least BallOffset behind the ball: with the ball at z 100 and offset
        // 50, Team A needs z < 50.
        if (_Team == Team.A)
            result = m_Player.transform.position.z < m_Ball.transform.position.z - m_BallOffset;
        else
            result = m_Player.transform.position.z > m_Ball.transform.position.z + m_BallOffset;

        return result;
    }

    #endregion
}
