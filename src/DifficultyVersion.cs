/// <summary>
/// Difficulty presets: one easy and two medium variants labelled V1 and V2.
/// </summary>
public enum DifficultyVersion
{
    V1Easy,
    V1Medium,
    V2Medium,
}
