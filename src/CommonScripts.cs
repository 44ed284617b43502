/*
 * Button hooks that replace the current scene with BallDemo or HapticDemo, loaded by name from the
 * build's scene list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CommonScripts : MonoBehaviour
{

    public void doLoadBallDemoScene()
    {
        SceneManager.LoadScene("BallDemo");
    }


    public void doLoadHapticDemoScene()
    {
        SceneManager.LoadScene("HapticDemo");
    }
}
