/*
 * Serializable setting for predicting a rush on the ball holder: a rush stop distance slider from
 * 0 to 100.
 */
using UnityEngine;

[System.Serializable]
public struct PredictRushBallHolderCaracs
{
    [Range(0, 100)]
    public float m_RushStopDistance;
}
