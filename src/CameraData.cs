/*
 * Asset for a camera pose: position, yaw limited to 0–360 and pitch to 46–80 in the inspector.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "CameraData", menuName = "Data/Camera")]
public class CameraData : ScriptableObject
{
    public Vector3 m_Position;
    [Range(0, 360)]
    public float m_HorizontalRotation;
    [Range(46,80)]
    public float m_VerticalRotation = 46;
}
