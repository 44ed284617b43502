/// <summary>
/// Named behaviour states, from standing by to bumping, rushing, dodging, running, defending or
/// orbiting the ball holder.
/// </summary>
public enum BState
{
    StandBy,
    BumpNearestToBall,
    PredictRushBallHolder,
    DodgeNearestToSelf,
    StraightToTouchdown,
    StraightToBall,
    DefendTouchDown,
    DefendBallHolder,
    OrbitingBallHolder
}
