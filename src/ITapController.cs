/*
 * Receives a tap together with its position as a Vector3.
 */
using UnityEngine;

public interface ITapController
{
    void OnTap(Vector3 _Pos);
}
