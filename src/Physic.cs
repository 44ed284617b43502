/*
 * Static helpers that PhysicBody calls each fixed step to turn a body's desired speed and
 * direction into transform motion. They also snapshot both bodies into CollisionData when they
 * meet, recording for each side its position, state, velocity parts, ball holding and whether the
 * hit landed on its front.
 */
using UnityEngine;

public static class Physic
{
    public static CollisionData     CreateCollisionData(PhysicBody _This, PhysicBody _Collided, Vector3 _CollisionPoint, Vector3 _VelocityPostCollision)
    {
        // A collision counts as an ally one when both players are on the same team, and as human
        // unless both are of PlayerType.IA.
        return new CollisionData()
        {
            ThisPlayer  = SavePlayerData(_This, _CollisionPoint),
            CollidedPlayer = SavePlayerData(_Collided, _CollisionPoint),
            CollisionPoint = _CollisionPoint,
            VelocityPostCollision = _VelocityPostCollision,
            IsAllyCollision    = (_This.Player.Team == _Collided.Player.Team),
            IsHumanCollision= !(_This.Player.PlayerType == PlayerType.IA && _Collided.Player.PlayerType == PlayerType.IA)
        };
    }

    private static PlayerDataBuffer SavePlayerData(PhysicBody _Body, Vector3 _CollisionPoint)
    {
        return new PlayerDataBuffer()
        {
            Position    = _Body.transform.position,
            State       = _Body.State,
            Velocity    = new Velocity(_Body.Speed, _Body.BumpSpeed, _Body.Direction, _Body.BumpDirection),
            IsPlayerAttacking= IsFrontCollision(_CollisionPoint,_Body),
            IsBallHolder= _Body.BallHolder
        };
    }
    
    private static bool     IsFrontCollision(Vector3 _CollisionPoint, PhysicBody _Body)
    {
        // The dot product is the cosine of the angle between facing and the hit. Above -0.5 means
        // within 120 degrees of forward, so a side hit at 90 degrees (dot 0) still counts as a
        // front hit.
        float   _FrontThreshold     = -0.5f;
        Vector3 _CollisionDirection = (_CollisionPoint.Flat() - _Body.transform.position.Flat()).normalized;
        float   _Facing             = Vector3.Dot(_Body.transform.forward, _CollisionDirection);

        return _Facing > _FrontThreshold;
    }

    public static void Move(PhysicBody _Body)
    {
        if(_Body.MovementActive == false)
            return;

        Accelerate(_Body);

        // Bumped bodies move only along the bump; in other states Velocity adds forward speed to
        // any bump push.
        if (_Body.State == MoveState.Bumped)
            _Body.transform.Translate(_Body.BumpDirection * _Body.BumpSpeed * Time.deltaTime, Space.World);
        else
            _Body.transform.Translate(_Body.Velocity, Space.World);
    }

    private static void Accelerate(PhysicBody _Body)
    {
        bool _Increasing    = _Body.Speed < _Body.DesiredSpeed;
        float _Acceleration = (!_Increasing) ? _Body.Deceleration : _Body.Acceleration;

        // When slowing and already below 10, speed drops to 0 before the lerp. Lerp clamps its
        // factor to 1, so a large Acceleration times deltaTime reaches DesiredSpeed in one step.
        if (!_Increasing && _Body.Speed < 10)
            _Body.Speed = 0;

        _Body.Speed = Mathf.Lerp(_Body.Speed, _Body.DesiredSpeed, _Acceleration * Time.deltaTime);
    }

    public static void Rotate(PhysicBody _Body)
    {
        if(_Body.RotationActive == false)
            return;

        Vector3 _NewDirection = Vector3.Lerp(_Body.Direction, _Body.DesiredDirection, Time.deltaTime * _Body.AngularSpeed);
        if (_Body.DesiredDirection != _Body.Direction)
            _Body.transform.rotation = Quaternion.LookRotation(_NewDirection, Vector3.up);
    }
}
