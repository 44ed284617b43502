/*
 * Holds a bracket tournament's saved state. The current step and an initialized flag are kept in
 * PersistentVariables, and there is one PersistentTeamInfos per entrant. Load must be called
 * before the properties are used, because it creates the variables and the team list.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class TournamentInfos 
{
    public PersistentVariable<int> m_Step;
    PersistentVariable<bool> m_Initialized;
    public List<PersistentTeamInfos> m_Teams;
    public int Step
    {
        get
        {
            return m_Step.Value;
        }
        set
        {
            m_Step.Value = value;
        }
    }

    public bool Initialized
    {
        get
        {
            return m_Initialized.Value;
        }
        set
        {
            m_Initialized.Value = value;
        }
    }

    public void Load(int _TournamentSteps)
    {
        // Entrants double per step, so 4 steps give 2^4 = 16 teams.
        int l_NumberTeams = (int)Mathf.Pow(2, _TournamentSteps);

        m_Initialized = new PersistentVariable<bool>("tournamentInit", false);
        // Defaults to -1 until a tournament has been created.
        m_Step = new PersistentVariable<int>("tournamentStep",-1);
        m_Teams = new List<PersistentTeamInfos>(l_NumberTeams);
        for(int i = 0; i < l_NumberTeams; i++)
        {
            // Each team is built from its list index.
            m_Teams.Add(new PersistentTeamInfos(i));
        }

        // A tournament whose step has reached the step count is marked uninitialized, so the next
        // start creates fresh teams.
        if (Step == _TournamentSteps)
        {
            Initialized = false;
        }
    }

    public void Show()
    {
        Debug.LogError("Tournament step ["+Step+"]");
        for (int i = 0; i < m_Teams.Count; i++)
        {
            Debug.LogError(m_Teams[i]);
        }
    }
}
