/*
 * Sets the break screen's title before showing it: half-time for two-period matches, otherwise the
 * number of the next quarter.
 */
using TMPro;
using UnityEngine;
using Voodoo;

public class TimeBreakSubView : SubView
{
    GameModeManager m_GameModeManager;
    [SerializeField]
    TextMeshProUGUI m_TimeBreakName;

    protected override void Awake()
    {
        base.Awake();
        m_GameModeManager = GameModeManager.Instance;
    }

    public override void Show()
    {
        // Any ModeValue other than 2 is labelled as a quarter.
        if (m_GameModeManager.ModeValue == 2) // Half
        {
            m_TimeBreakName.text = RunTimeLocalization.GetTranslation("GameMode_HalfTime");
        }
        else // Quarter
        {
            // The break follows the finished periods, so a current step of 1 shows quarter 2.
            int l_CurrentStep = m_GameModeManager.GameMode.GetCurrentStep() + 1;
            m_TimeBreakName.text = RunTimeLocalization.GetTranslation("Game_Quarter") + " " + l_CurrentStep.ToString();
        }
        base.Show();
    }
}
