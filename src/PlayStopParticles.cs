/*
 * Starts an assigned particle system with its children, and stops it by halting emission and
 * clearing live particles.
 */
using UnityEngine;

public class PlayStopParticles : MonoBehaviour {
    public ParticleSystem m_Particles;

    public void Play() {
        m_Particles.Play(true);
    }

    public void Stop() {
        m_Particles.Stop(true, ParticleSystemStopBehavior.StopEmittingAndClear);
    }
}
