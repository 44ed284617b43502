/*
 * Moves the object along world X by swipe offsets, starting from its position in Awake.
 */
using UnityEngine;

public class Player_Swipe : MonoBehaviour, ISwipeController
{

    private Transform m_Transform;
    private Vector3 m_PosBuffer;

    private void Awake()
    {
        m_Transform = transform;
        m_PosBuffer = m_Transform.position;
    }

    public void OnEndMove(float _Pos)
    {
    }

    public void OnMove(float _Offset)
    {
        // Y and Z always come from the buffered Awake position, which overwrites any other
        // movement on those axes.
        m_PosBuffer.x += _Offset;
        m_Transform.position = m_PosBuffer;
    }

    public void OnStartMove(float _Pos)
    {
    }
}
