/*
 * Gathers each team's Spawner components from its parent object once in Awake, then hands out the
 * cached arrays by team. Any team other than A receives team B's spawners.
 */
using UnityEngine;

using Managers;

public class TeamSpawnManager : SingletonMB<TeamSpawnManager>
{
    #region Attributes
    [SerializeField]
    private GameObject m_TeamASpawners;
    [SerializeField]
    private GameObject m_TeamBSpawners;
    private Spawner[] m_TeamASpawns;
    private Spawner[] m_TeamBSpawns;
    #endregion

    void Awake()
    {
        m_TeamASpawns = m_TeamASpawners.GetComponentsInChildren<Spawner>();
        m_TeamBSpawns = m_TeamBSpawners.GetComponentsInChildren<Spawner>();
    }
        
    public Spawner[] Spawns(Team _Team)
    {
        if (_Team == Team.A)
        {
            return m_TeamASpawns;
        }
        return m_TeamBSpawns;
    }
}
