using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Registry of the mapped objects with the position each one last reported. Queries compare squared
/// distances against that stored position and never return the object they are told to ignore.
/// </summary>
public class MapManager : SingletonMB<MapManager>
{
    #region Attributes
    private class Entity
    {
        public GameObject m_Object;
        public Vector3 m_Position;
        public int m_Kind;
    }

    /// <summary>
    /// Kept in registration order, so query results come in that order.
    /// </summary>
    private List<Entity> m_Entities = new List<Entity>();
    #endregion

    #region Registration
    /// <summary>
    /// Registering an object again only moves it. _Kind is what the query filters match; -1 as a
    /// filter matches every kind.
    /// </summary>
    public void Register(GameObject _Object, Vector3 _Position, int _Kind = 0)
    {
        Entity _Entity = Find(_Object);
        if (_Entity == null)
        {
            _Entity = new Entity() { m_Object = _Object };
            m_Entities.Add(_Entity);
        }
        _Entity.m_Position = _Position;
        _Entity.m_Kind = _Kind;
    }

    /// <summary>
    /// Objects that are not registered are left out of the map.
    /// </summary>
    public void UpdatePosition(GameObject _Object, Vector3 _Position)
    {
        Entity _Entity = Find(_Object);
        if (_Entity != null)
            _Entity.m_Position = _Position;
    }

    public void Unregister(GameObject _Object)
    {
        m_Entities.RemoveAll(x => x.m_Object == _Object);
    }
    #endregion

    #region Queries
    public bool IsEntityPresent(GameObject _Ignore, Vector3 _Position, float _SqrRadius, int _Filter = -1)
    {
        for (int i = 0; i < m_Entities.Count; i++)
        {
            if (IsMatching(m_Entities[i], _Ignore, _Position, _SqrRadius, _Filter))
                return true;
        }
        return false;
    }

    /// <summary>
    /// The list is cleared first, then filled with the matching objects.
    /// </summary>
    public void FindEntities(GameObject _Ignore, Vector3 _Position, float _SqrRadius, ref List<GameObject> _Result, int _Filter = -1)
    {
        if (_Result == null)
            _Result = new List<GameObject>();
        else
            _Result.Clear();

        for (int i = 0; i < m_Entities.Count; i++)
        {
            if (IsMatching(m_Entities[i], _Ignore, _Position, _SqrRadius, _Filter))
                _Result.Add(m_Entities[i].m_Object);
        }
    }
    #endregion

    #region Private
    private Entity Find(GameObject _Object)
    {
        return m_Entities.Find(x => x.m_Object == _Object);
    }

    /// <summary>
    /// Destroyed objects never match, even before their OnDestroy has unregistered them.
    /// </summary>
    private bool IsMatching(Entity _Entity, GameObject _Ignore, Vector3 _Position, float _SqrRadius, int _Filter)
    {
        if (_Entity.m_Object == null || _Entity.m_Object == _Ignore)
            return false;
        if (_Filter != -1 && _Entity.m_Kind != _Filter)
            return false;
        return (_Entity.m_Position - _Position).sqrMagnitude <= _SqrRadius;
    }
    #endregion
}
