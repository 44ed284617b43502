using UnityEngine;

/// <summary>
/// Opponent team preset: a name and one PlayerData per player slot.
/// </summary>
[CreateAssetMenu(menuName = "Data/IA/Team", fileName = "TeamData")]
public class TeamData : ScriptableObject
{
    public string m_TeamName;
    public PlayerData[] Players;
}
