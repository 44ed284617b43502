/*
 * Runs a callback once a real-time delay has passed, then destroys its own game object.
 * DelayAction shows or hides a child button according to the skippable flag, and SkipDelayer stops
 * the wait and runs the callback at once. Unscaled time is used, so the delay still elapses while
 * the time scale is zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;


public class ActionDelay : MonoBehaviour
{
    public Action m_TransitionAction = new Action(() => { return; });

    Button m_SkipButton;


    // ================================================================ ACTIONS

    private void Awake()
    {
        m_SkipButton = GetComponentInChildren<Button>();
    }

    public void DelayAction(float _Delay, Action _Action, bool _IsSkippable)
    {
        m_TransitionAction = _Action;

        m_SkipButton.gameObject.SetActive(_IsSkippable);

        StartCoroutine(ActionDelayRoutine(_Delay, m_TransitionAction));
    }

    public void SkipDelayer()
    {
        // Stopping the coroutine first keeps the timed path from running the callback a second
        // time.
        StopAllCoroutines();
        m_TransitionAction();
        Destroy(gameObject);
    }

    private IEnumerator ActionDelayRoutine(float _Delay, Action _Action)
    {
        bool timeUp = false;
        float delayStart = Time.unscaledTime;

        while (!timeUp)
        {
            float timeSinceStart = Time.unscaledTime - delayStart;
            timeUp = timeSinceStart > _Delay;

            yield return new WaitForSecondsRealtime(Time.unscaledDeltaTime);
        }

        _Action();
        Destroy(gameObject);
        yield return true;
    }
}
