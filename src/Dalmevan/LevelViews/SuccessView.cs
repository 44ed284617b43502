/*
 * Victory screen shown in the SUCCESS and TOURNAMENT_VICTORY phases. Showing it syncs the bonus
 * button with the ads manager's isAds_GG2 flag, shows the result sub-view and continue button, and
 * starts the RV button's countdown. The continue button either moves a won tournament to its
 * victory phase or loads scene index 1.
 */
using Managers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
	public class SuccessView : View<SuccessView>
	{
        public GameObject m_ContinueButton;
        public GameObject m_BonusButton;

        private RVButton m_RVButton;

		public GameResultSubView m_GameResultSubView;

        [HideInInspector]
        public StatsDisplayer m_StatsDisplayer = default;

		Managers.GameManager m_GameManager;
		PlayerManager m_PlayerManager;
        TournamentManager m_TournamentManager;
        public static SuccessView instance;

        protected override void Awake()
        {
            instance = this;
            base.Awake();
            m_GameManager = SingletonMB<Managers.GameManager>.Instance;
            m_PlayerManager = SingletonMB<PlayerManager>.Instance;
            m_TournamentManager = SingletonMB<TournamentManager>.Instance;
            m_StatsDisplayer = GetComponentInChildren<StatsDisplayer>();

            // The RVButton sits on the bonus button object, so m_BonusButton must carry one for
            // the countdown started in Show.
            m_RVButton = m_BonusButton.GetComponent<RVButton>();
        }

        public void OnContinueButton()
        {
            // Only a won tournament seen from SUCCESS moves to TOURNAMENT_VICTORY. Pressing
            // continue in that victory phase, or after any other success, loads the scene with
            // build index 1. isFirstButSound is set to 1 on both paths.
            if (m_TournamentManager.m_State == TournamentManager.EState.WON && m_FsmManager.currentPhase == GamePhase.SUCCESS)
            {
                Debug.Log("是第一行");
                m_FsmManager.ChangePhase(GamePhase.TOURNAMENT_VICTORY);
            }
                
            else
            {
                Debug.Log("是第二行");
                SceneManager.LoadScene(1);
            }
            SettingsView.instance.isFirstButSound = 1;
        }
        public void OnShowRV()
        {
            print("SuccessView:OnShowRV");
        }
        public void ShowBonusButton()
        {
            m_BonusButton.SetActive(true);
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.SUCCESS || _Gamephase == GamePhase.TOURNAMENT_VICTORY)
            {
                Show(_Gamephase);
            }
            else
            {
                Hide();
            }
        }

        public void Show(GamePhase _Phase)
        {
            base.Show();
            // The bonus button follows isAds_GG2 on every show, so an earlier ShowBonusButton call
            // is undone when the flag is false.
            if(!MyselfAdsManager.instance.isAds_GG2 && m_BonusButton.activeSelf)
            {
                m_BonusButton.gameObject.SetActive(false);  
            }
            if (MyselfAdsManager.instance.isAds_GG2 && !m_BonusButton.activeSelf)
            {
                m_BonusButton.gameObject.SetActive(true);
            }
            m_GameResultSubView.Show();
            m_ContinueButton.SetActive(true);
            m_RVButton.StartCountDownAnimation();
        }

        /// <summary>
        /// Hide leaves the bonus button as it is; its state is corrected on the next Show.
        /// </summary>
        public override void Hide()
        {
            base.Hide();
            m_GameResultSubView.Hide();
            m_ContinueButton.SetActive(false);
        }
    }
}
