/*
 * Turns mouse or touch drags into normalized directions for the base Controller, and reports press
 * and release as well. While the button is held, the drag vector from the press point must exceed
 * a dead zone before a direction is sent. That direction is rotated by the camera.
 */
using UnityEngine;

public class PlayerController : Controller
{
    private float m_SqrDeadZone;

    const float c_DeadZoneScreenWidthPercent = 0.03f;

    private Camera m_Camera;
    private Vector2 m_StartPosition;

    private void Awake()
    {
        m_Camera = Camera.main;
        m_SqrDeadZone = DefineSqrDeadZone();
    }

    private float DefineSqrDeadZone()
    {
        // Squared so it can be compared with sqrMagnitude, e.g. a 1080-pixel-wide screen gives
        // 32.4 px, squared 1049.76; it is computed once in Awake.
        return Mathf.Pow(c_DeadZoneScreenWidthPercent * Screen.width, 2);
    }

    protected override void GetInputDirection()
    {
        if (Input.GetMouseButtonDown(0))
        {
            m_StartPosition = Input.mousePosition;
            OnInputDown(Input.mousePosition);
        }
        if (Input.GetMouseButtonUp(0))
        {
            m_StartPosition = Input.mousePosition;
            OnInputUp(Input.mousePosition);
        }
        if (Input.GetMouseButton(0))
        {
            Vector2 _Direction = (Vector2)Input.mousePosition - m_StartPosition;
            if (_Direction.sqrMagnitude > m_SqrDeadZone)
            {
                _Direction = _Direction.normalized;
                Vector3 _WorldDirection = m_Camera.transform.rotation * new Vector3(_Direction.x, 0, _Direction.y);
                OnDirectionReceived(BehaviourMethods.ToVector2(_WorldDirection));
            }
        }
    }
}
