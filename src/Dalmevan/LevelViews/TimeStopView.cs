/*
 * Banner for stoppages in a match. Each time-stop phase sets the localized title, its title sprite
 * and aspect ratio, and shows both team scores and the remaining time. EXTRATIME instead shows the
 * rewarded-video buttons with a countdown and an empty title. The buttons lead out three ways: the
 * RV continue ends the game through GameManager.GameOver, ContinueButton hides the view and loads
 * the game-over flow, and ContinueToDefeat switches to FAILURE, refreshes XP and invokes
 * OnGameOver.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Dalmevan.LevelViews
{
    public class TimeStopView : View<TimeStopView>
    {
        /// <summary>
        /// Width-to-height ratios set on the title image's AspectRatioFitter. The touchdown value
        /// is also used for the time-up sprite.
        /// </summary>
        const float c_aspectRatioTouchdown = 3.786977f;
        const float c_aspectRatioOvertime = 1.351499f;
        AspectRatioFitter m_RatioFitter;

        [Header("Buttons")]
        public GameObject m_RvContinueBtn;
        public GameObject m_RvAnimBtn;
        RVButton m_RV;

        [Header("TEAM A")]
        public TextMeshProUGUI m_ScoreTeamA;
        public Image m_ScoreBackgroundTeamA;
        [Header("TEAM B")]
        public TextMeshProUGUI m_ScoreTeamB;
        public Image m_ScoreBackgroundTeamB;
        [Header("TIME")]
        public TextMeshProUGUI m_ScoreTime;

        [Header("TITLE")]
        public TextMeshProUGUI m_TitleTxt;
        public Image m_TitleImg;
        /// <summary>
        /// Indexed 0 for touchdown, 1 for overtime and 2 for time-up, so at least three sprites are
        /// needed.
        /// </summary>
        public Sprite[] m_TitleImages;

        Managers.GameManager m_GameManager;
        PlayerManager m_PlayerManager;
        public  GameObject zheImage;
        public GameObject successView;
        public GameObject rankingView;
        protected override void Awake()
        {
            base.Awake();
            m_RatioFitter = m_TitleImg.gameObject.GetComponent<AspectRatioFitter>();
            m_GameManager = SingletonMB<Managers.GameManager>.Instance;
            m_PlayerManager = SingletonMB<PlayerManager>.Instance;
            // m_RV comes from the animated RV button object, and the countdown start and stop
            // calls below depend on it.
            m_RV = m_RvAnimBtn.GetComponent<RVButton>();
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            switch (_Gamephase)
            {
                case GamePhase.TOUCHDOWN:
                    Show(RunTimeLocalization.GetTranslation("UI_TimeStop_Touchdown"));
                    m_TitleImg.sprite = m_TitleImages[0];
                    m_RatioFitter.aspectRatio = c_aspectRatioTouchdown;
                    break;
                case GamePhase.OVERTIME:
                    Show(RunTimeLocalization.GetTranslation("UI_TimeStop_OverTime"));
                    m_TitleImg.sprite = m_TitleImages[1];
                    m_RatioFitter.aspectRatio = c_aspectRatioOvertime;
                    m_RvContinueBtn.SetActive(true);
                    break;
                // EXTRATIME keeps the current title sprite and scores. It only clears the title
                // text and brings up both video buttons with the countdown.
                case GamePhase.EXTRATIME:
                    ShowRVButton();
                    break;
                case GamePhase.ENDTIME:
                    Show(RunTimeLocalization.GetTranslation("UI_TimeStop_TimeUp"));
                    m_RatioFitter.aspectRatio = c_aspectRatioTouchdown;
                    m_TitleImg.sprite = m_TitleImages[2];
                    break;

                default:
                    m_RvContinueBtn.SetActive(false);
                    Hide();
                    break;
            }
        }

        public void OnRvContinueButton()
        {
            m_GameManager.GameOver();
            m_RV.StopCountdownAnimation();
            m_RvContinueBtn.SetActive(false);
        }

        public void ContinueButton()
        {
            m_RvContinueBtn.SetActive(false);
            Hide();
            // Alpha is zeroed on top of Hide, so the view stays invisible until something raises
            // its CanvasGroup alpha again.
            GetComponent<CanvasGroup>().alpha = 0;
            Managers.GameManager.instance.LoadGameOver();
        }

        public void ContinueToDefeat()
        {
            // XP is refreshed after the phase becomes FAILURE and before the OnGameOver listeners
            // run with that same phase.
            m_FsmManager.ChangePhase(GamePhase.FAILURE);
            SingletonMB<RankingManager>.Instance.RefreshXP(GamePhase.FAILURE); //操作XP stars
            m_RV.StopCountdownAnimation();
            m_RvContinueBtn.SetActive(false);
            m_GameManager.OnGameOver.Invoke(GamePhase.FAILURE);
        }

        public void ShowRVButton()
        {
            m_TitleTxt.text = string.Empty;
            m_RvContinueBtn.SetActive(true);
            m_RvAnimBtn.SetActive(true);
            m_RV.StartCountDownAnimation();
            base.Show();
        }

        /// <summary>
        /// Regular stoppage display: only the continue button shows, not the animated video one.
        /// The scores come from GameManager, and the time from TimeLeft formatted by ToMinutes.
        /// Both score backgrounds take their team's dark colour.
        /// </summary>
        public void Show(string _Title)
        {
            m_RvContinueBtn.SetActive(true);
            m_RvAnimBtn.SetActive(false);

            base.Show();

            m_TitleTxt.text = _Title;
            m_ScoreTeamA.text = m_GameManager.ScoreTeamA.ToString();
            m_ScoreTeamB.text = m_GameManager.ScoreTeamB.ToString();
            m_ScoreTime.text = ToMinutes(m_GameManager.TimeLeft);

            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAInfos.ColorData.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBInfos.ColorData.m_TeamDarkColor);
        }

        /// <summary>
        /// Only Team.A and Team.B map to a background; any other value changes nothing.
        /// </summary>
        public void SetTeamColorTo(Team _Team, Color _Color)
        {
            switch (_Team)
            {
                case Team.A:
                    m_ScoreBackgroundTeamA.color = _Color;
                    break;
                case Team.B:
                    m_ScoreBackgroundTeamB.color = _Color;
                    break;
            }  
        }
    }
}
