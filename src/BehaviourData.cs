/*
 * Asset that picks an AI state for each possession situation: holding the ball, supporting a
 * teammate who has it, defending, or chasing a loose ball.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/Behaviour", fileName = "NewBehaviourData")]
public class BehaviourData : ScriptableObject
{
    [Header("My Team has the ball")]
    public BState m_BallHolderBehaviour;
    public BState m_SupportHolderBehaviour;

    [Header("Their Team has the ball")]
    public BState m_DefenceBehaviour;

    [Header("Noone has the ball")]
    public BState m_NeutralBehaviour;
}
