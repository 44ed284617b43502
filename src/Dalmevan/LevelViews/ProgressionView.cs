/*
 * Runs the in-match display. During KICKOFF it shows itself, refreshes the mode text and colours
 * each team's score background with its dark colour; in any other phase it hides. Public setters
 * update scores, banners, the clock and debug text. SetProgression formats the time value and, at
 * 30, 10 and 1 to 5, plays the bounce and alert animations and resizes the countdown. The pause
 * handlers stop Time.timeScale while the pause panel is open and restore it when the game resumes
 * or scene 1 is loaded.
 */
using UnityEngine;
using TMPro;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
    public class ProgressionView : View<ProgressionView>
    {
        public TextMeshProUGUI m_Time;

        public TextMeshProUGUI m_GameModeText;

        [Header("Team A")]
        public TextMeshProUGUI m_NameTeamA;
        public TextMeshProUGUI m_ScoreTeamA;
        public Image m_ScoreBackgroundTeamA;
        public Image m_RankTeamA;

        [Header("Team B")]
        public TextMeshProUGUI m_NameTeamB;
        public TextMeshProUGUI m_ScoreTeamB;
        public Image m_ScoreBackgroundTeamB;
        public Image m_RankTeamB;

        [Header("Countdown")]
        [SerializeField]
        private Animator m_TimeAnimator = null;
        [SerializeField]
        private Animator m_TimeAlertAnimator = null;
        [SerializeField]
        private TextMeshProUGUI m_CountDown = null;
        [SerializeField]
        private TextMeshProUGUI m_CountDownTxt = null;

        private PlayerManager m_PlayerManager;
        private GameModeManager m_GameModeManager;
        private Managers.GameManager m_GameManager;

        [Header("Debug Info")]
        [SerializeField]
        private bool m_IsDebugInfoDisplayed = false;
        [SerializeField]
        private Text m_IaLevel = null;
        [SerializeField]
        private Text m_UserLevel = null;

        public GameObject pausePanel;
        /// <summary>
        /// Extra team-B label that DisplayBanner fills with a randomly picked name, separate from
        /// m_NameTeamB.
        /// </summary>
        public Text nameB;

        protected override void Awake()
        {
            base.Awake();

            m_PlayerManager = PlayerManager.Instance;
            m_GameModeManager = GameModeManager.Instance;
            m_GameManager = Managers.GameManager.Instance;
        }

        /// <summary>
        /// Any team other than A, not only B, writes to team B's score text.
        /// </summary>
        public void SetTeamScore(Team _Team, int _Score)
        {
            if (_Team == Team.A)
            {
                m_ScoreTeamA.text = _Score.ToString();
            }
            else
            {
                m_ScoreTeamB.text = _Score.ToString();
            }
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.KICKOFF)
            {
                Show();
            }
            else
            {
                Hide();
            }
        }

        public override void Show()
        {
            base.Show();

            UpdateGameModeText();
            // Uses managers cached in Awake, so Show needs Awake to have run and both team infos
            // in PlayerManager to be set.
            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAInfos.ColorData.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBInfos.ColorData.m_TeamDarkColor);
        }

        public void DisplayBanner(Team _Team, Sprite _Rank, string _Name)
        {
            if (_Team == Team.A)
            {
                m_NameTeamA.text = _Name;
                m_RankTeamA.sprite = _Rank;
            }
            else if (_Team == Team.B)
            {
                m_NameTeamB.text = _Name;
                // Random.Range with int arguments leaves out the upper bound, so the result is 1
                // to 15 and each case can be reached; the default branch never runs.
                switch (Random.Range(1, 16))
                {
                    case 1:
                        nameB.text = "疯狂撞击队";
                        break;
                    case 2:
                        nameB.text = "撞来撞去队";
                        break;
                    case 3:
                        nameB.text = "我骨头超硬队";
                        break;
                    case 4:
                        nameB.text = "沙漠绿洲队";
                        break;
                    case 5:
                        nameB.text = "霸气大猛男队";
                        break;
                    case 6:
                        nameB.text = "想不到名字队";
                        break;
                    case 7:
                        nameB.text = "优哉游哉队";
                        break;
                    case 8:
                        nameB.text = "你说的都队";
                        break;
                    case 9:
                        nameB.text = "老板不给起英文队";
                        break;
                    case 10:
                        nameB.text = "赢了这场回老家队";
                        break;
                    case 11:
                        nameB.text = "无敌喷射队";
                        break;
                    case 12:
                        nameB.text = "地鼠鼹鼠搞不清队";
                        break;
                    case 13:
                        nameB.text = "大头队";
                        break;
                    case 14:
                        nameB.text = "冲锋队";
                        break;
                    case 15:
                        nameB.text = "胖胖独家赞助队";
                        break;
                    default:
                        break;
                }
                m_RankTeamB.sprite = _Rank;
            }
        }

        /// <summary>
        /// Writes the team name only when the debug flag is set; otherwise it clears the text so an
        /// old value does not stay on screen.
        /// </summary>
        public void DisplayDebugInfo(TeamData _TeamData)
        {
            if (m_IsDebugInfoDisplayed)
            {
                m_IaLevel.text = _TeamData.m_TeamName;
            }
            else
            {
                m_IaLevel.text = string.Empty;
            }
        }

        public void DisplayUserLevel()
        {
            UserSkillTracker userSkillTracker = UserSkillTracker.Instance;
            int level = userSkillTracker.SkillLevel;
            int point = userSkillTracker.SkillPoint;
            int point_per_level = 4;
            // For example, level 3 with 2 points shows "3,2/4". The 4 is a fixed constant in this
            // method, not a value read from the tracker.
            string displayText = level.ToString() + "," + point.ToString() + "/" + point_per_level.ToString();//显示等级

            if (m_IsDebugInfoDisplayed)
            {

                m_UserLevel.text = displayText;
            }
            else
            {
                m_UserLevel.text = string.Empty;
            }
        }

        public void UpdateGameModeText()
        {
            m_GameModeText.text = m_GameModeManager.GameMode.GetCurrentStateText();
        }

        public void SetProgression(int _Time, bool _IsGoldenGoal)
        {
            // Touchdown-streak mode shows no clock, so the time text is blanked and no countdown
            // effects play.
            if (m_GameModeManager.CurrentModeType == EGameMode.TOUCHDOWN_STREAK)
            {
                m_Time.text = string.Empty;
                return;
            }

            // In golden goal the text is "+" followed by ToMinutes(_Time), and the method returns
            // before the countdown, so no alert plays then.
            string t_TimeText = _IsGoldenGoal ? "+" : string.Empty;
            t_TimeText += ToMinutes(_Time);

            m_Time.text = t_TimeText;

            if (_IsGoldenGoal)
            {
                return;
            }

            // Alerts fire only on these exact values. A tick that skips one, for example going
            // from 11 to 9, never triggers the alert for 10.
            if (_Time == 1 || _Time == 2 || _Time == 3 || _Time == 4 || _Time == 5 || _Time == 10 || _Time == 30)
            {
                m_TimeAnimator.Play("Bounce");
                m_TimeAlertAnimator.Play("Display");
                SetCountDown(_Time);
            }
        }

        private void SetCountDown(int _Time)
        {
            m_CountDown.text = _Time.ToString();

            // At 30 and 10 the number is drawn at 2.5x scale with the extra caption shown; for 1
            // to 5 it is drawn at 3.5x with the caption hidden.
            if (_Time == 10 || _Time == 30)
            {
                m_CountDown.transform.localScale = Vector3.one * 2.5f;
                m_CountDownTxt.gameObject.SetActive(true);
            }
            else
            {
                m_CountDown.transform.localScale = Vector3.one * 3.5f;
                m_CountDownTxt.gameObject.SetActive(false);
            }
        }

        public void SetTeamColorTo(Team _Team, Color _Color)
        {
            if (_Team == Team.A)
            {
                m_ScoreBackgroundTeamA.color = _Color;
            }
            else if (_Team == Team.B)
            {
                m_ScoreBackgroundTeamB.color = _Color;
            }
        }

        #region UI接口
        /// <summary>
        /// Setting timeScale to 0 stops everything driven by scaled time; OnReturnGame or
        /// OnReturnMainSecen must set it back to 1.
        /// </summary>
        public void OnPauseBut()
        {
            if (MyselfAdsManager.instance.isAds_GG2)
            {
                MyselfAdsManager.instance.CommonAdsShow();
            }

            pausePanel.SetActive(true);
            Time.timeScale = 0;
            ADManager._instance.showInsert();
        }

        public void OnReturnGame()
        {
            pausePanel.SetActive(false);
            Time.timeScale = 1;
        }

        /// <summary>
        /// Loads build-index scene 1 and resets timeScale in the same call. LoadScene finishes
        /// loading on the next frame, so the reset is in place before the new scene runs.
        /// </summary>
        public void OnReturnMainSecen()
        {
            pausePanel.SetActive(false);
            SceneManager.LoadScene(1);
            Time.timeScale = 1;
        }
        #endregion
    }
}
