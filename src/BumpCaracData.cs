/*
 * Asset holding light and strong bump strengths, defaulting to 10 and 100.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "BumpCaracData", menuName = "Data/Physic/BumpCarac")]
public class BumpCaracData : ScriptableObject
{
    public float m_LightBumpStrength = 10;
    public float m_StrongBumpStrength = 100;
}
