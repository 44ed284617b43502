/*
 * Groups the tuning assets for one AI character: bump, movement, state durations and transitions,
 * plus the dodge and bump boosters.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CharacterData", menuName = "Data/IA/Character")]
public class CharacterData : ScriptableObject
{
    public BumpCaracData        m_BumpCaracs;
    public MovementCaracData    m_MovementCaracs;
    public StateDurationData    m_StateDurationCaracs;
    public StateTransitionData  m_StateTransitionCaracs;
    public BoosterData          m_DodgeBoosterData;
    public BoosterData          m_BumpBoosterData;
}
