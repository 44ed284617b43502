/*
 * Serializable dodge settings: a 0–1 reaction time and a 10–50 detection distance slider.
 */
using UnityEngine;

[System.Serializable]
public struct DodgeNearestToSelfCaracs
{
    [Range(0, 1)]
    public float m_ReactionTime;
    [Range(10, 50)]
    public float m_DetectionDistance;
}
