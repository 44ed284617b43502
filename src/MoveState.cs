/// <summary>
/// Movement states of a player, with Unassigned first so that it is the default zero value.
/// </summary>
public enum MoveState
{
    Unassigned,
    Idle,
    Ragdoll,
    Bumped,
    BallHolder,
    Run,
    Sprint,
}
