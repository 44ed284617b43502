/*
 * Base for input sources: Update calls the subclass's GetInputDirection every frame. Subclasses
 * report through the three events, which start as empty handlers so they can be invoked without
 * listeners.
 */
using UnityEngine;
using UnityEngine.Events;

public abstract class Controller : MonoBehaviour
{
    public UnityAction<Vector2>         OnDirectionReceived = (Vector2 _Direction) => {};
    public UnityAction<Vector2>         OnInputDown         = (Vector2 _ScreenPosition) => {};
    public UnityAction<Vector2>         OnInputUp           = (Vector2 _ScreenPosition) => {};

    protected abstract void GetInputDirection();

    public void Update()
    {
        GetInputDirection();
    }
}
