/// <summary>
/// Whether matchmaking goes by rank or by skill.
/// </summary>
public enum MatchmakingType
{
    Rank,
    Skill
}
