using UnityEngine;
[ExecuteInEditMode]
public class MoPubNativeAdsToggler : MonoBehaviour
{
    /// <summary>
    /// Awake disables the component on entering play mode, so Update hides the children only in
    /// edit mode.
    /// </summary>
    void Awake()
    {
        if (Application.isPlaying)
        {
            enabled = false; //disables the toggler in play mode
        }
    }
    void Update()
    {
        gameObject.hideFlags = HideFlags.HideInHierarchy | HideFlags.HideInInspector; //hides the canvas from the hierarchy and the inspector
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false); //hides every child
        }
    }
}
