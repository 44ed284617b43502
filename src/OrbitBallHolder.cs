/*
 * AI behaviour that steers a player around the ball. It takes a point 30 units behind the player;
 * if the nearest opponent to that point is under the detection threshold, the player heads for
 * that opponent. Otherwise it heads toward the ball, or, when within the protection radius of a
 * held ball, blends away from the ball with the holder's facing.
 */
using System.Collections.Generic;
using UnityEngine;

public class OrbitBallHolder : BehaviourState
{
    List<Player> m_OpponentPlayers;

    Player m_Player = null;
    Ball m_Ball = null;

    UpdateDelayer m_Delayer = null;

    float m_ProtectionRadius = 20;
    /// <summary>
    /// Threshold compared against the value from SqrtDistanceFrom.
    /// </summary>
    float m_OpponentSqrtDistanceDetection = 300;

    public OrbitBallHolder(Player _Player, List<Player> _OpponentPlayers)
    {
        float minRadius = Constants.BehaviourState.OrbitingBallHolder.c_ProtectionRadiusMin;
        float maxRadius = Constants.BehaviourState.OrbitingBallHolder.c_ProtectionRadiusMax;

        m_Delayer = new UpdateDelayer(Constants.BehaviourState.OrbitingBallHolder.c_UpdateDelay);

        // Each instance gets its own radius between the configured minimum and maximum.
        m_ProtectionRadius = UnityEngine.Random.Range(minRadius, maxRadius);

        m_Player = _Player;
        m_Ball = SingletonMB<Ball>.Instance;
        m_OpponentPlayers = _OpponentPlayers;
    }

    public override Vector2 DefineDirection()
    {
        Vector3 _BehindPlayerTarget = (m_Player.transform.position + m_Player.transform.forward * -30.0f);
        Player _NearestPlayer = BehaviourMethods.GetNearestFromTarget(m_OpponentPlayers, _BehindPlayerTarget); 

        if (_NearestPlayer.SqrtDistanceFrom(_BehindPlayerTarget) < m_OpponentSqrtDistanceDetection)
        {
            return BehaviourMethods.PlayerMoveTowardsTarget(m_Player, _NearestPlayer.transform);
        }

        Vector2 _Vector = Vector2.zero;
        Vector3 _BallPos = m_Ball.transform.position;

        Vector3 _Direction = (_BallPos - _BehindPlayerTarget).normalized;

        if (Vector3.Distance(_BehindPlayerTarget, _BallPos) < m_ProtectionRadius && m_Ball.Holder != null)
        {
            Vector3 _BallHolderDirection = m_Ball.Holder.transform.forward;
            // Example: with the ball along (1,0,0) and the holder facing (0,0,1), this gives about
            // (-0.71,0,0.71).
            Vector3 _OrbitDirection = (-_Direction + _BallHolderDirection).normalized;
            // World x and z become the returned 2D x and y.
            _Vector.x = _OrbitDirection.x;
            _Vector.y = _OrbitDirection.z;
        }
        else
        {
            _Vector.x = _Direction.x;
            _Vector.y = _Direction.z;
        }

        return _Vector;
    }




}
