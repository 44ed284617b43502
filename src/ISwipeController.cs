/// <summary>
/// One-axis drag: a float start position, float offsets during the move, and a float end position.
/// </summary>
public interface ISwipeController
{
    void OnStartMove(float _Pos);
    void OnMove(float _Offset);
    void OnEndMove(float _Pos);
}
