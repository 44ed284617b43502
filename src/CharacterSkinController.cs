/*
 * Owns the CharacterSkin model shown for one puppet. It destroys and re-instantiates the model
 * from the current PlayerSkinData prefab, then applies the team material and the display mode set
 * by m_SkinType. It plays either the assigned celebration or idle. Other code feeds it through
 * InitializeCharacterSkin and InitializeCelebration. Shop-type puppets also follow the shop
 * category and the inventory's skin, color and celebration events, and load the player's equipped
 * items in Start.
 */
using UnityEngine;

public class CharacterSkinController : MonoBehaviour
{
    public CharacterSkin m_CharacterSkin;
    [SerializeField] private CharacterSkinType     m_SkinType;
    [SerializeField] private TeamColorData         m_ColorData;
    [SerializeField] private PlayerSkinData        m_SkinData;
    [SerializeField] private CelebrationData       m_CelebrationData;

    private FSMManager          m_FsmManager;
    private InventoryManager    m_InventoryManager;
    /// <summary>
    /// Set on each shop category change, so inventory celebration changes animate only while the
    /// celebration tab is open.
    /// </summary>
    private bool                m_IsInCelebrationCategory;
    private bool                m_IsInSkinCategory;

    public TeamColorData ColorData
    {
        get
        {
            return m_ColorData;
        }
    }

    public PlayerSkinData SkinData
    {
        get
        {
            return m_SkinData;
        }
    }

    public CelebrationData CelebrationData
    {
        get
        {
            return m_CelebrationData;
        }
        private set
        {
            m_CelebrationData = value;
        }
    }

    private void Awake()
    {
        m_FsmManager        = SingletonMB<FSMManager>.Instance;
        m_InventoryManager  = SingletonMB<InventoryManager>.Instance;

        // Only Shop-type controllers subscribe, so other types react solely to direct calls.
        if (m_SkinType == CharacterSkinType.Shop)
        {
            SingletonMB<ShopView>.Instance.OnShopCategoryChange += OnShopCategoryChanged;
            m_InventoryManager.OnPlayerSkinChanged          += OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged           += OnTeamColorChanged;
            m_InventoryManager.OnCelebrationChanged         += OnCelebrationChanged;
        }
    }

    void OnShopCategoryChanged(ShopView.EShopCategory _Newcategory, ShopView.EShopCategory _Oldcategory)
    { 
        m_IsInCelebrationCategory   = _Newcategory == ShopView.EShopCategory.CELEBRATION;
        m_IsInSkinCategory          = _Newcategory == ShopView.EShopCategory.SKIN;

        // Both branches rebuild the skin. The celebration tab then plays the equipped celebration,
        // and any other tab clears it so PlayCelebration falls back to "Idle".
        if(m_IsInCelebrationCategory)
        {
            CelebrationData data = m_InventoryManager.GetCelebration();

            RefreshCharacterSkin();

            InitializeCelebration(data);

            PlayCelebration();
        }
        else
        {
            RefreshCharacterSkin();

            InitializeCelebration(null);

            PlayCelebration();
        }
    }

    private void Start()
    {
        if (m_SkinType == CharacterSkinType.Shop)
            SetUserPrefs();
    }

    private void SetUserPrefs()
    {
        PlayerSkinData skinData     = m_InventoryManager.GetPlayerSkin();
        TeamColorData colorData     = m_InventoryManager.GetPlayerTeamColor();

        InitializeCharacterSkin(colorData, skinData);
    }

    void OnCharacterSkinAnimatorReady()
    {
        // Celebration and Shop puppets start their animation when a freshly built skin reports
        // readiness. InGame and RagDoll types are left as they are.
        if(m_SkinType == CharacterSkinType.Celebration || m_SkinType == CharacterSkinType.Shop)
            PlayCelebration();
    }

    void OnTeamColorChanged(TeamColorData _ColorData)
    {
        m_ColorData = _ColorData;

        // A color change keeps the current model and only swaps its material, while a skin change
        // rebuilds the model.
        m_CharacterSkin.SetMaterial(m_ColorData);
    }

    void OnPlayerSkinChanged(PlayerSkinData _NewSkinData)
    {
        // Skin change events outside the SHOP phase are ignored and leave m_SkinData unchanged.
        if (m_FsmManager.currentPhase == GamePhase.SHOP)
        {
            m_SkinData = _NewSkinData;

            RefreshCharacterSkin();
        }
    }

    void OnCelebrationChanged(CelebrationData _Newcelebration)
    {
        if (m_IsInCelebrationCategory || m_SkinType == CharacterSkinType.Celebration)
        {
            CelebrationData = _Newcelebration;

            PlayCelebration();
        }
    }

    [ContextMenu("Play Celebration")]
    public void PlayCelebration()
    {
        // A null celebration plays the "Idle" state directly instead of going through the table.
        if (CelebrationData != null)
            m_CharacterSkin.PlayAnimation(CelebrationManager.m_Celebrations[CelebrationData.m_CelebrationAnim]);
        else
            m_CharacterSkin.PlayAnimation("Idle");
    }

    public void InitializeCelebration(CelebrationData _CelebrationData)
    {
        CelebrationData = _CelebrationData;
    }

    [ContextMenu("Refresh Skin")]
    public void RefreshCharacterSkin()
    {
        // The model is rebuilt first, then given its material, then its mode. SetSkinTo also
        // resets the model to its initial local position.
        m_CharacterSkin = SetCharacterSkin(m_SkinData);

        if(m_CharacterSkin == null)
        {
            Debug.LogWarning("Character Skin is missing when refreshing");
            return;
        }

        m_CharacterSkin.SetMaterial(m_ColorData);
        m_CharacterSkin.SetSkinTo(m_SkinType);
    }

    public void InitializeCharacterSkin(TeamColorData _ColorData, PlayerSkinData _SkinData)
    {
        m_ColorData = _ColorData;
        m_SkinData  = _SkinData;

        RefreshCharacterSkin();
    }

    private CharacterSkin SetCharacterSkin(PlayerSkinData _SkinData)
    {
        // The old skin's handler is removed before the skin is destroyed, so it cannot call back
        // into this controller.
        if (m_CharacterSkin != null)
        {
            m_CharacterSkin.OnAnimatorReady -= OnCharacterSkinAnimatorReady;
            m_CharacterSkin.Destroy();
        }

        // Object.Destroy takes effect at the end of the frame, so the old skin's transform can
        // still be read here. The new model takes that world position and rotation and is parented
        // to this object.
        GameObject go                               = Instantiate(_SkinData.m_SkinPrefab, m_CharacterSkin.transform.position, m_CharacterSkin.transform.rotation, transform);
        CharacterSkin skin                          = go.GetComponent<CharacterSkin>();
        // The stored initial position is the prefab's own position plus the skin's offset, and
        // SetSkinTo later applies it as the local position.
        skin.Initialize(_SkinData.m_SkinPrefab.transform.position + _SkinData.m_PrefabPositionOffset, _SkinData);
        skin.OnAnimatorReady                        += OnCharacterSkinAnimatorReady;

        return skin;
    }

}
