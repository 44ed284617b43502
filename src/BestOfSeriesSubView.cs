/*
 * Between-games panel for a best-of series: a match number, the last result and a row of dots that
 * mirrors BestOfSeriesMode.m_SeriesWon. FillSeries is static and reads the mode from the
 * GameModeManager singleton, so other views can draw the same dots. Show casts GameMode to
 * BestOfSeriesMode and calls its methods directly.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;

public class BestOfSeriesSubView : SubView
{
    public List<MatchSerieDot> m_MatchSeries;
    public TextMeshProUGUI m_MatchResult;
    public TextMeshProUGUI m_NbMatch;

    private GameModeManager m_GameModeManager;

    protected override void Awake()
    {
        base.Awake();
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
    }

    public override void Show()
    {
        BestOfSeriesMode series = SingletonMB<GameModeManager>.Instance.GameMode as BestOfSeriesMode;
        int step = series.GetCurrentStep();
        // A decided game already counts in GetCurrentStep, but a draw does not, so one is added to
        // label the game just played. A draw in game 1 gives step 0 and then 1.
        if(series.GetLastResult() == MatchResult.Draw)
        {
            ++step;
        }

        FillSeries(ref m_MatchSeries);

        m_NbMatch.text = RunTimeLocalization.GetTranslation("Game_Match") + " " + step;
        m_MatchResult.text = RunTimeLocalization.GetMatchResult(series.GetLastResult());

        base.Show();
    }

    public static void FillSeries(ref List<MatchSerieDot> _MatchSeries)
    {
        BestOfSeriesMode series = (SingletonMB<GameModeManager>.Instance.GameMode as BestOfSeriesMode);
        int playerProgression = series.GetPlayerProgression();
        int enemyProgression = series.GetEnemyProgression();
        int maxStep = SingletonMB<GameModeManager>.Instance.ModeValue;
        // Same majority formula as the mode; the dot at that index marks the winning game.
        int _GamesToWin = maxStep / 2 + 1;

        bool currentMarked = false;
        for (int i = 0; i < _MatchSeries.Count; i++)
        {
            bool isWinPoint = (i == _GamesToWin - 1);
            bool isCurrent = false;
            // Dots past ModeValue are hidden.
            if (series != null && maxStep > i)
            {
                MatchResult result = MatchResult.Draw;
                if (series.m_SeriesWon[i] == Team.A)
                {
                    result = MatchResult.Success;
                }
                else if (series.m_SeriesWon[i] == Team.B)
                {
                    result = MatchResult.Defeat;
                }

                // At most one dot is flagged as current. After a defeat, the first Defeat found
                // from the front is Team.B's latest win, since its wins fill backward: with wins
                // at 4 and 3, index 3 is hit. After a success, index playerProgression - 1 is
                // Team.A's latest win.
                if (!currentMarked)
                {
                    if (series.GetLastResult() == MatchResult.Defeat && result == MatchResult.Defeat)
                    {
                        isCurrent = true;
                        currentMarked = true;
                    }
                    else if (series.GetLastResult() == MatchResult.Success && i == (series.GetPlayerProgression() - 1))
                    {
                        isCurrent = true;
                        currentMarked = true;
                    }
                }

                // Undecided slots are black and decided ones yellow.
                _MatchSeries[i].m_VisualMode = result == MatchResult.Draw ? MatchSerieDot.EDisplayMode.BLACK : MatchSerieDot.EDisplayMode.YELLOW;
                _MatchSeries[i].Show(0, result, isWinPoint, isCurrent);
                _MatchSeries[i].SetSize( isWinPoint ? MatchSerieDot.ESize.BIG : MatchSerieDot.ESize.NORMAL);
            }
            else
            {
                _MatchSeries[i].Hide();
            }
        }
    }
}
