/*
 * Shows the failure screen while the phase is FAILURE and hides it for every other phase,
 * switching the game result sub-view and the continue button together with the base view. The
 * continue button passes control back to the phase manager through AfterGame.
 */
namespace Dalmevan.LevelViews
{
    using UnityEngine;

    public class FailureView : View<FailureView>
    {
        public GameObject m_ContinueButton;

        public GameResultSubView m_GameResultSubView;

        [HideInInspector]
        public StatsDisplayer m_StatsDisplayer;

        private Managers.GameManager m_GameManager = null;
        private PlayerManager m_PlayerManager = null;

        protected override void Awake()
        {
            base.Awake();

            m_GameManager = Managers.GameManager.Instance;
            m_PlayerManager = PlayerManager.Instance;
            // Found among the child objects in Awake, which is why it is hidden in the Inspector
            // instead of being assigned there.
            m_StatsDisplayer = GetComponentInChildren<StatsDisplayer>();
        }

        public void OnContinueButton()
        {
            m_FsmManager.AfterGame();
        }

        public void OnShowRV()
        {
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.FAILURE)
            {
                Show(_Gamephase);
                return;
            }

            Hide();
        }

        /// <summary>
        /// Turns on the result sub-view and the continue button after the base view; Hide undoes
        /// the same three steps.
        /// </summary>
        public void Show(GamePhase _Phase)
        {
            base.Show();
            m_GameResultSubView.Show();
            m_ContinueButton.SetActive(true);
        }

        public override void Hide()
        {
            base.Hide();
            m_GameResultSubView.Hide();
            m_ContinueButton.SetActive(false);
        }
    }
}
