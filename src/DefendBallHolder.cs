/*
 * Steers a defender to shield the ball holder, mapping world x/z onto 2D x/y. Inside a random
 * radius it runs parallel to the holder's facing. Outside that radius it heads for a point ahead
 * of the ball along that facing. The result is then averaged with a separation vector.
 */
using UnityEngine;

public class DefendBallHolder : BehaviourState
{
    private Player m_Player;
    private Ball m_Ball;
    private float m_ProtectionRadius = 50;
    private float m_ProtectionForward = 50;

    public DefendBallHolder(Player _Player)
    {
        float l_MinRadiusProtection = Constants.BehaviourState.DefendBallHolder.c_ProtectionRadiusMin;
        float l_MaxRadiusProtection = Constants.BehaviourState.DefendBallHolder.c_ProtectionRadiusMax;
        m_ProtectionForward = Constants.BehaviourState.DefendBallHolder.c_ProtectionForward;

        // Drawn once per instance, so defenders using this state keep different distances.
        m_ProtectionRadius = Random.Range(l_MinRadiusProtection, l_MaxRadiusProtection);
        m_Player = _Player;
        m_Ball = SingletonMB<Ball>.Instance;
    }

    #region Base State Method

    public override Vector2 DefineDirection()
    {
        Vector2 l_Direction = Vector2.zero;
        Vector3 l_BallPos = m_Ball.transform.position;
        Vector3 l_PlayerPos = m_Player.transform.position;
        // Reads the ball's holder on every call, so a holder must exist while this state runs.
        Vector3 l_BallHolderForward = m_Ball.Holder.transform.forward;

        // Let the distance gap shrink
        if (Vector3.Distance(l_PlayerPos, l_BallPos) < m_ProtectionRadius)
        {
            l_Direction.x = l_BallHolderForward.x;
            l_Direction.y = l_BallHolderForward.z;
        }
        // else, direct to him
        else
        {
            // Aim point is the ball plus ProtectionForward units along the holder's facing: ball
            // at z 0, facing +z, forward 50 gives target z 50.
            Vector3 l_TargetDirection = (l_BallPos + (l_BallHolderForward * m_ProtectionForward) - l_PlayerPos).normalized;
            l_Direction.x = l_TargetDirection.x;
            l_Direction.y = l_TargetDirection.z;
        }

        Vector2 l_Separation = BehaviourMethods.SeparationDirection(m_Player);

        // An even blend, so crowding can pull the defender off the shielding line.
        return BehaviourMethods.AverageDirection(l_Separation, l_Direction);
    }

    #endregion
}
