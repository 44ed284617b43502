/// <summary>
/// Names of the celebration animations, from Sad and Idle through dances to Twerk.
/// </summary>
public enum CelebrationAnim
{
    Sad, Idle, Victory, Chicken, HipHop, Robot, Thriller, Wave, Jump,
    HipHop2, BreakDance, Clubing, Ballet, AirGuitar, BellyDance, PlayCrowd, Twerk
}
