/// <summary>
/// Rank tiers numbered 0 (BRONZE) to 6 (CHAMPION) in declaration order.
/// </summary>
public enum Ranks
{
    BRONZE,
    SILVER,
    GOLD,
    PLATINUM,
    DIAMOND,
    CHALLENGER,
    CHAMPION,
}
