/*
 * Results panel for a streak game mode. Show reads the TouchdownStreakMode, fills the step ladder
 * with FillSeries, writes the match number and result text, and swaps in a win or defeat sprite.
 * When isAds_GG2 is set, it counts wins and defeats to trigger videos; each video adds one to
 * LookAdsGetVIP's saved lookAdsTime. Show then hands on to base.Show and asks ADManager for an
 * interstitial. FillSeries is static and takes any dot list and cursor.
 */
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class WinStreakSubView : SubView
{
    /// <summary>
    /// One dot per step, index 0 first; FillSeries hides dots at or past the mode's step count.
    /// </summary>
    public List<MatchSerieDot> m_MatchSeries;

    public Image m_Cursor;

    public TextMeshProUGUI m_NbMatch;

    public TextMeshProUGUI m_MatchResult;
    //添加重试 3/31
    public RVButton m_RVButton;
    public GameObject m_FailGameObject;

    GameModeManager m_GameModeManager;

    int m_CurrentMatch = 1;
    /// <summary>
    /// Index 0 holds the win sprite and index 1 the defeat sprite.
    /// </summary>
    public Sprite[] winOrFailImageArray = new Sprite[2];
    public Image winOrFailImage;
    /// <summary>
    /// Counts defeats only while isAds_GG2 is set; at 3 a video plays and the count starts again.
    /// </summary>
    public  int defeatTime=0;
    public static WinStreakSubView instance;
    public int successTime = 0;
    /// <summary>
    /// Wins needed at each stage: 3, then 2, then 1, then back to 3. Counting from the start,
    /// videos play on the 3rd, 5th, 6th and 9th wins.
    /// </summary>
    public int[] successLevTime = new int[] {3,2,1 };
    public int sucessLevTimeIndex = 0;
    protected override void Awake()
    {

        instance = this;
        base.Awake();
        m_GameModeManager = SingletonMB<GameModeManager>.Instance;
    }

    public override void Show()
    {
        // The current mode must be a TouchdownStreakMode; otherwise `as` gives null and the next
        // line throws.
        TouchdownStreakMode mode = SingletonMB<GameModeManager>.Instance.GameMode as TouchdownStreakMode;

        // Match number shown to the player, counted from 1.
        int lastMatch = mode.m_LastStreak + 1;

        FillSeries(ref m_MatchSeries, m_Cursor);

        MatchResult result = mode.GetLastResult();

        m_NbMatch.text = RunTimeLocalization.GetTranslation("Game_Match") + " " + lastMatch;
        m_MatchResult.text = RunTimeLocalization.GetMatchResult(result);

        
        if(result == MatchResult.Success)
        {
            if(MyselfAdsManager.instance.isAds_GG2)
            {
                successTime++;
            }
            // Each stage compares for equality, which works because successTime goes up by one per
            // win and resets when it matches. The third stage wraps back to index 0.
            if (sucessLevTimeIndex == 0 )
            {
                if (MyselfAdsManager.instance.isAds_GG2)
                {
                    if (successTime ==            successLevTime[sucessLevTimeIndex])
                    {
                        MyselfAdsManager.instance.CommonVideoShow();
                        LookAdsGetVIP.instance.lookAdsTime += 1;
                        PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);
                        sucessLevTimeIndex++;
                        successTime = 0;
                    }
                }
                    
            }
            else if (sucessLevTimeIndex == 1)
            {
                if (MyselfAdsManager.instance.isAds_GG2)
                {
                    if (successTime == successLevTime[sucessLevTimeIndex])
                    {
                        MyselfAdsManager.instance.CommonVideoShow();
                        LookAdsGetVIP.instance.lookAdsTime += 1;
                        PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);
                        sucessLevTimeIndex++;
                        successTime = 0;
                    }
                }
            }
            else if (sucessLevTimeIndex == 2)
            {
                if (MyselfAdsManager.instance.isAds_GG2)
                {
                    if (successTime == successLevTime[sucessLevTimeIndex])
                    {
                        MyselfAdsManager.instance.CommonVideoShow();
                        LookAdsGetVIP.instance.lookAdsTime += 1;
                        PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);
                        sucessLevTimeIndex = 0;
                        successTime = 0;
                    }
                }
            }
            winOrFailImage.sprite = winOrFailImageArray[0];
        }
        else if (result == MatchResult.Defeat)
        {
            winOrFailImage.sprite = winOrFailImageArray[1];
        }

        //1.重试按钮判断 3/31
        m_FailGameObject.SetActive(result == MatchResult.Defeat);
        // The retry button follows the defeat state alone, while the fail object is hidden again
        // below when isAds_GG2 is off.
        m_RVButton.gameObject.SetActive(result == MatchResult.Defeat);
        if(m_FailGameObject.activeSelf&& !MyselfAdsManager.instance.isAds_GG2)
        {
            m_FailGameObject.gameObject.SetActive(false);
        }
        if (result == MatchResult.Defeat)
        {
            if (MyselfAdsManager.instance.isAds_GG2)
            {
                defeatTime++;
            }
           
            if (defeatTime >=3)
            {
                if (MyselfAdsManager.instance.isAds_GG2)
                {
                    MyselfAdsManager.instance.CommonVideoShow();
                    LookAdsGetVIP.instance.lookAdsTime += 1;
                    PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);

                    defeatTime = 0;
                    
                }
            }
            // The retry countdown starts on every defeat, whether or not ads are on.
            m_RVButton.StartCountDownAnimation();
        }

        base.Show();
        print("结算");
       
        // An interstitial is asked for on every results screen; ADManager's flags and cooldown
        // decide whether one shows.
        ADManager._instance.showInsert();
    }

    /// <summary>
    /// Places the cursor on the last played step, then after 0.8 s moves it over 0.6 s to the
    /// current step. The `true` passed to SetUpdate makes the tween ignore Time.timeScale. Both
    /// steps are clamped to the list, so with 5 dots a step of 7 uses index 4.
    /// </summary>
    public static void FillSeries(ref List<MatchSerieDot> _MatchSeries, Image _Cursor)
    {
        TouchdownStreakMode mode = SingletonMB<GameModeManager>.Instance.GameMode as TouchdownStreakMode;

        int step = mode.GetCurrentStep(); 
        int mostAdvancedStep = mode.GetMostAdvancedStep();

        int numberOfStep = SingletonMB<GameModeManager>.Instance.ModeValue;
        int lastplayedstep = mode.GetLastStep();

        Vector3 cursorPosition = _Cursor.rectTransform.position;

        int lastLevel = Mathf.Clamp(lastplayedstep, 0, _MatchSeries.Count - 1);

        int nextLevel = Mathf.Clamp(step, 0, _MatchSeries.Count - 1);

        cursorPosition.y = _MatchSeries[lastLevel].RectTransform.position.y;
        _Cursor.rectTransform.position = cursorPosition;

        _Cursor.rectTransform.DOMoveY(_MatchSeries[nextLevel].RectTransform.position.y, 0.6f).SetDelay(0.8f)
                .SetUpdate(UpdateType.Normal, true)
                .SetEase(Ease.InOutElastic);

        for (int i = 0; i < _MatchSeries.Count; i++)
        {
            // The dot for the mode's final step (ModeValue - 1) is the win point.
            bool isWinPoint = i == (numberOfStep - 1);
            bool isLast = i == mode.GetLastStep();
            // After a lost game, a current step that is not the last played one is treated as
            // revived: it shows as a success and fades in.
            bool isRevivedStep = i == step && mode.LastGameWasLost && !isLast;

            if (mode != null && numberOfStep > i)
            {
                MatchResult result = MatchResult.Draw;
                // Steps before the current one show Success; steps not yet reached stay Draw.
                if (i < step || isRevivedStep)
                {
                    result = MatchResult.Success;
                }

                // Only the current step's dot is yellow.
                _MatchSeries[i].m_VisualMode = (i == nextLevel) ? MatchSerieDot.EDisplayMode.YELLOW : MatchSerieDot.EDisplayMode.BLACK;

                // Steps past the current one but already reached earlier show Defeat. For example,
                // with step 2 and a most advanced step of 4, dots 3 and 4 show Defeat.
                if (i > step && i <= mostAdvancedStep)
                {
                    _MatchSeries[i].Show(i + 1, MatchResult.Defeat, isWinPoint, isLast);
                }
                else
                {
                    _MatchSeries[i].Show(i + 1, result, isWinPoint, isLast);

                    if (isRevivedStep)
                    {
                        _MatchSeries[i].FadeSuccess(i + 1);
                    }
                }
            }
            else
            {
                // Dots past the mode's step count are hidden.
                _MatchSeries[i].Hide();
            }
        }
    }
}
