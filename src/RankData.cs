/*
 * Asset holding the ordered rank table; RankingManager treats the last entry as the champion rank.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Rank", fileName = "RankData")]
public class RankData : ScriptableObject
{
    public Rank[] m_Ranks;
}
