using UnityEngine;

/// <summary>
/// Holds both players' pre-collision snapshots and this player's resulting velocity, so handlers
/// can compare before and after.
/// </summary>
public struct CollisionData
{
    public PlayerDataBuffer ThisPlayer;                 // State / Position / Velocity BEFORE collision
    public PlayerDataBuffer CollidedPlayer;             // State / Position / Velocity BEFORE collision
    public Vector3 VelocityPostCollision;               // Velocity AFTER collision

    public Vector3 CollisionPoint;
    public bool IsHumanCollision; // true -> Collision with an IA or a human, false -> Collision with Touchline or another thing ;)
    public bool IsAllyCollision; // true -> Collision with an ally, false -> collision with an enemy
}
