/*
 * Shows a player's name on a text label. The player's cohort decides whether labels are visible,
 * and Show and Hide toggle the label object.
 */
using UnityEngine;
using TMPro;

public class PlayerLabel : MonoBehaviour
{
    private Sprite m_DefaultSprite;

    public enum EDisplayMode
    {
        NONE,
        LEADER,
        ALL
    }

    /// <summary>
    /// Read lazily from the first child SpriteMask, inactive children included.
    /// </summary>
    private Sprite DefaultSprite
    {
        get
        {
            if (m_DefaultSprite == null)
            {
                m_DefaultSprite = GetComponentInChildren<SpriteMask>(true).sprite;
            }
            return m_DefaultSprite;
        }
    }

    private TextMeshPro m_LabelName;
    private bool m_IsLeader;
    private EDisplayMode m_DisplayMode;
    bool m_Init;

    private void Awake()
    {
        m_LabelName = GetComponentInChildren<TextMeshPro>();
    }

    void Start ()
    {
        DefineDisplayMode();
    }

    void DefineDisplayMode()
    {
        // One specific cohort shows every label and all others show none, so this method only sets
        // ALL or NONE.
        switch (VoodooSauce.GetPlayerCohort())
        {
            case "With_FakeIo_TeamMembersName":
                m_DisplayMode = EDisplayMode.ALL;
                break;
            default:
                m_DisplayMode = EDisplayMode.NONE;
                break;
        }
        m_Init = true;
    }

    public void SetLabel(TeamColorData _ColorData, string _Name)
    {
        m_LabelName.text = _Name;
        // SetLabel may run before Start, so the mode is resolved here and is ready for a following
        // Show.
        if (!m_Init)
        {
            DefineDisplayMode();
        }
    }

    public void SetLeader(bool _Leader)
    {
        m_IsLeader = _Leader;
    }

    public void Show()
    {
        bool lShow = false;
        // NONE hides the label; LEADER shows it only when the player is marked as leader.
        switch(m_DisplayMode)
        {
            case EDisplayMode.ALL:
                lShow = true;
                break;
            case EDisplayMode.LEADER :
                if(m_IsLeader)
                    lShow = true;
                break;
        }
        gameObject.SetActive(lShow);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
