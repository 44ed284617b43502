/// <summary>
/// Shared result and side enums: tackle outcomes, team membership with a None value, and match
/// results including Forfeit and InProgress.
/// </summary>
public enum TackleResult
{
    SuccessInterception,
    Success,
    Draw,
    Failure
}

public enum Team
{
    None,
    A,
    B
}

public enum MatchResult
{
    Success,
    Draw,
    Defeat,
    Forfeit,
    InProgress
}
