/*
 * Holds one BehaviourState per BState and the player's current state, and raises OnStateChanged
 * when the state changes. The constructor fills every key, but only StandBy gets an instance.
 * Initialize must run before the other states are used: it builds them with the player, the
 * opponent list from PlayerManager and tuning data, then hands the same teammate list to every
 * state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

public class BehaviourStateFSM
{
    public Dictionary<BState, BehaviourState> States;
    public UnityAction<BehaviourState> OnStateChanged;

    BehaviourState m_CurrentState;

    public BehaviourStateFSM()
    {
        States = new Dictionary<BState, BehaviourState> 
        {
            { BState.StandBy, new StandBy() },
            { BState.BumpNearestToBall, null },
            { BState.PredictRushBallHolder, null },
            { BState.DodgeNearestToSelf, null },
            { BState.StraightToTouchdown, null },
            { BState.StraightToBall, null },
            { BState.DefendTouchDown, null },
            { BState.DefendBallHolder, null },
            { BState.OrbitingBallHolder, null },
        };

        // Starts as a no-op delegate so Invoke works with no subscribers.
        OnStateChanged = (BehaviourState _State) => { };
        
        // A StandBy instance separate from the one stored under BState.StandBy.
        m_CurrentState = new StandBy();
    }

    public void Initialize(Player _Player, BehaviourCaracsData _CaracsData)
    {
        PlayerManager _PlayerManager = SingletonMB<PlayerManager>.Instance;
        List<Player> _TeammatePlayers = _PlayerManager.GetPlayersFrom(_Player.Team);
        List<Player> _OpponentPlayers = _PlayerManager.GetPlayersFrom(_Player.Team == Team.A ? Team.B : Team.A);

        States[BState.BumpNearestToBall] = new BumpNearestToBall(_Player, _OpponentPlayers, _CaracsData.m_BumpNearestToBall);
        States[BState.PredictRushBallHolder] = new PredictRushBallHolder(_Player, _CaracsData.m_PredictRushBallHolder);
        States[BState.DodgeNearestToSelf] = new DodgeNearestToSelf(_Player, _CaracsData.m_DodgeNearestToSelf);
        States[BState.StraightToBall] = new StraightToBall(_Player, _CaracsData.m_StraightToBall);
        States[BState.StraightToTouchdown] = new StraightToTouchdown(_Player);
        States[BState.DefendTouchDown] = new DefendTouchDown(_Player, _CaracsData.m_DefendTouchDown);
        States[BState.DefendBallHolder] = new DefendBallHolder(_Player);
        States[BState.OrbitingBallHolder] = new OrbitBallHolder(_Player, _OpponentPlayers);
        
        // At this point all nine entries are non-null, and each one receives the same teammate
        // list object.
        for (int i = 0; i < States.Count; i++)
        {
            States.ElementAt(i).Value.SetAllyPlayers(_TeammatePlayers);
        }
    }

    public BehaviourState State
    {
        get => m_CurrentState;
        set 
        {
            // The event fires before the assignment, so a handler that reads State still sees the
            // previous state. Assigning the current state again raises nothing.
            if (value != m_CurrentState)
                OnStateChanged.Invoke(value);

            m_CurrentState = value;
        }
    }
}
