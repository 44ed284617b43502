/*
 * Static steering helpers for AI players. They find players near a position through the MapManager
 * singleton, keep only one team, and turn pairs of positions into normalized 2D ground directions.
 * GetPlayersWithinDistanceFromTarget clears and refills two static lists on every call and returns
 * one of them, so that result is overwritten by the next call. The ally and opponent helpers
 * return a fresh list built with FindAll. Directions take the x and z of 3D positions as a
 * Vector2.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class BehaviourMethods
{
    /// <summary>
    /// Reused scratch list for MapManager.FindEntities; it is created on first use and cleared on
    /// later calls.
    /// </summary>
    static List<GameObject> s_SearchBuffer;
    static List<Player> s_Players;

    /// <summary>
    /// Drops y and puts z into the second component, for example (3, 5, 7) gives (3, 7).
    /// </summary>
    public static Vector2 ToVector2(this Vector3 _Origin) => 
        new Vector2(_Origin.x, _Origin.z);

    /// <summary>
    /// Sorts by SqrtDistanceFrom in ascending order and takes the first player, so the sequence
    /// must hold at least one player; indexing an empty list throws.
    /// </summary>
    public static Player GetNearestFromTarget(IEnumerable<Player> _Players, Transform _Target) =>
        _Players.OrderBy(x => x.SqrtDistanceFrom(_Target)).ToList()[0];

    public static Player GetNearestFromTarget(IEnumerable<Player> _Players, Vector3 _TargetPosition) => _Players.OrderBy(x => x.SqrtDistanceFrom(_TargetPosition)).ToList()[0];

    public static List<Player> GetPlayersWithinDistanceFromTarget(Transform _Target, float _SqrtDistance, Transform _ToIgnore) 
    {
        if(s_SearchBuffer == null)
            s_SearchBuffer = new List<GameObject>();
        else
            s_SearchBuffer.Clear();

        if (s_Players == null)
            s_Players = new List<Player>();
        else
            s_Players.Clear();

        // When the map reports nothing in range, the just-cleared list is returned empty and the
        // search is skipped.
        if (!SingletonMB<MapManager>.Instance.IsEntityPresent(_ToIgnore.gameObject, _Target.position, _SqrtDistance, -1))
            return s_Players;
            
        SingletonMB<MapManager>.Instance.FindEntities(_ToIgnore.gameObject, _Target.position, _SqrtDistance, ref s_SearchBuffer, -1);

        for (int i = 0; i < s_SearchBuffer.Count; i++)
            s_Players.Add(s_SearchBuffer[i].GetComponent<Player>());

        return s_Players;
    }
    
    /// <summary>
    /// Filters a given list instead of querying the map; a player at exactly _SqrtDistance is
    /// excluded by the strict comparison.
    /// </summary>
    public static List<Player> GetPlayersWithinDistanceFromTarget(List<Player> _OpponentPlayers, Transform _Target, float _SqrtDistance) =>
        _OpponentPlayers.FindAll(x => x.SqrtDistanceFrom(_Target) < _SqrtDistance);

    public static List<Player> GetOpponentsWithinDistanceFromTarget(Player _Player, float _SqDetectionDistance) 
    {
        List<Player> _AllPlayers = GetPlayersWithinDistanceFromTarget(_Player.transform, _SqDetectionDistance, _Player.transform);
        // RemovePlayersFromTeam keeps the team opposite the one passed in, so passing the player's
        // own team leaves only opponents.
        return RemovePlayersFromTeam(_Player.Team, _AllPlayers);
    }

    public static List<Player> GetAlliesWithinDistanceFromTarget(Player _Player, float _SqDetectionDistance)
    {
        List<Player> _AllPlayers = GetPlayersWithinDistanceFromTarget(_Player.transform, _SqDetectionDistance, _Player.transform);
        // Passing the opposite team keeps the player's own team. For a Team.A player, Team.B is
        // passed and only Team.A entries remain.
        return RemovePlayersFromTeam(_Player.Team == Team.A ? Team.B : Team.A, _AllPlayers);
    }

    public static Vector3 GetNearestTouchdownPosition(Player _Player, Ball _Ball)
    {
        float _LimitFromTouchDownLine = Constants.MoveSystem.c_TouchDownOffset;
        // Team A aims beyond the positive Z edge and Team B beyond the negative one. With a pitch
        // size of 50 and an offset of 2, A gets z = 52 and B gets z = -52.
        float _TouchDownZ = _Player.Team == Team.A ? _Ball.m_PitchSizeZ + _LimitFromTouchDownLine : -_Ball.m_PitchSizeZ - _LimitFromTouchDownLine;
        // Keeps the player's current x with y = 0, so the target lies straight ahead along z.
        return new Vector3(_Player.transform.position.x, 0, _TouchDownZ);
    }

    /// <summary>
    /// Vector from player to target, normalized; Unity returns a zero vector when the two positions
    /// coincide.
    /// </summary>
    public static Vector2 PlayerMoveTowardsTarget(Player _Player, Transform _Target) => 
        (_Target.transform.position.Flat() - _Player.transform.position.Flat()).normalized.ToVector2();

    public static Vector2 PlayerMoveTowardsTarget(Player _Player, Vector3 _Target) =>
        (_Target.Flat()- _Player.transform.position.Flat()).normalized.ToVector2();

    /// <summary>
    /// Same as PlayerMoveTowardsTarget with the subtraction reversed, pointing away from the
    /// target.
    /// </summary>
    public static Vector2 PlayerAvoidTarget(Player _Player, Transform _Target) =>
        (_Player.transform.position.Flat() - _Target.transform.position.Flat()).normalized.ToVector2();

    public static Vector2 PlayerAvoidTarget(Player _Player, Vector3 _Target) =>
        (_Player.transform.position.Flat() - _Target.Flat()).normalized.ToVector2();

    public static Vector2 SeparationDirection(Player _Player)
    {
        Vector2 _Direction = Vector2.zero;
        List<Player> _PlayersInCloseRange = GetAlliesWithinDistanceFromTarget(_Player, Constants.MoveSystem.c_SqrtDistanceSeparation);

        // Adds one unit push away from each nearby ally, then averages the pushes.
        for (int i = _PlayersInCloseRange.Count - 1; i >= 0; i--)
            _Direction += PlayerAvoidTarget(_Player, _PlayersInCloseRange[i].transform);
        
        // The check skips dividing by zero when no ally is close, leaving a zero vector.
        if(_PlayersInCloseRange.Count > 0)
            _Direction /= _PlayersInCloseRange.Count;
        
        return _Direction;
    }

    public static Vector2 AverageDirection(params Vector2[] _Directions)
    {
        Vector2 _Average = Vector2.zero;

        for (int i = _Directions.Length - 1; i >= 0; i--)
            _Average += _Directions[i];

        // Plain mean with no renormalization, and callers must pass at least one direction. For
        // example, (1, 0) and (0, 1) give (0.5, 0.5).
        return _Average / _Directions.Length;
    }

    public static List<Player> RemovePlayersFromTeam( Team _Team, List<Player> _Players)
    {
        Team _OppositeTeam = _Team == Team.A ? Team.B : Team.A;
        // Keeps the players whose team is opposite _Team; a player whose team is _Team itself is
        // removed.
        return _Players.FindAll(x => x.Team == _OppositeTeam);
    }

    public static List<Player> FilterFrontOpponents(List<Player> _Players, Player _Target)
    {
        List<Player> _PlayersInFront = new List<Player>();

        for (int i = 0; i < _Players.Count; i++)
        {
            Vector3 _Direction = (_Players[i].transform.position.Flat() - _Target.transform.position.Flat()).normalized;
            // A positive dot product means the player lies within 90 degrees of the target's
            // forward; a player exactly to the side is not counted.
            bool _IsPlayerInFrontOfTarget = Vector3.Dot(_Target.transform.forward, _Direction) > 0;

            if (_IsPlayerInFrontOfTarget)
                _PlayersInFront.Add(_Players[i]);
        }

        return _PlayersInFront;
    }

}
