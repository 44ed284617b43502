/*
 * Asset holding an idle speed and a sprint speed for state transitions.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/State/Transition", fileName = "StateTransitionData")]
public class StateTransitionData : ScriptableObject
{
	public float m_IdleSpeed = 0f;
	public float m_SprintSpeed = 85f;
}
