/// <summary>
/// Serializable pair of arrays giving a team's character data and behaviour data.
/// </summary>
[System.Serializable]
public struct RandomTeam
{
    public CharacterData[] m_TeamCaracs;
    public BehaviourData[] m_TeamBehaviours;
}
