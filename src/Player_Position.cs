/*
 * Places the object from position input: it snaps to the given point at start and end, and each
 * offset in between is added in full 3D.
 */
using UnityEngine;

public class Player_Position : MonoBehaviour, IPositionController
{
    private Transform m_Transform;

    private void Awake()
    {
    	m_Transform = transform;
    }

    public void OnStartMove(Vector3 _Pos)
    {
    	m_Transform.position = _Pos;
    }

	public void OnMove(Vector3 _Offset)
    {
    	m_Transform.position += _Offset;
    }

    public void OnEndMove(Vector3 _Pos)
    {
    	m_Transform.position = _Pos;
    }
}
