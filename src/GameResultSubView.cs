/*
 * Fills the result panel for whichever game mode is current. First, only the matching root object
 * is activated; then its content is written. Time-break mode gets both scores and each team's dark
 * color as its score background. Best-of-series and win-streak hand their dot lists to static
 * FillSeries helpers on their sub-view types. All content is written before base.Show(), so the
 * panel is already filled when it appears.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GameResultSubView : SubView
{
    [Header("Time Break")]
    public GameObject m_TimeBreakGameObject;

    [Space(6f)]
    public TextMeshProUGUI m_TeamAScoreText;

    public Image m_TeamAScoreBackground;

    [Space(6f)]
    public TextMeshProUGUI m_TeamBScoreText;

    public Image m_TeamBScoreBackground;

    [Header("Best of Series")]
    public GameObject m_BestOfSeriesGameObject;

    public List<MatchSerieDot> m_MatchSerieDots;

    [Header("Win streak")]
    public GameObject m_WinStreakGameObject;

    public List<MatchSerieDot> m_MatchStreakDots;

    public Image m_Cursor;

    private GameModeManager m_GameModeManager;

    private global::Managers.GameManager m_GameManager;

    private PlayerManager m_PlayerManager;

    /// <summary>
    /// The singletons are cached before base.Awake() so they are already set whatever the base
    /// class does during its Awake.
    /// </summary>
    protected override void Awake()
    {
        m_GameModeManager = GameModeManager.Instance;
        m_GameManager = global::Managers.GameManager.Instance;
        m_PlayerManager = PlayerManager.Instance;
        base.Awake();
    }

    public override void Show()
    {
        // Only the root matching the current mode stays active. For a mode outside these three,
        // all roots are hidden and the switch below writes nothing.
        m_TimeBreakGameObject.SetActive(m_GameModeManager.CurrentModeType == EGameMode.TIME_BREAK);
        m_BestOfSeriesGameObject.SetActive(m_GameModeManager.CurrentModeType == EGameMode.BEST_OF_SERIE);
        m_WinStreakGameObject.SetActive(m_GameModeManager.CurrentModeType == EGameMode.TOUCHDOWN_STREAK);
        switch (m_GameModeManager.CurrentModeType)
        {
        case EGameMode.TIME_BREAK:
            m_TeamAScoreText.text = m_GameManager.ScoreTeamA.ToString();
            m_TeamBScoreText.text = m_GameManager.ScoreTeamB.ToString();
            SetTeamColorTo(Team.A, m_PlayerManager.m_TeamAInfos.ColorData.m_TeamDarkColor);
            SetTeamColorTo(Team.B, m_PlayerManager.m_TeamBInfos.ColorData.m_TeamDarkColor);
            break;
        case EGameMode.BEST_OF_SERIE:
            // The dot lists are passed by ref to static helpers on the sub-view types, so this
            // panel needs no instance of those views.
            BestOfSeriesSubView.FillSeries(ref m_MatchSerieDots);
            break;
        case EGameMode.TOUCHDOWN_STREAK:
            WinStreakSubView.FillSeries(ref m_MatchStreakDots, m_Cursor);
            break;
        }

        base.Show();
    }

    /// <summary>
    /// Team values other than A and B leave both score backgrounds unchanged.
    /// </summary>
    public void SetTeamColorTo(Team _Team, Color _Color)
    {
        switch (_Team)
        {
        case Team.A:
            m_TeamAScoreBackground.color = _Color;
            break;
        case Team.B:
            m_TeamBScoreBackground.color = _Color;
            break;
        }
    }
}
