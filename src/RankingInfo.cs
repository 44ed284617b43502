/*
 * Snapshot of a rank computed from total XP. Xp is what is left inside the current rank, and
 * Progress divides it by XpToReach: 30 of 120 gives 0.25.
 */
using UnityEngine;

public struct RankingInfo
{
    public string RankName;
    public Ranks RankStep;
    public int RankDivision;
    public int Rank;
    public int ChampionLevel;
    public int Xp;
    public int XpToReach;

    public Sprite SpriteRank;
    public Color RankColor;

    public float Progress => (float)Xp / XpToReach;
}
