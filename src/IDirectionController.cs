/*
 * Receives a drag as a start call, then Vector3 offset updates, then an end call.
 */
using UnityEngine;

public interface IDirectionController
{
    void OnStartMove();
    void OnMove(Vector3 _Offset);
    void OnEndMove();
}
