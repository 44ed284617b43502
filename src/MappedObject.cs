using UnityEngine;

/// <summary>
/// Base of the objects listed in the MapManager. Subclasses decide when they join the map, refresh
/// their position in it and leave it.
/// </summary>
public class MappedObject : MonoBehaviour
{
    #region Attributes
    protected Transform m_Transform;
    private MapManager m_MapManager;
    #endregion

    #region Unity Callbacks
    protected virtual void Awake()
    {
        m_Transform = transform;
        // Cached so that leaving the map still works while the scene is being torn down.
        m_MapManager = SingletonMB<MapManager>.Instance;
    }
    #endregion

    #region Map
    protected void RegisterMap()
    {
        m_MapManager.Register(gameObject, m_Transform.position);
    }

    protected void UpdateMap()
    {
        m_MapManager.UpdatePosition(gameObject, m_Transform.position);
    }

    protected void UnregisterMap()
    {
        m_MapManager.Unregister(gameObject);
    }
    #endregion
}
