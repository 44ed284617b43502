/// <summary>
/// Receives pinch-in and pinch-out gestures, each with a float offset.
/// </summary>
public interface IPinchController
{
    void OnPinchIn(float _Offset);
    void OnPinchOut(float _Offset);
}
