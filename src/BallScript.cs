/*
 * Logs each 2D collision, gives an upward impulse of 20 with success haptics when the other object
 * is named "Platform (8)", and plays a medium haptic on any other contact.
 */
using UnityEngine;

public class BallScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    private void OnCollisionEnter2D (Collision2D collision)
    {
        Debug.Log(collision.gameObject.name);        
        if (collision.gameObject.name == "Platform (8)" )
        {
            gameObject.GetComponent<Rigidbody2D>().AddForce(new Vector2(0f, 20f), ForceMode2D.Impulse);
            HapticFeedback.DoHaptic(HapticFeedback.NotificationType.Success);
        }
        else
       {
            HapticFeedback.DoHaptic(HapticFeedback.HapticForce.Medium);
       }
        
    }

}
