using UnityEngine;

/// <summary>
/// How an input controller reports positions: as a fraction of the screen, in pixels, or as a
/// world point at GetDepth() from the camera.
/// </summary>
public enum PositionType
{
    SCREEN_PERCENT,
    SCREEN,
    WORLD
}

/// <summary>
/// Base of the touch/mouse input readers: the position mode and the camera they project through.
/// </summary>
public abstract class InputController : MonoBehaviour
{
    #region Fields
    [SerializeField] protected PositionType m_PosType = PositionType.SCREEN;
    [SerializeField] protected float m_Depth = 10f;
    protected Camera m_Camera;
    #endregion

    #region Unity Callbacks
    protected virtual void Awake()
    {
        m_Camera = Camera.main;
    }
    #endregion

    /// <summary>
    /// Distance from the camera at which screen points are turned into world points.
    /// </summary>
    protected float GetDepth()
    {
        return m_Depth;
    }
}
