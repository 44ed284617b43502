/*
 * Turns mouse drags into a normalized direction and passes it every frame to the
 * ITouchDirectionController component on the same object, which is looked up in Awake.
 */
using UnityEngine;

public class TouchDirectionController : InputController
{
    private ITouchDirectionController m_Controller;
    private Vector2 m_StartPosition;

    protected override void Awake()
    {
        base.Awake();
        m_Controller = GetComponent<ITouchDirectionController>();
    }

    /// <summary>
    /// Basic direction controller package using mouse mostly for testing
    /// </summary>
    private void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // The start point is reset on both press and release, so the direction is measured
            // from the last press or release position.
            m_StartPosition = Input.mousePosition;
        }

        if (Input.GetMouseButtonUp(0))
        {
            m_StartPosition = Input.mousePosition;
        }

        // When the mouse is still at the start point, the difference is zero and normalized gives
        // a zero vector. The controller still receives it on every frame, even when no button is
        // held.
        Vector2 l_Direction = ((Vector2)Input.mousePosition - m_StartPosition).normalized;
        m_Controller.OnMove(l_Direction);
    }
}
