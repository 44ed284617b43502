using System;

/// <summary>
/// One match's counters for the human player or a team, filled by GameTracker and handed to
/// GATracker.
/// </summary>
[Serializable]
public class TrackedFootballEntity
{
    public int m_LostBalls;
    public int m_Touchdowns;
    public int m_Bumps;
    public int m_Interceptions;
    public float m_Yards;
    public float m_BallPossessionTime;
    public float m_BallPossessionPercent;
}
