/*
 * Serializable tuning for defending the touchdown, with Inspector sliders for reaction time and
 * ball and touchdown offsets.
 */
using UnityEngine;

[System.Serializable]
public struct DefendTouchDownCarac
{
    [Range(0, 1)]
    public float m_ReactionTime;
    [Range(50, 70)]
    public float m_BallOffSetMin;
    /// <summary>
    /// The two slider ranges meet at 70, so a minimum set by its slider never exceeds a maximum set
    /// by its slider. Range only limits the Inspector, not code.
    /// </summary>
    [Range(70, 100)]
    public float m_BallOffSetMax;
    [Range(150, 250)]
    public float m_TouchDownOffsetMin;
    /// <summary>
    /// Same pattern as the ball offsets, with the two ranges meeting at 250.
    /// </summary>
    [Range(250, 350)]
    public float m_TouchDownOffsetMax;
}
