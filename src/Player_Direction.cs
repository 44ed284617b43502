/*
 * Moves the object across the ground plane from a 2D input offset at 10 units per second.
 */
using UnityEngine;

public class Player_Direction : MonoBehaviour, IDirectionController
{
	private const float c_Speed = 10f;
	
    private Transform m_Transform;

    private void Awake()
    {
    	m_Transform = transform;
    }

    public void OnStartMove()
    {
    }

	public void OnMove(Vector3 _Offset)
    {
    	// Input x and y map to world x and z, e.g. an offset of (1, 0.5) at 60 fps moves about
    	// (0.167, 0, 0.083).
    	m_Transform.position += new Vector3(_Offset.x, 0, _Offset.y) * c_Speed * Time.deltaTime;
    }

    public void OnEndMove()
    {
    }
}
