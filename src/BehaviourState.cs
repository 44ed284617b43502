/*
 * Abstract base for AI movement states. Subclasses supply DefineDirection, and
 * DefineBehaviourState picks which BState to use from who holds the ball.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class BehaviourState
{
    protected List<Player> m_AllyPlayers;

    public void SetAllyPlayers(List<Player> _AllyPlayers) => m_AllyPlayers = _AllyPlayers;

    public abstract Vector2 DefineDirection();

    public BState DefineBehaviourState(Team _PlayerTeam, Team _BallTeam, bool _IsHolder, BehaviourData _Data)
    {
        // No owning team gives neutral; own team gives holder or support depending on _IsHolder;
        // any other team gives defence.
        if (_BallTeam == Team.None)
            return _Data.m_NeutralBehaviour;

        if (_BallTeam == _PlayerTeam)
        {
            if (_IsHolder)
                return _Data.m_BallHolderBehaviour;

            return _Data.m_SupportHolderBehaviour;
        }

        return _Data.m_DefenceBehaviour;
    }
}
