/*
 * Points a player straight at its scoring line while keeping its current x, so it runs parallel to
 * the z axis.
 */
using UnityEngine;

public class StraightToTouchdown : BehaviourState
{
	#region Fields
	private Player m_Player;
	private Ball m_Ball;
	private float m_TouchDownOffset = Constants.MoveSystem.c_TouchDownOffset;
    #endregion

    #region Constructor
	public StraightToTouchdown(Player _Player)
	{
		m_Player = _Player;
		m_Ball = SingletonMB<Ball>.Instance;
	}
    #endregion

    #region public methods
	public override Vector2 DefineDirection()
	{
		Vector3 _Direction =  (TouchDownPosition(m_Player.Team) - m_Player.transform.position).normalized;
        // World x and z become the 2D x and y. The y part is dropped after normalizing, so a
        // player above the ground yields a vector shorter than 1.
        return new Vector2(_Direction.x, _Direction.z);
    }
    #endregion

    #region private methods
    private Vector3 TouchDownPosition(Team _Team) {
		// Team A aims at pitch size plus offset on positive z, and any other team at the mirrored
		// negative value. With a size of 50 and an offset of 5, that gives 55 or -55.
		float _TouchDownZ = m_Player.Team == Team.A ? m_Ball.m_PitchSizeZ + m_TouchDownOffset : -m_Ball.m_PitchSizeZ - m_TouchDownOffset;
        return new Vector3(m_Player.transform.position.x, 0, _TouchDownZ);
    }
    #endregion
}
