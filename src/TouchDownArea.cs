/*
 * Logs a touchdown when a collider carrying a Ball enters this trigger. The zone's team decides
 * the message: team A's area logs defeat, and any other team's logs victory.
 */
using UnityEngine;

public class TouchDownArea : MonoBehaviour
{
    public Team m_Team;
    private void OnTriggerEnter(Collider _Collider)
    {
        if (_Collider.GetComponent<Ball>())
        {
            if(m_Team == Team.A)
            {
                Debug.Log("Defeat !");
            }
            else
            {
                Debug.Log("Victory !");
            }
            Debug.Log("TOUCHDOWN !");
        }
    }
}
