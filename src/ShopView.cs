/*
 * Drives the shop screen from InventoryManager. Entering SHOP shows it and starts the preview on
 * the equipped item of the current category; the category buttons switch tabs, and each item cell
 * previews its item and equips it if unlocked. Every change ends in Refresh, which rebuilds the
 * header, the item cells and the progress bar from the inventory's current state. Item cells are
 * copies of one template, made on demand and kept for reuse. Leaving through Back clears the
 * previews of every category before returning to the main menu.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Dalmevan.LevelViews;

/// <summary>
/// Shop screen, shown in SHOP: one tab per category and one cell per item of the current tab.
/// Choosing an item previews it and, when unlocked, equips it; locked items show their challenge.
/// </summary>
public class ShopView : View<ShopView>
{
    /// <summary>
    /// Values index InventoryManager's equipped slots and name their save keys; EquipBasicSkin
    /// uses slot 4 for SKIN.
    /// </summary>
    public enum EShopCategory
    {
        COLOR,
        CELEBRATION,
        BALL,
        PITCH,
        SKIN
    }

    public static ShopView instance
    {
        get { return Instance; }
    }

    /// <summary>
    /// Raised only when the tab really changes, with the new category first and the previous one
    /// second.
    /// </summary>
    public event UnityAction<EShopCategory, EShopCategory> OnShopCategoryChange;

    [Header("Shop")]
    public GameObject progressBar;
    public Text m_CategoryText;
    public GameObject m_RandomButton;
    /// <summary>
    /// Inactive cell (a Button with a Text, and an Image for the icon) copied once per item, next to itself.
    /// </summary>
    public Button m_ItemTemplate;

    private InventoryManager m_Inventory;
    /// <summary>
    /// This list only grows: cells made for a larger category stay, and Refresh hides them when a
    /// smaller one is shown.
    /// </summary>
    private readonly List<Button> m_ItemCells = new List<Button>();
    /// <summary>
    /// Index of the previewed item among the current category's items; it is -1 after choosing
    /// random, which marks no cell and hides the progress bar.
    /// </summary>
    private int m_PreviewID;

    public EShopCategory CurrentCategory { get; private set; }

    #region Monobehaviours

    protected override void Awake()
    {
        base.Awake();
        m_Inventory = InventoryManager.Instance;
        // The template stays hidden, and only its copies from GetCell show items.
        m_ItemTemplate.gameObject.SetActive(false);
    }

    #endregion

    protected override void OnGamePhaseChanged(GamePhase _GamePhase)
    {
        if (_GamePhase == GamePhase.SHOP)
            Show();
        else if (m_Visible)
            Hide();
    }

    public override void Show()
    {
        base.Show();
        m_PreviewID = m_Inventory.GetEquippedID(CurrentCategory);
        Refresh();
    }

    #region Buttons

    public void OnColorButton()
    {
        SelectCategory(EShopCategory.COLOR);
    }

    public void OnCelebrationButton()
    {
        SelectCategory(EShopCategory.CELEBRATION);
    }

    public void OnSkinButton()
    {
        SelectCategory(EShopCategory.SKIN);
    }

    public void OnBallButton()
    {
        SelectCategory(EShopCategory.BALL);
    }

    public void OnPitchButton()
    {
        SelectCategory(EShopCategory.PITCH);
    }

    public void OnItemButton(int _ID)
    {
        UnlockableData l_Item = m_Inventory.GetCategoryData(CurrentCategory)[_ID];
        m_PreviewID = _ID;
        m_Inventory.Preview(CurrentCategory, _ID);
        // Choosing an item clears its NEW mark; a locked item is only previewed, never equipped.
        l_Item.Novelty = false;
        if (l_Item.Unlocked)
        {
            m_Inventory.Equip(CurrentCategory, _ID);
        }
        Refresh();
    }

    /// <summary>
    /// Only pitches can be random: a random owned one is then drawn at each match start.
    /// </summary>
    public void OnRandomButton()
    {
        if (CurrentCategory != EShopCategory.PITCH)
            return;

        m_Inventory.SetRandom(CurrentCategory);
        m_PreviewID = -1;
        Refresh();
    }

    public void OnBackButton()
    {
        foreach (EShopCategory l_Category in System.Enum.GetValues(typeof(EShopCategory)))
        {
            m_Inventory.ResetPreview(l_Category);
        }
        m_FsmManager.ChangePhase(GamePhase.MAIN_MENU);
    }

    #endregion

    private void SelectCategory(EShopCategory _Category)
    {
        EShopCategory l_Old = CurrentCategory;
        if (_Category != l_Old)
        {
            // The old tab's preview is dropped before switching, and picking the current tab again
            // only resets the preview to the equipped item.
            m_Inventory.ResetPreview(l_Old);
            CurrentCategory = _Category;
            if (OnShopCategoryChange != null)
                OnShopCategoryChange(_Category, l_Old);
        }
        m_PreviewID = m_Inventory.GetEquippedID(_Category);
        Refresh();
    }

    private void Refresh()
    {
        UnlockableData[] l_Items = m_Inventory.GetCategoryData(CurrentCategory);
        bool l_IsRandom = m_Inventory.IsRandom(CurrentCategory);
        // Builds a header such as PITCH 2/6 (random): the category, the unlocked count over the
        // item count, and the random flag.
        m_CategoryText.text = CurrentCategory + " " + m_Inventory.GetUnlockedCount(CurrentCategory) + "/" + l_Items.Length + (l_IsRandom ? " (random)" : string.Empty);
        m_RandomButton.SetActive(CurrentCategory == EShopCategory.PITCH);

        int l_EquippedID = m_Inventory.GetEquippedID(CurrentCategory);
        // Runs over whichever is longer, items or cells: with 5 items and 8 cells, cells 0 to 4
        // are filled and cells 5 to 7 are hidden.
        for (int i = 0; i < System.Math.Max(l_Items.Length, m_ItemCells.Count); i++)
        {
            if (i >= l_Items.Length)
            {
                m_ItemCells[i].gameObject.SetActive(false);
                continue;
            }
            Button l_Cell = GetCell(i);
            l_Cell.gameObject.SetActive(true);
            l_Cell.GetComponentInChildren<Text>().text = Describe(l_Items[i], i == l_EquippedID, i == m_PreviewID);
            l_Items[i].Show(l_Cell.GetComponentInChildren<Image>());
        }

        // Set last: every translation lookup (GetChallenge above) hides the progress bar.
        UnlockableData l_Preview = m_PreviewID >= 0 && m_PreviewID < l_Items.Length ? l_Items[m_PreviewID] : null;
        // Progress shows only for a locked previewed item with a positive goal; a progress of 30
        // toward 60 sets the slider to 0.5.
        bool l_ShowProgress = l_Preview != null && !l_Preview.Unlocked && l_Preview.m_UnlockingGoal > 0f;
        progressBar.SetActive(l_ShowProgress);
        Slider l_Slider = progressBar.GetComponentInChildren<Slider>();
        if (l_ShowProgress && l_Slider != null)
            l_Slider.value = l_Preview.Progress / l_Preview.m_UnlockingGoal;
    }

    private Button GetCell(int _Index)
    {
        if (_Index < m_ItemCells.Count)
            return m_ItemCells[_Index];

        Button l_Cell = Instantiate(m_ItemTemplate, m_ItemTemplate.transform.parent);
        l_Cell.gameObject.name = "ShopItem" + _Index;
        l_Cell.gameObject.SetActive(true);
        // _Index is this call's own parameter, so each cell's listener keeps its own index.
        l_Cell.onClick.AddListener(() => OnItemButton(_Index));
        m_ItemCells.Add(l_Cell);
        return l_Cell;
    }

    private string Describe(UnlockableData _Item, bool _Equipped, bool _Previewed)
    {
        string l_Text = _Item.name;
        // Equipped outranks unlocked, and [preview] is added only to a previewed item that is not
        // the equipped one.
        if (_Equipped)
            l_Text += ": equipped";
        else if (_Item.Unlocked)
            l_Text += ": unlocked";
        else
            l_Text += ": locked, " + RunTimeLocalization.GetChallenge(_Item.m_UnlockingMethod, _Item.m_UnlockingTimeframe, _Item.m_UnlockingGoal)
                + " (" + _Item.Progress.ToString("F0") + "/" + _Item.m_UnlockingGoal.ToString("F0") + ")";
        if (_Item.Novelty)
            l_Text += " NEW";
        if (_Previewed && !_Equipped)
            l_Text += " [preview]";
        return l_Text;
    }
}
