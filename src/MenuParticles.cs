/*
 * Plays every child particle system, inactive ones included, in the MAIN_MENU, SHOP and CARREER
 * phases, and stops and clears them in any other phase. The FSM's phase event drives this; it is
 * subscribed in Awake and removed in OnDestroy.
 */
using UnityEngine;

public class MenuParticles : MonoBehaviour
{
	private ParticleSystem[] m_Particles = null;

	void Awake ()
	{
		m_Particles = GetComponentsInChildren<ParticleSystem>(true);
		if(FSMManager.Instance != null)
        {
			FSMManager.Instance.onGamePhaseChanged += OnGamePhaseChanged;
		}
	}

	void OnGamePhaseChanged(GamePhase _GamePhase)
	{
		switch (_GamePhase) {
			case GamePhase.MAIN_MENU:
			case GamePhase.SHOP:
			case GamePhase.CARREER:
				SetParticles(true);
				break;

			default :
				SetParticles(false);
				break;
		}
	}

	void OnDestroy()
	{
		if(FSMManager.Instance != null)
        {
			FSMManager.Instance.onGamePhaseChanged -= OnGamePhaseChanged;
		}
	}

	void SetParticles(bool _Active)
	{
		for (int i = 0; i < m_Particles.Length; i++)
		{
			if(_Active)
				m_Particles[i].Play();
			else
				m_Particles[i].Stop(true,ParticleSystemStopBehavior.StopEmittingAndClear);
		}
	}
}
