/*
 * Turns a two-finger touch into zoom calls on an IPinchController found on the same GameObject,
 * scaled by m_Sensitivity.
 */
using UnityEngine;

public class PinchController : InputController
{
    [Range(0.01f, 0.5f)]
    public float        m_Sensitivity = 0.01f;
    private IPinchController    m_Controller = null;

    protected override void Awake()
    {
        base.Awake();
        m_Controller = GetComponent<IPinchController>();
    }

    void Update()
    {
        // Any touch count other than exactly two is ignored.
        if (Input.touchCount == 2)
        {
            Touch     _Touch1     = Input.GetTouch(0); 
            Touch     _Touch2     = Input.GetTouch(1);
            // The previous position is computed by subtracting deltaPosition from the current one.
            float   _OldDistance  = Vector2.Distance(LastFramePosition(_Touch1), LastFramePosition(_Touch2));
            float   _NewDistance  = Vector2.Distance(_Touch1.position, _Touch2.position);
            // Fingers moving apart make this negative and call OnPinchIn: 100 pixels apart last
            // frame and 120 now give -20, sent as 0.2 at sensitivity 0.01. Fingers closing call
            // OnPinchOut, and no change calls neither.
            float   _Diff         = _OldDistance - _NewDistance;
            if (_Diff < 0)
            {
                m_Controller.OnPinchIn(Mathf.Abs(_Diff) * m_Sensitivity);
            }
            else
            {
                if (_Diff > 0)
                {
                    m_Controller.OnPinchOut(Mathf.Abs(_Diff) * m_Sensitivity);
                }
            }
        }
    }

    private Vector2 LastFramePosition(Touch _Touch)
    {
        return _Touch.position - _Touch.deltaPosition;
    }
}
