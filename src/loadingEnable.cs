/*
 * Hides its own object two seconds after Start, which runs only once.
 */
using UnityEngine;

public class loadingEnable : MonoBehaviour
{
    void Start()
    {
        Invoke("dispear", 2);
    }

    void dispear()
    {
        gameObject.SetActive(false);
    }
}
