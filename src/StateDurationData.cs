/*
 * Asset holding default durations for the bump, ragdoll and dodge states, editable per instance.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/State/Duration", fileName = "StateDurationData")]
public class StateDurationData : ScriptableObject
{
	public float m_BumpDuration = 0.5f;
	public float m_RagDollDuration = 2f;
	public float m_DodgeDuration = 1f;
}
