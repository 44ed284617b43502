/*
 * Shows the game-mode break screen during the GAME_MODE_BREAK phase and hides it at KICKOFF,
 * picking a sub-view by the current game mode. When MyselfAdsManager.instance.isAds_GG1 is set,
 * showing may first play an ad. The first show, while the shared isFirst counter is 0, always
 * plays one. Later shows play one only while isShow is true; each ad clears isShow, and a
 * coroutine sets it back after 60 seconds. Skipping shows an interstitial and, in its callback,
 * ends the break and moves the phase machine to KICKOFF.
 */
using System.Collections;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Dalmevan.LevelViews;

public class GameModeView : View<GameModeView>
{
    public TimeBreakSubView m_TimeBreakSubView;

    public BestOfSeriesSubView m_BestOfSeriesSubView;

    public WinStreakSubView m_WinStreakSubView;

    private GameModeManager m_GameMode;

    protected override void Awake()
    {
        base.Awake();
        m_GameMode = GameModeManager.Instance;
    }

    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        base.OnGamePhaseChanged(_Gamephase);
        switch (_Gamephase)
        {
        case GamePhase.KICKOFF:
            Hide();
            break;
        case GamePhase.GAME_MODE_BREAK:
            Show();
            break;
        }
    }

    public override void Show()
    {
        Debug.Log("游戏结束");
        if (MyselfAdsManager.instance.isAds_GG1) {
            if (MyselfAdsManager.instance.isFirst == 0) {
                MyselfAdsManager.instance.CommonAdsShow();
                MyselfAdsManager.instance.isFirst++;

                MyselfAdsManager.instance.isShow = false;
                // The coroutine is started by its name string, so renaming ResetTime1 stops it
                // from being found without any compile error.
                StartCoroutine("ResetTime1");

            } else if(MyselfAdsManager.instance.isShow) {
                MyselfAdsManager.instance.CommonAdsShow();
                MyselfAdsManager.instance.isShow = false;

                StartCoroutine("ResetTime1");
            }
        }
        base.Show();
        // At most one sub-view ends up visible: one per listed mode, and any other mode hides all
        // three.
        m_TimeBreakSubView.SetVisible(m_GameMode.CurrentModeType == EGameMode.TIME_BREAK);
        m_BestOfSeriesSubView.SetVisible(m_GameMode.CurrentModeType == EGameMode.BEST_OF_SERIE);
        m_WinStreakSubView.SetVisible(m_GameMode.CurrentModeType == EGameMode.TOUCHDOWN_STREAK);

    }
    private IEnumerator ResetTime1()
    {
        yield return new WaitForSeconds(60f);
        MyselfAdsManager.instance.isShow = true;
    }
    public void OnSkip()
    {
        VoodooSauce.ShowInterstitial(Skip);
    }

    /// <summary>
    /// Runs as the interstitial's callback. The break is ended before switching to KICKOFF, and
    /// that phase change in turn hides this view through OnGamePhaseChanged.
    /// </summary>
    private void Skip()
    {
        m_GameMode.GameMode.OnGameStopBreak();
        m_FsmManager.ChangePhase(GamePhase.KICKOFF);
    }

    public void OnRVButton()
    {
        print("OnRVButton");
    }

    public void OnCurrencyRVButton()
    {
    }
}
