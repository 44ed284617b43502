/*
 * Receives movement as a 2D offset, with no start or end calls.
 */
using UnityEngine;

public interface ITouchDirectionController
{
    void OnMove(Vector2 _Offset);
}
