/*
 * Drag callbacks that receive the start and end positions, plus a Vector3 offset for each move.
 */
using UnityEngine;

public interface IPositionController
{
    void OnStartMove(Vector3 _Pos);
    void OnMove(Vector3 _Offset);
    void OnEndMove(Vector3 _Pos);
}
