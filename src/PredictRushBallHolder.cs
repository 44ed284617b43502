/*
 * Steers an AI player toward the ball, and when the ball is more than 100 but less than 200 units
 * away it switches to a rush: it predicts where it can meet the ball holder and aims at a point
 * past that meeting point. Each call to DefineDirection returns a 2D heading built from the x and
 * z of a normalized direction. m_IsRushing and m_Target carry the rush from call to call until the
 * player comes within the tolerance of the target, and then it chases the ball again.
 */
using UnityEngine;

public class PredictRushBallHolder : BehaviourState
{
    private Ball m_Ball;
    private Player m_Player;

    private Vector3 m_Target;
    private bool m_IsRushing;

    private float m_RushDistanceMin = 100f;
    private float m_RushDistanceMax = 200f;
    private float m_TargetDistanceTolerance = 2f;
    /// <summary>
    /// Distance added beyond the interception point along the player's approach direction; the
    /// constructor replaces this default with the caracs' rush stop distance.
    /// </summary>
    private float m_DistanceArret = 80f;



    public PredictRushBallHolder(Player _Player, PredictRushBallHolderCaracs _Caracs)
    {
        m_Ball = Ball.Instance;
        m_Player = _Player;
        m_DistanceArret = _Caracs.m_RushStopDistance;
    }

    public override Vector2 DefineDirection()
    {
        float distance = Vector3.Distance(m_Ball.transform.position.Flat(), m_Player.transform.position.Flat());

        // A rush starts only when one is not already running, so m_Target is set once per rush and
        // not recomputed on every call. Both bounds are strict, so a distance of exactly 100 or
        // 200 does not start a rush.
        if (distance < m_RushDistanceMax && distance > m_RushDistanceMin && !m_IsRushing)
        {
            m_IsRushing = true;
            m_Target = DefineTarget();
        }

        if (!m_IsRushing)
        {
            return BallDirection();
        }

        if (!IsNextToTarget())
        {
            Vector3 dir = (m_Target - m_Player.transform.position.Flat()).normalized;
            return new Vector2(dir.x, dir.z);
        }
        else
        {
            // Reaching the target ends the rush. If the ball is still in range, the next call
            // starts a new rush with a new target.
            m_IsRushing = false;
            return BallDirection();
        }
    }

    private Vector2 BallDirection()
    {
        Vector3 dir = (m_Ball.transform.position.Flat() - m_Player.transform.position.Flat()).normalized;
        return new Vector2(dir.x, dir.z);
    }

    private Vector3 DefineTarget()
    {
        // The player's own current speed is passed as the interceptor speed, and the ball holder's
        // velocity is read through m_Ball.Holder, so the ball must have a holder when a rush
        // starts.
        Vector3 myVelocity = m_Player.m_MoveSystem.m_PhysicBody.Velocity;
        Vector3 enemyVelocity = m_Ball.Holder.m_MoveSystem.m_PhysicBody.Velocity;

        Vector3 interceptionPoint = Trajectory.FirstOrderIntercept(
            m_Player.transform.position.Flat(),
            myVelocity.Flat(),
            myVelocity.magnitude,
            m_Ball.transform.position.Flat(),
            enemyVelocity.Flat()
        );

        Vector3 myDir = (interceptionPoint.Flat() - m_Player.transform.position.Flat()).normalized;

        // Pushes the target past the interception point by m_DistanceArret. For example, a player
        // at (0,0,0) with interception at (0,0,150) and a stop distance of 80 gets a target at
        // (0,0,230).
        return interceptionPoint.Flat() + myDir * m_DistanceArret;
    }

    private bool IsNextToTarget()
    {
        // Both positions go through Flat(), matching the flattened positions used to build the
        // target.
        return Vector3.Distance(m_Target.Flat(), m_Player.transform.position.Flat()) < m_TargetDistanceTolerance;
    }
}
