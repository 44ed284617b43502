/*
 * Instantiates one delayer prefab per request under this singleton's transform, starts its
 * countdown, and returns it so the caller can skip it early.
 */
using UnityEngine;
using System;


public class ActionDelayManager : SingletonMB<ActionDelayManager>
{
    [SerializeField] GameObject m_ActionDelayPrefab;

    public ActionDelay DelayAction(float _Delay, Action _Action, bool _IsSkippable = true)
    {
        GameObject delayer = Instantiate(m_ActionDelayPrefab, transform);
        ActionDelay action = delayer.GetComponent<ActionDelay>();
        action.DelayAction(_Delay, _Action, _IsSkippable);

        return action;
    }
}
