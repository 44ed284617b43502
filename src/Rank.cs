/*
 * Serializable entry for one rank step: its name, tier, division, icon, color and the XP it takes
 * to pass that step.
 */
using UnityEngine;

[System.Serializable]
public class Rank
{
    [Header("Rank Infos")]
    public string m_RankName;
    public Ranks m_Rank;
    public int m_Division;
    public Sprite m_RankVisual;
    public int m_XP;
    public Color m_RankColor;
}
