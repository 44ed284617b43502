/*
 * Gathers every particle system in its hierarchy, stops and clears them all whenever the game
 * phase changes, and offers Play from the inspector context menu.
 */
using UnityEngine;

public class ParticuleSystemController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem[] particules;

    void Awake()
    {
        // Overrides any inspector-assigned array and includes systems on this object itself.
        particules = GetComponentsInChildren<ParticleSystem>();
        SingletonMB<FSMManager>.Instance.onGamePhaseChanged += OnGamePhaseChanged;
    }

    void OnDestroy()
    {
        // Guards the unsubscribe for when no FSMManager instance exists.
        if(SingletonMB<FSMManager>.Instance != null)
        {
            SingletonMB<FSMManager>.Instance.onGamePhaseChanged -= OnGamePhaseChanged;
        }
    }
    private void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        Stop();
    }

    [ContextMenu("Play")]
    public void Play()
    {
        for (int i = 0; i < particules.Length; i++)
        {
            particules[i].Play();
        }
    }

    public void Stop()
    {
        for (int i = 0; i < particules.Length; i++)
        {
            // Also stops children and clears live particles immediately.
            particules[i].Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
        }
    }
}
