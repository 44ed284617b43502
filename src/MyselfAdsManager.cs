/*
 * Connects game code to the current Android activity, invoking its methods by name for
 * interstitials, videos and exit. GetJudgmentNumberAds picks an ad mode by string: modes 0 and 1
 * also hide the currency panel and reward buttons, mode 1 adds interstitials on Escape, and mode 2
 * shows one on return from the background. AddFreeGems, Resurgence and DoubleStar each add one to
 * the shared 30-view counter in LookAdsGetVIP before granting their own reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MyselfAdsManager : MonoBehaviour
{
    public static MyselfAdsManager instance;

    private AndroidJavaClass _jc;

    private AndroidJavaObject _jo;
    public bool isAds_GG0;
    public bool isAds_GG1;
    public bool isAds_GG2;

    public bool isShow;
    public bool isPause;

    public int isFirst;

    public float startHitTime;

    public GameObject currencyView_Panel;

    public GameObject rvAnim_But;

    public GameObject rvDoubleXP_But;

    public RankingManager m_RankingManager1;

    public Button containerBut;


    private void Awake()
    {
        instance = this;

        _jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        // The activity is fetched once and reused by every native call below.
        _jo = _jc.GetStatic<AndroidJavaObject>("currentActivity");

    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isAds_GG1)
            {
                // isFirst lets the first Escape press show an ad without isShow being set; after
                // each ad, isShow stays false until ResetTime sets it again 60 seconds later.
                if (isFirst == 0)
                {
                    CommonAdsShow();
                    isFirst = isFirst + 1;
                    isShow = false;
                    StartCoroutine("ResetTime");
                }
                else if (isShow)
                {
                    CommonAdsShow();
                    isShow = false;
                    StartCoroutine("ResetTime");
                }

            }

            // Runs on every Escape press, whatever the ad mode.
            ExitAds();

        }
    }

    public IEnumerator ResetTime()
    {
        // Scaled time, so this wait stretches while timeScale is below 1.
        yield return new WaitForSeconds(60f);
        isShow = true;
    }



    private void OnApplicationFocus(bool focus)
    {
        if (focus)
        {
            Debug.Log("进入前台");
            // Example: backgrounded at 100 s and refocused at 108 s is 8 s, so no ad; refocused at
            // 112 s is 12 s, so an ad shows under mode 2.
            if ((Time.realtimeSinceStartup - startHitTime) >= 10f && isAds_GG2)
            {
                Debug.Log("展示插屏广告");
                CommonAdsShow();
            }

        }
        else
        {
            Debug.Log("进入后台");
            startHitTime = Time.realtimeSinceStartup;

        }

    }


    public void GetJudgmentNumberAds(string adsNum)
    {
        // Values are matched as exact strings; others change nothing, and no flag is cleared here.
        if (adsNum == "0")
        {
            isAds_GG0 = true;
            currencyView_Panel.SetActive(false);
            rvAnim_But.SetActive(false);
            rvDoubleXP_But.SetActive(false);
            containerBut.GetComponent<Button>().enabled=false;
        }
        else if (adsNum == "1")
        {
            isAds_GG1 = true;
            currencyView_Panel.SetActive(false);
            rvAnim_But.SetActive(false);
            rvDoubleXP_But.SetActive(false);
            containerBut.GetComponent<Button>().enabled=false;
        }
        else if (adsNum == "2")
        {
            isAds_GG2 = true;

        }


    }

    //判断内购版本
    public void SetInspirationAdsType(int ggNum)
    {
        _jo.Call("ShowInsertGG1", ggNum);
    }

    //广告广播激励的方法 
    public void AddFreeGems(string reward)
    {

        Debug.Log(reward);

        //观看广告时间
        LookAdsGetVIP.instance.lookAdsTime++;
        PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);



        // The 30-view counter above rises even after today's 12 rewards are used up.
        if (FreeGems.instance.getTime < 12)
        {
            Debug.Log("领奖励");

            FreeGems.instance.RefreshReward();
            FreeGems.instance.getTime++;

            FreeGems.instance.lookSlider.value = (float)FreeGems.instance.getTime / 12; 
            Debug.Log("领奖" + FreeGems.instance.getTime);

            PlayerPrefs.SetInt(FreeGems.instance.getNumPrefs, FreeGems.instance.getTime);
        }
    }

    //复活
    public void Resurgence(string reward)
    {
        Debug.Log(reward);

        //观看广告时间
        LookAdsGetVIP.instance.lookAdsTime++;
        PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);

        //视图上的复活
        SkipRVByCurrencyButton.instance.OnResurgence_ButClick();

    }
    //双倍星星
    public void DoubleStar(string reward)
    {

        //观看广告时间
        LookAdsGetVIP.instance.lookAdsTime++;
        PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);

        
        Debug.Log("双倍星星奖励领取");

        // Awards the success XP gain through the ranking manager, then hides the button that
        // offered it.
        m_RankingManager1.EarnXP(m_RankingManager1.m_GameManager.GetXPGain(MatchResult.Success), true);

        rvDoubleXP_But.SetActive(false);

        Dalmevan.LevelViews.RankingView.Instance.JieWei();
    }

    public void CommonVideoShow()
    {
        _jo.Call("ShowAdsGG2");
    }
    public void CommonAdsShow()
    {
        _jo.Call("ShowAdsGG");
    }

    public void ExitAds()
    {
        _jo.Call("ExitGame");
    }

    public void SureExitGame(bool confirmed)
    {
        Debug.Log("确认退出" + confirmed);
        // Quits regardless of confirmed, which is only logged.
        Application.Quit();
    }

}
