/*
 * Holds a UI Image outline whose fill a coroutine runs down from 1 toward 0 over a duration, using
 * unscaled time so time-scale changes do not affect it. Both public methods stop every coroutine
 * on this component.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class RVButton : MonoBehaviour
{
    public Image m_Outline;

    private Coroutine m_CountdownCo;

    public void StopCountdownAnimation()
    {
        StopAllCoroutines();
    }

    public void StartCountDownAnimation()
    {
        StopAllCoroutines();
    }


    private IEnumerator CountdownAnimation(float _Duration)
    {
        float lTime = 0f;

        while (lTime < _Duration)
        {
            m_Outline.fillAmount = 1f - (lTime / _Duration);
            lTime += Time.unscaledDeltaTime;

            yield return null;
        }
    }

}
