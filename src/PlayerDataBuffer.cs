/*
 * Snapshot of a player's move state, position, velocity and attacking and ball-holder flags. A
 * default instance has State Unassigned.
 */
using UnityEngine;

public struct PlayerDataBuffer
{
    public MoveState State;
    public Vector3 Position;
    public Velocity Velocity;

    public bool IsPlayerAttacking;
    public bool IsBallHolder;
}
