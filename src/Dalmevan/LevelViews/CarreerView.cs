/*
 * Builds the career screen: when the phase becomes CARREER it writes the user's name and creates
 * one StatItem row per statistic under m_StatList, and for any other phase it hides the screen and
 * destroys those rows. The player's cohort id decides whether the rows use match-based or
 * round-based counters from GameTracker. m_Stats holds every row that AddStat creates, so
 * ClearStatList can destroy exactly those. Each Show adds a fresh set of rows, so rows stay unique
 * only if Hide runs between two Show calls. The buttons and the name field only change phases or
 * write to UserInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
    public class CarreerView : View<CarreerView>
    {
        [Header("Name")]
        [SerializeField]
        private Text m_UserName = null;

        [Header("Carreer Stats")]
        [SerializeField]
        private GameObject m_StatList = null;
        [SerializeField]
        private GameObject m_StatPrefab = null;
        [SerializeField]
        private List<StatItem> m_Stats = null;

        /// <summary>
        /// Cached from the GameTracker singleton in Awake; Show reads every counter from it.
        /// </summary>
        private GameTracker m_GameTracker = null;

        protected override void Awake()
        {
            base.Awake();
            m_Stats = new List<StatItem>();
            m_GameTracker = GameTracker.Instance;
        }

        public void OnContinueButton()
        {
            m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
        }

        /// <summary>
        /// Passes through MAIN_MENU before GAME, so the phase manager gets the main-menu change
        /// first instead of going straight from the career phase to the game.
        /// </summary>
        public void OnStartButton()
        {
            m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
            m_FsmManager.ChangePhase(GamePhase.GAME);
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.CARREER)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public override void Hide()
        {
            // Rows are destroyed before the base view hides, so the next Show starts from an empty
            // list.
            ClearStatList();
            base.Hide();
        }


        public override void Show()
        {
            base.Show();
            m_UserName.text = UserInfo.Instance.Name;


            // The two named cohorts get match totals and per-match averages, seven rows in all.
            // Every other id, including an unknown one, gets the round-based counters plus a
            // total-tackles row, eight rows in all.
            string playerCohortId= VoodooSauce.GetPlayerCohort();
            switch (playerCohortId)
            {
                case "With_AB_FourQuarters40s":
                case "With_AB_Tournament60s":
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.MatchPlayed), m_GameTracker.NbMatchPlayed);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbWin), m_GameTracker.NbMatchVictory);
                    // This label is a fixed literal rather than a RunTimeLocalization lookup, so
                    // it stays the same in every language.
                    AddStat("获胜率%", m_GameTracker.MatchWinRate);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.BestWinStreak), m_GameTracker.NbBestMatchWinStreak);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbTouchDown), m_GameTracker.NbTouchdowns);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbTouchDownPerMatch), m_GameTracker.NbTouchdownPerMatch);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbTacklePerMatch), m_GameTracker.NbTacklePerMatch);
                    break;
                default:
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.MatchPlayed), m_GameTracker.NbRoundPlayed);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbWin), m_GameTracker.NbRoundVictory);
                    AddStat("获胜率%", m_GameTracker.RoundWinRate);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.BestWinStreak), m_GameTracker.NbBestRoundWinStreak);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbTouchDown), m_GameTracker.NbTouchdowns);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbTouchDownPerMatch), m_GameTracker.NbTouchdownPerRound);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbTackle), m_GameTracker.NbTackles);
                    AddStat(RunTimeLocalization.GetStatistic(StatisticType.NbTacklePerMatch), m_GameTracker.NbTacklePerRound);
                    break;
            }
        }

        private void ClearStatList()
        {
            // Loops over an array copy so the loop does not read the list while rows are
            // destroyed. Unity delays the actual destruction until the end of the frame.
            foreach (StatItem t_Stat in m_Stats.ToArray())
            {
                Destroy(t_Stat.gameObject);
            }

            m_Stats = new List<StatItem>();
        }

        /// <summary>
        /// Creates the prefab as a child of m_StatList, sets its name and value, and records it for
        /// ClearStatList. The prefab must carry a StatItem component.
        /// </summary>
        private void AddStat(string _StatName, int _Value)
        {
            StatItem t_NewStat = Instantiate(m_StatPrefab, m_StatList.transform).GetComponent<StatItem>();
            t_NewStat.Name = _StatName;
            t_NewStat.SetValue(_Value);
            m_Stats.Add(t_NewStat);
        }

        /// <summary>
        /// Same steps as the int overload, but it calls SetValue(float); the code uses it for the
        /// win rates and the per-match or per-round averages.
        /// </summary>
        private void AddStat(string _StatName, float _Value)
        {
            StatItem t_NewStat = Instantiate(m_StatPrefab, m_StatList.transform).GetComponent<StatItem>();
            t_NewStat.Name = _StatName;
            t_NewStat.SetValue(_Value);
            m_Stats.Add(t_NewStat);
        }

        /// <summary>
        /// Writes the edited name straight to UserInfo, where Show reads it the next time the
        /// screen opens.
        /// </summary>
        public void OnNameChanged(string _Name)
        {
            UserInfo.Instance.Name = _Name;
        }
    }
}
