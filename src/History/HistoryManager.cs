/*
 * Keeps a bounded list of matches in PlayerPrefs and updates it from game events. On Awake it
 * loads the saved list through the MatchHistory setter, which trims it to the size limit, then
 * subscribes to team creation and game over. Team creation appends a new in-progress match and
 * makes it current, game over records that match's result and scores, and quitting marks an
 * unfinished current match as a forfeit. Each of these steps rewrites the whole saved list.
 */
using UnityEngine;
using UnityEngine.Events;

namespace History
{
    public class HistoryManager : SingletonMB<HistoryManager>
    {
        /// <summary>
        /// Upper bound used by GetHistoryCapacity; with 5, a sixth entry makes the list Overflowed
        /// and the setter drops the oldest one.
        /// </summary>
        [SerializeField] private int m_HistoryMaxLenght = 5;
        
        private string c_MatchHistoryPrefKey = "historySave";
        public  System.Collections.Generic.List<Match>  MatchHistory 
        {
            get => m_MatchHistory;
            set
            {
                m_MatchHistory = value;
                // The oldest entries, from index 0, are dropped until the list is within the limit.
                // Adding through Add bypasses this check, so callers assign the list back after it.
                while (GetHistoryCapacity() == Capacity.Overflowed)
                {
                    m_MatchHistory.RemoveAt(0);
                    SaveMatchHistory(m_MatchHistory);
                }
            }
        }

        [SerializeField] private System.Collections.Generic.List<Match> m_MatchHistory;
        private Match                     m_CurrentMatch;
        private Managers.GameManager      m_GameManager;
        private PlayerManager             m_PlayerManager;
        /// <summary>
        /// Classifies the list size against m_HistoryMaxLenght and checks Empty first, so a limit
        /// of 0 with an empty list reports Empty rather than Full.
        /// </summary>
        public Capacity GetHistoryCapacity()
        {
            if (m_MatchHistory.Count == 0)
            {
                return Capacity.Empty;
            }

            if (m_MatchHistory.Count == m_HistoryMaxLenght)
            {
                return Capacity.Full;
            }

            if(m_MatchHistory.Count > m_HistoryMaxLenght)
            {
                return Capacity.Overflowed;
            }
            return Capacity.StillAvailable;
        }

        private void Awake()
        {
            MatchHistory = LoadMatchHistory();
            m_GameManager = Managers.GameManager.Instance;
            m_PlayerManager = PlayerManager.Instance;
            
            m_PlayerManager.OnTeamCreated += OnTeamCreated;
            m_GameManager.OnGameOver      += OnGameOver;
        }

        private void OnGameOver(GamePhase _GamePhase)
        {
            m_CurrentMatch.AssignMatchResult(_GamePhase,m_GameManager.ScoreTeamA,m_GameManager.ScoreTeamB);
            SaveMatchHistory(MatchHistory);
        }

        private void OnTeamCreated()
        {
            m_CurrentMatch = new Match();
            MatchHistory.Add(m_CurrentMatch);
            // Assigning the list to itself runs the setter, so the oldest match is removed if this
            // addition went past the limit.
            MatchHistory = MatchHistory;
            m_CurrentMatch.AssignMatchEntry(m_PlayerManager.m_TeamAInfos,m_PlayerManager.m_TeamBInfos);
            SaveMatchHistory(MatchHistory);
        }

        /// <summary>
        /// Stores each match as JSON joined by '|', with no separator after the last one; an empty
        /// list saves an empty string.
        /// </summary>
        private void SaveMatchHistory(System.Collections.Generic.List<Match> _MatchHistory)
        {
            string savedData = string.Empty;
            for (int i = 0;i<_MatchHistory.Count;i++)
            {
                savedData += JsonUtility.ToJson(_MatchHistory[i]);
                if (i < _MatchHistory.Count - 1)
                {
                    savedData += "|";
                }
            }
            
            PlayerPrefs.SetString(c_MatchHistoryPrefKey,savedData);
        }

        private System.Collections.Generic.List<Match> LoadMatchHistory()
        {
            System.Collections.Generic.List<Match> matches = new System.Collections.Generic.List<Match>();
            if (!PlayerPrefs.HasKey(c_MatchHistoryPrefKey))
            {
                return matches;
            }

            string savedData = PlayerPrefs.GetString(c_MatchHistoryPrefKey);

            // Splitting on '|' reverses the save format, and any piece that JsonUtility parses to
            // null is skipped.
            string[] individualJson = savedData.Split('|');
            foreach (string json in individualJson)
            {
                Match match =  JsonUtility.FromJson<Match>(json);
                if (match != null)
                {
                    matches.Add(match);
                }
            }
            return matches;
        }

        /// <summary>
        /// Counts only completed matches: three completed with two successes, plus one in progress,
        /// gives 2/3. Forfeits count as completed but not as wins, and with no completed match the
        /// result is 0.
        /// </summary>
        public float GetHistoryWinRate()
        {
            float winRate = 0f;
            if(GetHistoryCapacity() != Capacity.Empty)
            {
                float wins = 0f,completed = 0f;
                for (int k = 0; k < MatchHistory.Count; k++)
                {
                    if (MatchHistory[k].IsCompleted == true)
                    {
                        completed++;
                        if (MatchHistory[k].Result == MatchResult.Success)
                        {
                            wins++;
                        }
                    } 
                }
                winRate = completed > 0f ? wins / completed : 0f;
            }
            return winRate;
        }
        [ContextMenu("Clear History")]
        private void ClearHistory()
        {
            // Only the stored key is deleted; the list already in memory is left as it is.
            PlayerPrefs.DeleteKey(c_MatchHistoryPrefKey);
        }

        private void OnApplicationQuit()
        {
            // Only a match that was started but never got a result is closed here, as a forfeit,
            // so it counts in the win rate's completed total.
            if (m_CurrentMatch!= null && m_CurrentMatch.IsCompleted == false)
            {
                m_CurrentMatch.Result         = MatchResult.Forfeit;
                m_CurrentMatch.IsCompleted    = true;
                SaveMatchHistory(MatchHistory);
            }
        }

    }
}
