/// <summary>
/// Outcome of ranking up: XP earned, number of rank-ups, and Current and Final RankingInfo values.
/// </summary>
public struct RankUpInfo
{
    public int NbXPEarn;
    public int NbRankUp;
    public RankingInfo Current;
    public RankingInfo Final;
}
