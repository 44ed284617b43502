/*
 * Asset holding a boost on/off flag and speed, default 150.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BoosterData", menuName = "Data/Physic/Booster")]
public class BoosterData : ScriptableObject
{
    public bool m_IsBoostActive;
    public float m_Speed = 150; 
}
