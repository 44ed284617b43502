/*
 * Behaviour state that never moves: DefineDirection always returns a zero vector.
 */
using UnityEngine;

public class StandBy : BehaviourState
{
    #region public methods
    public override Vector2 DefineDirection()
    {
        return Vector2.zero;
    }
    #endregion
}
