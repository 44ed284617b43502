/*
 * Reacts to phase changes from the state manager, and its buttons ask for the GAME, SHOP or
 * CARREER phase. The shop and career buttons also call ADManager.showInsert after the phase
 * change. Each time the menu is shown it redisplays the rank and sets the shop novelty badge.
 */
namespace Dalmevan.LevelViews
{
    using UnityEngine;

    /// <summary>
    /// Main menu, visible only in the MAIN_MENU and SUBSCRIPTION phases.
    /// </summary>
    public class MainMenuView : View<MainMenuView>
    {
        public GameObject m_ShopNovelty;

        public UnityEngine.UI.Slider testSlider;

        private InventoryManager m_Inventory;
        private RankingProgress m_RankingProgress;

        protected override void Awake()
        {
            base.Awake();
            testSlider.value = 0.5f;
            m_Inventory = InventoryManager.Instance;
            m_RankingProgress = GetComponentInChildren<RankingProgress>();
        }


        public void OnPlayButton()
        {
            FSMManager.Instance.ChangePhase(GamePhase.GAME);
        }

        public void OnShopButton()
        {
            // The phase change is requested before showInsert is called.
            FSMManager.Instance.ChangePhase(GamePhase.SHOP);
            ADManager._instance.showInsert();
        }

        public void OnCarreerButton()
        {
            FSMManager.Instance.ChangePhase(GamePhase.CARREER);
            ADManager._instance.showInsert();
            print("职业生涯");
        }

        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            if (_Gamephase == GamePhase.MAIN_MENU || _Gamephase == GamePhase.SUBSCRIPTION)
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
            m_RankingProgress.DisplayRank();
            // The badge follows InventoryManager.ContainsNovelty only at the moment the menu is
            // shown; later inventory changes do not update it until the next Show.
            m_ShopNovelty.SetActive(m_Inventory.ContainsNovelty);
        }
    }
}
