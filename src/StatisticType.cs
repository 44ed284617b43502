/// <summary>
/// Tracked statistics, with both totals and per-match variants for touchdowns, tackles and yards.
/// </summary>
public enum StatisticType
{
    MatchPlayed,
    NbWin,
    WinPercent,
    BestWinStreak,
    NbTouchDown,
    NbTouchDownPerMatch,
    NbTackle,
    NbTacklePerMatch,
    NbYard,
    NbYardPerMatch
}
