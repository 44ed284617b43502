/*
 * Runs a daily ads-for-gems offer capped at 12 rewarded views, keeping today's count and its date
 * in PlayerPrefs. OnIAPButton loads the count, resets it when the stored date is not today, and
 * opens the purchase view. A rewarded video, whether from OnLookAdsFreeGems or
 * MyselfAdsManager.AddFreeGems, calls RefreshReward and then increments and saves the count.
 * Update copies the count into the label and slider every frame and hides the ad button once the
 * count exceeds 12, while a decaying random offset shakes that button whenever shake is positive.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Managers.GameManager;

public class FreeGems : MonoBehaviour
{

    public static FreeGems instance;

    public Text lookTime_Text;
    public Slider lookSlider;

    public float shakeAmount = 9f;//震动的大小参数（振幅）
    public float decreaseFactor = 1.0f;//震动的衰减系数
    private const string signDatePrefs = "SignData";

    public Text rewardView_Text1;
    public Text rewardView_Text2;

    public int getTime;
    public string getNumPrefs = "GetNum";

    DateTime today;
    DateTime signDate;

    public Button lookAdsGems;

    public float shake = 0f;  //抖动的强度
    Vector3 originalPos;

    public GameObject rewardView;

    public GameObject closeRewardViewBut;

    public GameObject subscriptionView_Panel;

    private void Awake()
    {
        instance = this;
        // today is read once here, so it keeps the launch date if a session runs past midnight.
        today = System.DateTime.Now;
    }

    private void OnEnable()
    {
        originalPos = lookAdsGems.transform.localPosition;
    }

    public void OnIAPButton()
    {
        getTime = PlayerPrefs.GetInt(getNumPrefs, 0);
        Debug.Log("数字" + (getTime / 12d));

        Debug.Log("{0}次" + getTime);
        if (getTime == 0)//第一次 保存
        {
            PlayerPrefs.SetString(signDatePrefs, today.ToString());
            PlayerPrefs.SetInt(getNumPrefs, getTime);
        }
        else if (getTime != 0)
        {
            // A missing date falls back to DateTime.MinValue, which is never the same day as
            // today, so the count resets.
            signDate = DateTime.Parse(PlayerPrefs.GetString(signDatePrefs, DateTime.MinValue.ToString()));
            //判断是不是同一天
            Debug.Log(signDate);
            if (!IsSameDay(signDate, today))
            {
                getTime = 0;
                PlayerPrefs.SetString(signDatePrefs, today.ToString());
                PlayerPrefs.SetInt(getNumPrefs, getTime);
            }


        }
        lookSlider.value = (float)getTime / 12;

        CurrencyView.instance.m_IAPView.Show();
    }

    private void Update()
    {
        if (shake > 0)
        {
            lookAdsGems.transform.localPosition = originalPos + UnityEngine.Random.insideUnitSphere * shakeAmount;
            // shake falls by decreaseFactor per second; with the default 1.0, a shake of 0.5 lasts
            // half a second.
            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            lookAdsGems.transform.localPosition = originalPos;
        }

        // At exactly 12 the label still reads 12/12; only a count above 12 hides the ad button.
        if (getTime <= 12)
        {
            lookTime_Text.text = "今天已观看（" + getTime + "/12)次";
            lookSlider.value = (float)getTime / 12;
        }
        else
        {
            lookTime_Text.text = "今天看太多啦！不如明天再来看看吧！";
            lookAdsGems.gameObject.SetActive(false);
        }

    }
    public void OnLookAdsFreeGems()
    {
        if (getTime < 12)
        {
            ADManager._instance.showVideo(() =>
            {
                print("这里写获得奖励的方法");

                //观看广告时间
                LookAdsGetVIP.instance.lookAdsTime++;
                PlayerPrefs.SetInt(LookAdsGetVIP.instance.lookAdsTime_Save, LookAdsGetVIP.instance.lookAdsTime);

                Debug.Log("领奖励");

                RefreshReward();
                getTime++;

                Debug.Log("领奖" + getTime);

                PlayerPrefs.SetInt(getNumPrefs, getTime);

                lookSlider.value = (float)getTime / 12;

            }, null);
        }

        CurrencyView.instance.m_IAPView.OnClose();
    }

    public void RefreshReward()
    {
        Debug.Log("二次" + getTime);
        // Called before the count is incremented, so it tests how many views were already rewarded
        // today: 0, 3, 6 and 9 give 200, and every other count gives 100.
        if (getTime == 1 || getTime % 3 != 0)
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(100);
            rewardView_Text1.text = ("你收到了");
            rewardView_Text2.text = ("100");

            closeRewardViewBut.SetActive(true);
            rewardView.GetComponent<CanvasGroup>().alpha = 1f;
        }
        else
        {
            SingletonMB<Managers.GameManager>.Instance.AddCurrency(200);
            rewardView_Text1.text = ("你收到了");
            rewardView_Text2.text = ("200");

            Debug.Log("免费钻石");

            closeRewardViewBut.SetActive(true);
            rewardView.GetComponent<CanvasGroup>().alpha = 1f;
        }

    }

    public void OnCloseRewardView()
    {
        closeRewardViewBut.SetActive(false);

        rewardView.GetComponent<CanvasGroup>().alpha = 0f;

        Debug.Log("关闭消息");
    }

    public bool IsSameDay(DateTime first, DateTime second)
    {
        // Compares calendar dates only, ignoring the time of day.
        return first.Year == second.Year && first.Month == second.Month && first.Day == second.Day;
    }

}
