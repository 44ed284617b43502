/*
 * Keyboard hooks for the screen shaker: S calls Shake(false) and W calls Wave(true).
 */
using UnityEngine;

public class Player_ScreenShaker : MonoBehaviour {

	void Update ()
    {
        if(Input.GetKeyDown(KeyCode.S))
            SingletonMB<ScreenShaker>.Instance.Shake(false);

        if(Input.GetKeyDown(KeyCode.W))
            SingletonMB<ScreenShaker>.Instance.Wave(true);

    }
}
