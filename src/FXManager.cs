/*
 * Controls global time scaling and shockwave effects. A phase change cancels any running
 * slow-motion coroutine and sets Time.timeScale for that phase. A human player's shockwave
 * triggers a brief slow-motion that ramps back to normal. fixedDeltaTime is kept at 0.02 divided
 * by timeScale, so physics stays near 50 steps per real second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FXManager : SingletonMB<FXManager>
{
    #region Editor

    [Header("FX Prefabs")]
    [SerializeField]
    private GameObject m_FxShockWavePrefab;
    private Ball m_Ball;
    private FSMManager m_FsmManager;
    
    #endregion

    #region UnityMethods
    
    private void Awake()
    {
        m_Ball = SingletonMB<Ball>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
    }

    #endregion

    #region EventHandler

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        // Stops a running ramp so it cannot overwrite this phase's time scale.
        StopAllCoroutines();

        switch (_Gamephase)
        {
            case GamePhase.MAIN_MENU:
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02f;
                break;
            case GamePhase.KICKOFF:
                Time.timeScale = 1;
                Time.fixedDeltaTime = 0.02f;
                break;
            case GamePhase.SUCCESS:
                // Freezes scaled time, while unscaled time keeps running.
                Time.timeScale = 0f;
                Time.fixedDeltaTime = 0.02f;
                break;
            case GamePhase.FAILURE:
                Time.timeScale = 0f;
                Time.fixedDeltaTime = 0.02f;
                break;
            case GamePhase.TOUCHDOWN:
                // Slow-motion pace shared by TOUCHDOWN, OVERTIME, GAME_MODE_BREAK and ENDTIME.
                Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
                Time.fixedDeltaTime = 0.02f / Time.timeScale;
                break;
            case GamePhase.OVERTIME:
            case GamePhase.GAME_MODE_BREAK:
                Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
                Time.fixedDeltaTime = 0.02f / Time.timeScale;
                break;
            case GamePhase.EXTRATIME:
                Time.timeScale = 0f;
                Time.fixedDeltaTime = 0.02f;
                break;
            case GamePhase.ENDTIME:
                Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
                Time.fixedDeltaTime = 0.02f / Time.timeScale;
                break;
        }

        // Re-derives the step for any positive scale, including phases the switch skips. Zero is
        // excluded to avoid dividing by it. A scale of 0.5 gives 0.04.
        if (Time.timeScale > 0f)
            Time.fixedDeltaTime = 0.02f / Time.timeScale;
    }

    #endregion

    #region Mehods

    public void ShockWave(Transform _Target, float _Radius, PlayerType _PlayerType)
    {
        Instantiate(m_FxShockWavePrefab, _Target.transform.position, Quaternion.identity);

        // Only human players slow time; other shockwaves just spawn the prefab.
        if (_PlayerType == PlayerType.Human)
            SlowTime(0.2f);
    }

    public void SlowTime(float _Duration)
    {
        // A new call restarts the ramp instead of stacking ramps.
        StopAllCoroutines();
        StartCoroutine(SlowTimeFlow(_Duration));
    }

    public IEnumerator SlowTimeFlow (float _Duration)
    { 
        Time.timeScale = Constants.Camera.SlowMotion.c_SpeedTime;
        Time.fixedDeltaTime = 0.02f / Time.timeScale;

        while (Time.timeScale < 1)
        {
            // Adds 0.1 per step. Starting from 0.5, it takes about five steps of _Duration/10
            // each.
            Time.timeScale += 0.1f;
            Time.fixedDeltaTime = 0.02f / Time.timeScale;
            // Real-time wait, so the ramp advances even while time is slowed.
            yield return new WaitForSecondsRealtime(_Duration / 10);
        }

        // Snaps to exactly 1, because float steps may overshoot.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        yield return null;
    }
    #endregion
}
