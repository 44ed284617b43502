/*
 * Applies short jolts to its own transform. Shake moves the position by random offsets, and Wave
 * tilts the rotation back and forth about an axis. Shake and Wave share one coroutine slot, so
 * starting either one stops the running coroutine and uses RestorePose to put back any offset it
 * left. Each loop step applies the offset, holds it until the end of the frame and then removes
 * it, so between frames the pose stays the one other code set.
 */
using UnityEngine;
using System.Collections;

public class ScreenShaker : SingletonMB<ScreenShaker>
{
    private const float c_DefaultShakeIntensity = 0.15f;
    private const float c_DefaultWaveIntensity = 2f;
    private const float c_DefaultDuration = 0.2f;

    private Transform m_Transform;
    private Coroutine m_ShakeCoroutine;
    // The pose to put back when the running shake or wave is stopped while its offset is applied.
    private Vector3? m_RestPosition;
    private Quaternion? m_RestRotation;

    private void Awake()
    {
        m_Transform = this.transform;
    }

    /// <summary>
    /// Puts back the offset that a stopped shake or wave left applied.
    /// </summary>
    private void RestorePose()
    {
        // The ?? keeps the current pose when no offset is outstanding, which is the case when the
        // coroutine stopped after it had already undone its offset.
        m_Transform.position = m_RestPosition ?? m_Transform.position;
        m_Transform.rotation = m_RestRotation ?? m_Transform.rotation;
        m_RestPosition = null;
        m_RestRotation = null;
    }

    public void Shake(bool _FadeOut = false)
    {
        Shake(c_DefaultShakeIntensity, c_DefaultDuration, _FadeOut);
    }

    public void Shake(float _Intensity, float _Duration, bool _FadeOut = false)
    {
        if(m_ShakeCoroutine != null)
        {
            StopCoroutine(m_ShakeCoroutine);
            RestorePose();
        }

        m_ShakeCoroutine = StartCoroutine(ShakeCoroutine(_Intensity, _Duration, _FadeOut));
    }

    private IEnumerator ShakeCoroutine(float _Intensity, float _Duration, bool _FadeOut = false)
    {
        float lElapsedTime = 0f;
        float lIntensity = _Intensity;

        while (lElapsedTime < _Duration)
        {
            // The start position is read again on every step, so movement made by other code
            // between frames is kept.
            Vector3 lStartPos = transform.position;
            m_RestPosition = lStartPos;
            // insideUnitCircle is 2D, so the offset lies in the world x/y plane with a length of
            // at most lIntensity.
            m_Transform.position = lStartPos + (Vector3)Random.insideUnitCircle * lIntensity;
            yield return new WaitForEndOfFrame();

            m_Transform.position = lStartPos;
            m_RestPosition = null;
            yield return null;

            if(_FadeOut)
            {
                // The fade lerps from the already reduced intensity, so the decay compounds: at
                // half the duration, each step halves the intensity.
                lIntensity = Mathf.Lerp(lIntensity, 0f, lElapsedTime / _Duration);
            }

            // Elapsed time is counted in scaled time.
            lElapsedTime += Time.deltaTime;
        }
    }

    public void Wave(bool _FadeOut = true)
    {
        Wave(Vector3.right, c_DefaultWaveIntensity, c_DefaultDuration, _FadeOut);
    }

    public void Wave(Vector3 _Axis, float _Intensity, float _Duration, bool _FadeOut = true)
    {
        if(m_ShakeCoroutine != null)
        {
            StopCoroutine(m_ShakeCoroutine);
            RestorePose();
        }

        m_ShakeCoroutine = StartCoroutine(WaveCoroutine(_Axis, _Intensity, _Duration, _FadeOut));
    }

    private IEnumerator WaveCoroutine(Vector3 _Axis, float _Intensity, float _Duration, bool _FadeOut = true)
    {
        float lElapsedTime = 0f;
        float lIntensity = _Intensity;
        int lDirection = 1;

        while (lElapsedTime < _Duration)
        {
            Quaternion lStartRot = m_Transform.rotation;
            m_RestRotation = lStartRot;
            m_Transform.rotation = lStartRot;
            m_Transform.Rotate(_Axis, lIntensity * lDirection, Space.World);
            yield return new WaitForEndOfFrame();

            m_Transform.rotation = lStartRot;
            m_RestRotation = null;
            yield return null;

            // lStep is the quarter of the duration reached so far. With a 0.2 s duration, 0.12 s
            // elapsed gives 0.12 / 0.05 = 2.4, which floors to step 2.
            int lStep = (int)Mathf.Floor(lElapsedTime / (_Duration / 4f));
            if (_FadeOut)
            {
                // With fade-out, the intensity is first scaled by 1 - 0.25 * lStep and then lerped
                // further toward 0 by how far into the current quarter the time is.
                lIntensity = Mathf.Lerp(Mathf.Lerp(lIntensity, 0f, 0.25f * lStep), 0f, (lElapsedTime - (_Duration / 4f) * lStep) / (_Duration / 4f));
            }

            lElapsedTime += Time.deltaTime;
            // The direction flips on odd quarters: steps 0 and 2 tilt one way, and steps 1 and 3
            // tilt the other.
            lDirection = lStep % 2 != 0 ? -1 : 1;
        }
    }
}
