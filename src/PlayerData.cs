/*
 * ScriptableObject asset holding one AI player's role, name, difficulty, movement characteristics
 * and behaviour settings.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/Player", fileName = "PlayerData")]
public class PlayerData : ScriptableObject
{
    public PlayerRole m_Role;

    public string m_PlayerName;
    public int m_Difficulty;
    public CharacterData m_MoveCaracs;
    public BehaviourData m_Behaviour;
    public BehaviourCaracsData m_BehaviourCaracs;
}
