/*
 * Destroys its GameObject once more than m_Delay seconds of scaled game time have passed since
 * Awake; Update checks this every frame.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float m_Delay = 1f;

    private float m_Time;

    private void Awake()
    {
        m_Time = Time.time;
    }

    private void Update()
    {
        if (Time.time - m_Time > m_Delay)
        {
            Destroy(this.gameObject);
        }
    }
}
