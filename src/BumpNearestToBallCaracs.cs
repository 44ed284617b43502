/*
 * Serializable settings for the bump-nearest-to-ball behaviour, with a reaction time held to a 0–1
 * slider in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public struct BumpNearestToBallCaracs
{
    [Range(0, 1)]
    public float m_ReactionTime;
}
