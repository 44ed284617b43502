/*
 * Drives the 3D puppets shown in the shop and after a match. On each game phase change it toggles
 * the shop and celebration stages. After a win or loss it dresses the player puppet and the four
 * opponent puppets and gives each one a victory or defeat dance. In the shop it switches the shop
 * puppet between idle and the equipped celebration, depending on the selected category. The static
 * m_Celebrations table turns each CelebrationAnim into the Animator state name, and other classes
 * look names up in it too.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class CelebrationManager : SingletonMB<CelebrationManager>
{
    /// <summary>
    /// Values are Animator state names passed to Animator.Play, so each must match a state exactly,
    /// including case ("Idle" versus "sad"). The table holds 17 entries, and SetOpponents uses its
    /// Count as a random upper bound.
    /// </summary>
    public static Dictionary<CelebrationAnim, string> m_Celebrations = new Dictionary<CelebrationAnim, string>()
    {
        { CelebrationAnim.Sad,          "sad"},
        { CelebrationAnim.Idle,         "Idle"},
        { CelebrationAnim.Victory,      "victory"},
        { CelebrationAnim.Chicken,      "dance_01_Chicken"},
        { CelebrationAnim.HipHop,       "dance_02_HipHop"},
        { CelebrationAnim.Robot,        "dance_03_Robot"},
        { CelebrationAnim.Thriller,     "dance_04_Thriller"},
        { CelebrationAnim.Wave,         "dance_05_Wave"},
        { CelebrationAnim.Jump,         "dance_06_Jump"},
        { CelebrationAnim.HipHop2,      "dance_07_HipHop2"},
        { CelebrationAnim.BreakDance,   "dance_8_BreakDance"},
        { CelebrationAnim.Clubing,      "dance_9_Clubing"},
        { CelebrationAnim.Ballet,       "dance_10_Ballet"},
        { CelebrationAnim.AirGuitar,    "dance_11_AirGuitar"},
        { CelebrationAnim.BellyDance,   "dance_12_BellyDance"},
        { CelebrationAnim.PlayCrowd,    "dance_13_PlayCrowd"},
        { CelebrationAnim.Twerk,        "dance_14_Twerk"}
    };

    private FSMManager          m_FsmManager;
    private PlayerManager       m_PlayerManager;
    private InventoryManager    m_InventoryManager;
    private CelebrationAnim     m_UserCelebration;

    [SerializeField] private GameObject               m_CelebrationStage;
    [SerializeField] private GameObject               m_ShopStage;
    [SerializeField] private CelebrationData[]        m_DefeatDances;

    private CharacterSkinController       m_ShopPuppet;
    private CharacterSkinController       m_PlayerPuppet;
    private CharacterSkinController[]     m_OpponnentPuppets;

    /// <summary>
    /// True only while the shop's celebration category is shown, so inventory celebration changes
    /// animate the shop puppet only on that tab.
    /// </summary>
    private bool m_Animate;

    private void Awake()
    {
        // Puppets are taken in hierarchy order, inactive ones included: index 0 is the player, 1
        // to 4 are the opponents and 5 is the shop puppet. At least six CharacterSkinController
        // children are needed, or the indexing throws.
        CharacterSkinController[] puppets = GetComponentsInChildren<CharacterSkinController>(true);

        m_PlayerPuppet = puppets[0];
        m_OpponnentPuppets = new CharacterSkinController[] {
            puppets[1],
            puppets[2],
            puppets[3],
            puppets[4]
        };
        m_ShopPuppet = puppets[5];

        m_FsmManager        = SingletonMB<FSMManager>.Instance;
        m_PlayerManager     = SingletonMB<PlayerManager>.Instance;
        m_InventoryManager  = SingletonMB<InventoryManager>.Instance;

        m_FsmManager.onGamePhaseChanged += GamePhaseChanged;
        m_InventoryManager.OnCelebrationChanged += OnCelebrationChanged;

        SingletonMB<ShopView>.Instance.OnShopCategoryChange += OnShopCategoryChanged;
    }

    void OnShopCategoryChanged(ShopView.EShopCategory _Newcategory, ShopView.EShopCategory _Oldcategory)
    {
        ActiveShopPuppet(true);

        // Any category change first shows the shop stage. Inside the celebration tab the puppet
        // plays the equipped celebration, and any other tab gets the idle state.
        m_Animate = _Newcategory == ShopView.EShopCategory.CELEBRATION;
       
        if(!m_Animate)
        {
            m_ShopPuppet.m_CharacterSkin.PlayAnimation(m_Celebrations[CelebrationAnim.Idle]);
            return;
        }

        CelebrationAnim anim = m_InventoryManager.GetCelebration().m_CelebrationAnim;

        m_ShopPuppet.m_CharacterSkin.PlayAnimation(m_Celebrations[anim]);
    }

    void OnCelebrationChanged(CelebrationData _Newcelebration)
    {
        if (!m_Animate)
            return;

        CelebrationAnim anim = _Newcelebration.m_CelebrationAnim;

        m_ShopPuppet.m_CharacterSkin.PlayAnimation(m_Celebrations[anim]);
    }

    private void GamePhaseChanged(GamePhase _Gamephase)
    {
        // The shop stage is shown only in SHOP, and the celebration stage only in FAILURE, SUCCESS
        // and TOURNAMENT_VICTORY. Every other phase hides both.
        ActiveShopPuppet(_Gamephase == GamePhase.SHOP);

        ActivateCelebration(_Gamephase == GamePhase.FAILURE ||
                             _Gamephase == GamePhase.SUCCESS ||
                             _Gamephase == GamePhase.TOURNAMENT_VICTORY);
        // Team.A stands for the player's side: a success or tournament victory celebrates the
        // player, and a failure celebrates the opponents.
        switch(_Gamephase)
        {
            case GamePhase.SUCCESS:
            case GamePhase.TOURNAMENT_VICTORY:
                DisplayVictory(Team.A);
                break;
            case GamePhase.FAILURE:
                DisplayVictory(Team.B);
                break;
        }
    }

    public void DisplayVictory(Team _Team)
    {
        if (_Team == Team.A)
        {
            SetUser(true);
            SetOpponents(false);
        }
        else
        {
            SetUser(false);
            SetOpponents(true);
        }
    }

    void SetUser(bool _IsVictory)
    {
        // The player puppet always uses team A's skin and color from PlayerManager, whatever the
        // result.
        PlayerSkinData skinData             = m_PlayerManager.m_TeamAInfos.SkinData;
        TeamColorData teamColor             = m_PlayerManager.m_TeamAInfos.ColorData;
        CelebrationData celebrationData     = null;


        if (_IsVictory)
        {
            celebrationData = m_InventoryManager.GetCelebration();
        }
        else
        {
            // Integer Random.Range excludes its upper bound, so with 3 defeat dances the pick is
            // 0, 1 or 2. m_DefeatDances needs at least one entry.
            int random = UnityEngine.Random.Range(0, m_DefeatDances.Length);

            celebrationData = m_DefeatDances[random];
        }
            
        m_PlayerPuppet.InitializeCharacterSkin(teamColor, skinData);
        m_PlayerPuppet.InitializeCelebration(celebrationData);
        // Only the player puppet is told to play here. The opponent puppets are only given their
        // data in SetOpponents.
        m_PlayerPuppet.PlayCelebration();

    }

    void SetOpponents(bool _IsVictory)
    {
        for (int i = 0; i < m_OpponnentPuppets.Length; i++)
        {
            // Every opponent gets the same team B skin and color, looked up by ID on each pass, so
            // only the dance differs per puppet.
            PlayerSkinData skinData         = m_InventoryManager.GetPlayerSkin(m_PlayerManager.m_TeamBInfos.SkinID);
            TeamColorData teamColor         = m_InventoryManager.GetTeamColor(m_PlayerManager.m_TeamBInfos.ColorID);
            CelebrationData celebrationData = null;

            if (_IsVictory)
            {
                // Range(2, Count) over the 17 table entries yields 2 to 16, so 0 and 1 are never
                // passed to GetCelebration.
                int random = UnityEngine.Random.Range(2, m_Celebrations.Count);

                celebrationData = m_InventoryManager.GetCelebration(random);
            }
            else
            {
                int random = UnityEngine.Random.Range(0, m_DefeatDances.Length);

                celebrationData = m_DefeatDances[random];
            }

            m_OpponnentPuppets[i].InitializeCharacterSkin(teamColor, skinData);
            m_OpponnentPuppets[i].InitializeCelebration(celebrationData);
        }
    }

    public void ActiveShopPuppet(bool _IsActive)
    {
        m_ShopStage.SetActive(_IsActive);
    }

    public void ActivateCelebration(bool _IsActive)
    {
        m_CelebrationStage.SetActive(_IsActive);
    }
}
