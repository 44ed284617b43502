/*
 * Reports each primary-button press to a sibling ITapController as a point. The point is in
 * screen-percent, screen-pixel or world coordinates, chosen by the inherited position type.
 */
using UnityEngine;

public sealed class TapController : InputController
{
    #region Fields
    private ITapController m_TapController;
    private Vector3 m_PosBuffer;
    #endregion

    #region Unity Callbacks
    protected override void Awake()
    {
        base.Awake();
        m_TapController = GetComponent<ITapController>();
        m_PosBuffer = Vector3.zero;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            switch (m_PosType)
            {
                case PositionType.SCREEN_PERCENT:
                    // Divides by the screen size, so a press at (540, 480) on a 1080×1920 screen
                    // gives (0.5, 0.25, 0).
                    m_PosBuffer.Set(Input.mousePosition.x / Screen.width, Input.mousePosition.y / Screen.height, 0f);
                    m_TapController.OnTap(m_PosBuffer);
                    break;
                case PositionType.SCREEN:
                    m_PosBuffer.Set(Input.mousePosition.x, Input.mousePosition.y, 0f);
                    m_TapController.OnTap(m_PosBuffer);
                    break;
                case PositionType.WORLD:
                    // The z value is the depth given to ScreenToWorldPoint, which treats it as the
                    // distance in front of the camera.
                    m_PosBuffer.Set(Input.mousePosition.x, Input.mousePosition.y, GetDepth());
                    m_TapController.OnTap(m_Camera.ScreenToWorldPoint(m_PosBuffer));
                    break;
            }
        }
    }
    #endregion
}
