/*
 * Tunable movement values for a character, created as an asset under Data/Physic/Movement;
 * MoveSystem passes them to PhysicBody.Initialize through CharacterData.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Data/Physic/Movement", fileName = "MovementCaracData")]
public class MovementCaracData : ScriptableObject
{
    [Header("MOVE SPEEDS")]

    public float m_MaxSpeed = 100.0f;
    public float m_MaxSpeedWithBall = 70.0f;


    [Header("ROTATION SPEEDS")]

    public float m_AngularSpeedMin = 4.0f;
    public float m_AngularSpeedMax = 40.0f;
    public float m_AngularSpeedWithBall = 7.0f;

    [Header("ACCELERATIONS")]

    public float m_Deceleration = 2.0f;
    public float m_Acceleration = 1.0f;
    public float m_AccelerationWithBall = 20.0f;

}
