/*
 * Plays a hand-gesture animation as a tutorial at kickoff until the player has touched the screen
 * and enough time has passed. Each KICKOFF before the tutorial ends plays "In", restarts the timer
 * and activates the object; any other phase deactivates it. Once a touch has been seen and more
 * than m_StayActiveDuration seconds have passed, "Out" plays and the tutorial is marked over for
 * good.
 */
using UnityEngine;

public class HandsLoop : MonoBehaviour
{
	private FSMManager m_FsmManager;

	[SerializeField]
	private Animator m_Animator;

	[SerializeField]
	private float m_StayActiveDuration = 2f;

	private bool m_PlayerFirstTouch;

	private float m_StartGameTimer;

	private bool tutorialOver;

	/// <summary>
	/// With the default of 2, the end becomes ready once more than 2 seconds have passed since the
	/// last kickoff start.
	/// </summary>
	private bool IsEndTutoReady => Time.time - m_StartGameTimer > m_StayActiveDuration;

	private void Awake()
	{
		m_FsmManager = FSMManager.Instance;
		m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
	}

	private void OnGamePhaseChanged(GamePhase _Gamephase)
	{
		if (_Gamephase == GamePhase.KICKOFF && !tutorialOver)
		{
			m_Animator.Play("In");
			m_StartGameTimer = Time.time;
			base.gameObject.SetActive(value: true);
		}
		else
		{
			base.gameObject.SetActive(value: false);
		}
	}

	private void Update()
	{
		if (m_FsmManager.currentPhase != GamePhase.KICKOFF)
		{
			return;
		}

		// This flag is never reset, so a touch during an earlier kickoff still counts.
		if (Input.GetMouseButton(0) && !m_PlayerFirstTouch)
		{
			m_PlayerFirstTouch = true;
		}


		if (IsEndTutoReady && m_PlayerFirstTouch)

		{

			tutorialOver = true;
			m_Animator.Play("Out");
		}
	}
}
