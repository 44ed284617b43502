/*
 * Asset that groups the tuning settings for each AI behaviour in one place.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/IA/BehaviourCaracs", fileName = "BehaviourCaracsData")]
public class BehaviourCaracsData : ScriptableObject
{
    public DefendTouchDownCarac m_DefendTouchDown;
    public StraightToBallCarac m_StraightToBall;
    public BumpNearestToBallCaracs m_BumpNearestToBall;
    public PredictRushBallHolderCaracs m_PredictRushBallHolder;
    public DodgeNearestToSelfCaracs m_DodgeNearestToSelf;
}
