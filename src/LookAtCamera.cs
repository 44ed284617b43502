/*
 * Turns this object every frame to face the main camera, whose transform is cached once in Awake.
 */
using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
	Transform m_Camera = null;
	Transform m_Transform = null;
	
	private void Awake()
	{
		m_Transform = transform;

		if (Camera.main)
		{
			m_Camera = Camera.main.transform;
		}
		else
		{
			Debug.LogError("Look at camera | Can't find camera");
		}
	}

	private void Update ()
	{
		m_Transform.LookAt(m_Camera);
	}
}
