/*
 * Supplies random per-team AI data. Each call draws a behaviour or character profile from the
 * RandomTeam configured for team A or team B. Human players always get the single user profile.
 */
using Managers;
using UnityEngine;

public class TeamRandomizer : MonoBehaviour
{
    [SerializeField]
    private CharacterData m_UserCaracs;
    [SerializeField]
    private RandomTeam m_RandomTeamA;
    [SerializeField]
    private RandomTeam m_RandomTeamB;

    /// <summary>
    /// Random.Range with int arguments excludes its upper bound, so any element of the array can be
    /// chosen. Any team other than A uses team B's set.
    /// </summary>
    public BehaviourData DefineIABehaviour(Team _Team)
    {
        if (_Team == Team.A)
        {
            return m_RandomTeamA.m_TeamBehaviours[UnityEngine.Random.Range(0, m_RandomTeamA.m_TeamBehaviours.Length)];
        }
        return m_RandomTeamB.m_TeamBehaviours[UnityEngine.Random.Range(0, m_RandomTeamB.m_TeamBehaviours.Length)];
    }


    public CharacterData DefineCharacterData(Team _Team, PlayerType _PlayerType)
    {
        if (_PlayerType == PlayerType.Human)
        {
            return m_UserCaracs;
        }
        else
        {
            if (_Team == Team.A)
            {
                return m_RandomTeamA.m_TeamCaracs[UnityEngine.Random.Range(0, m_RandomTeamA.m_TeamCaracs.Length)];
            }
            return m_RandomTeamB.m_TeamCaracs[UnityEngine.Random.Range(0, m_RandomTeamB.m_TeamCaracs.Length)];
        }
    }
}
