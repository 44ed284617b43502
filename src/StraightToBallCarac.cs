/*
 * Serializable setting for the straight-to-ball behaviour: a 0–1 reaction time slider.
 */
using UnityEngine;

[System.Serializable]
public struct StraightToBallCarac
{
    [Range(0, 1)]
    public float m_ReactionTime;
}
