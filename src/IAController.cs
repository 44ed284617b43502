/*
 * Drives a Player by AI: each time the base Controller asks for input, a behaviour state machine
 * picks a direction. Initialize must come after Awake, because it hands the Player and the caracs
 * data to the FSM created there. On each query, the current state chooses the next state from the
 * teams, ball possession and behaviour data. The new state then gives a direction, which is kept
 * inside the pitch and passed on to OnDirectionReceived.
 */
using UnityEngine;

public class IAController : Controller
{
	[SerializeField]
	private BehaviourData m_BehaviourData;

	[SerializeField]
	private BehaviourCaracsData m_CaracsData;

	private Player m_Player;

	private Ball m_Ball;

	private BehaviourStateFSM m_BehaviourFSM;

	/// <summary>
	/// Serialized so the name of the current behaviour state shows in the Inspector; it is updated
	/// through the FSM's state-change event.
	/// </summary>
	[SerializeField]
	private string m_CurrentBehaviour;

	private void Awake()
	{
		m_BehaviourFSM = new BehaviourStateFSM();
		m_BehaviourFSM.OnStateChanged += OnBehaviourStateChange;
		m_Player = base.gameObject.GetComponent<Player>();
		m_Ball = Ball.Instance;
	}

	private void OnBehaviourStateChange(BehaviourState _BehaviourState)
	{
		m_CurrentBehaviour = _BehaviourState.ToString();
	}

	public void Initialize(BehaviourCaracsData _CaracsData, BehaviourData _BehaviourData)
	{
		m_BehaviourData = _BehaviourData;
		m_CaracsData = _CaracsData;
		m_BehaviourFSM.Initialize(m_Player, m_CaracsData);
	}

	protected override void GetInputDirection()
	{
		// The state lookup uses the player's team, the ball's team, whether this player holds the
		// ball and the behaviour data.
		BState state = m_BehaviourFSM.State.DefineBehaviourState(m_Player.Team, m_Ball.Team, m_Ball.IsBallHolder(m_Player), m_BehaviourData);
		m_BehaviourFSM.State = m_BehaviourFSM.States[state];
		Vector2 direction = m_BehaviourFSM.State.DefineDirection();
		ClampDirectionInPitch(ref direction);
		OnDirectionReceived(direction);
	}

	/// <summary>
	/// Keeps a 15-unit margin from each pitch edge; the direction's y component is tested against
	/// world z. Only a component that would cross the margin is replaced, with a unit push back
	/// inward. Example: with m_PitchSizeX 50, a player at x 34.5 moving +1 would reach 35.5, which
	/// is past 35, so x becomes -1.
	/// </summary>
	private void ClampDirectionInPitch(ref Vector2 _Direction)
	{
		if (m_Player.transform.position.x + _Direction.x > m_Ball.m_PitchSizeX - 15f)
		{
			_Direction.x = -1f;
		}

		if (m_Player.transform.position.x + _Direction.x < -m_Ball.m_PitchSizeX + 15f)
		{
			_Direction.x = 1f;
		}

		if (m_Player.transform.position.z + _Direction.y > m_Ball.m_PitchSizeZ - 15f)
		{
			_Direction.y = -1f;
		}

		if (m_Player.transform.position.z + _Direction.y < -m_Ball.m_PitchSizeZ + 15f)
		{
			_Direction.y = 1f;
		}
	}
}
