using UnityEngine;

/// <summary>
/// Scene singleton: Instance finds the scene's object on first access (even before its Awake),
/// keeps it until it is destroyed, and is null when the scene holds none.
/// </summary>
public class SingletonMB<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T s_Instance;

    public static T Instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType<T>();
            }
            return s_Instance;
        }
    }
}
