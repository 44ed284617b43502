/*
 * Connects the game to an Android Java class (named by calssl) that shows banner, interstitial and
 * rewarded video ads, and carries the results back to Unity listeners. Awake keeps a single
 * instance alive across scenes and sets isGuoNei from Locale_area. Start then reads the ad type
 * through getGGType, picks the interstitial cooldown and shows the first banner. Update counts
 * down that cooldown, asks for a banner again every 30 seconds and runs the callbacks queued by
 * setTimeOut. The showVideo overloads store a listener, and the onVideo* methods pass each result
 * on to it. A PlayerPrefs "pay_noad" value of 1, or a ggtype of 0, suppresses ads; in that case
 * videos grant their reward at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/*2020.12.21
 * 将插屏展示方式调整
 * 展示一段时间间隔  insertTimeLimit
*/
public class ADManager : MonoBehaviour
{
    #region 参数介绍
    /// <summary>
    /// EN means overseas and CN means domestic; Awake turns this value into isGuoNei.
    /// </summary>
    public enum LocaleArea
    {
        EN,
        CN
    }
    /// <summary>
    /// 勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除
    /// </summary>
    [Tooltip("勾选每次都会清除数据，单次清除可选择菜单里的SDKTool,清除")]
    public bool cleanData;
    /// <summary>
    /// 广告种类
    /// 1.默认包含所有的广告种类
    /// 2.排除互动种类
    /// 3.仅包含banner，插屏，激励视频 
    /// 4.此项暂时不找出，海外版是3
    /// </summary>
    [Tooltip("广告策略，海外版会自动设置固定3")]
    public int ggtype;

    /// <summary>
    /// Number of InertEnable enables that must pass before they ask for an interstitial. The test
    /// is strictly greater-than, so with 0 the very first enable already asks.
    /// </summary>
    [HideInInspector]
    public int startAdtime;

    /// <summary>
    /// 国内国外
    /// </summary> 
    [Tooltip("国家地区，cn：国内，en：海外")]
    public LocaleArea Locale_area;
    /// <summary>
    /// Besides the toast language, false makes getGGType force ggtype to 3, hides the logo and lets
    /// Update run the insertcount timer.
    /// </summary>
    [HideInInspector]
    public bool isGuoNei = false;
    public static ADManager _instance = null;
    #endregion

    [Tooltip("是否开启自动弹插屏")]
    public bool hasInsert_Seconds=true;
    [Tooltip("自动弹插屏的间隔设置秒")]
    public int hasInsert_Seconds_time = 30;


    /// <summary>
    /// Maps each pending callback to its seconds left. Dictionary.Add throws if an equal delegate
    /// is already waiting.
    /// </summary>
    Dictionary<System.Action, float> times = new Dictionary<System.Action, float>();


    /// <summary>
    /// action and falsecb are filled only by the Action overload of showVideo; the ADCallback
    /// overload clears them.
    /// </summary>
    System.Action action;
    System.Action falsecb;

    /// <summary>
    /// Java class on which every static ad call in this class is made.
    /// </summary>
    [HideInInspector]
    public string calssl = "com.game.common.UnityMainActivity";

    /// <summary>
    /// Seconds between the banner re-requests made in Update.
    /// </summary>
    float bannerInterval = 30;

    /// <summary>
    /// Interstitial cooldown still remaining, in unscaled seconds; showInsert refuses to show while
    /// it is above 0.
    /// </summary>
    float insertTimeCount;
    /// <summary>
    /// Set in Start from ggtype: 1 gives 60, 2 gives 20, 3 gives 1. Any other value leaves it at 0,
    /// which means no cooldown.
    /// </summary>
    int insertTimeLimit;

    /// <summary>
    /// Period in seconds after which Update sets insertcount back to 0.
    /// </summary>
    float inserttime = 60;

    GameObject logoimg;

    float bannerTimer;
    float insertcount;

    GameObject insertobj;
    GameObject banerobj;
    GameObject videoobj;
    GameObject entergameCenter;

    System.Action acbb;
    float timet;
    int lianxfailedtime;

    void Awake()
    {
        print("===awake==");

        if (_instance == null)
        {
            _instance = this;
        }
        else
        {
            // When a second manager wakes, its own object is destroyed, so only the first one
            // answers the Java callbacks.
            Destroy(gameObject);
        }

        

        // The manager must survive scene loads, because onVideoComplete looks for it by name.
        DontDestroyOnLoad(gameObject);
        if(Locale_area== LocaleArea.EN)
        {
            isGuoNei = false;
        }
        else if(Locale_area==LocaleArea.CN)
        {
            isGuoNei = true;
        }

    }
    void Start()
    {
        print("===Start==");
        // Overwrites the Inspector value with the one from Java. It must run after Awake, because
        // getGGType reads isGuoNei.
        ggtype = getGGType();
        if (ggtype == 1)
        {
            insertTimeLimit = 60;
        }
        else if (ggtype == 2)
        {
            insertTimeLimit = 20;
        }
        else if (ggtype == 3)
        {
            insertTimeLimit = 1;
        }
        // These child paths must exist. Transform.Find returns null for a missing child, and
        // .gameObject on null throws.
        logoimg = transform.Find("Canvas").Find("Image").gameObject;
        insertobj = transform.Find("Canvas").Find("ADTest").Find("InsertTest").gameObject;
        banerobj = transform.Find("Canvas").Find("ADTest").Find("bannerTest").gameObject;
        videoobj = transform.Find("Canvas").Find("ADTest").Find("videoTest").gameObject;
        entergameCenter= transform.Find("Canvas").Find("ADTest").Find("gameCenterDialog").gameObject;

        float banner_height = banerobj.GetComponent<RectTransform>().rect.height;

        // Raises the centre of the banner test object by half its height; for example, a height of
        // 100 puts it at y 50, so a centred pivot lands its bottom edge on y 0.
        banerobj.transform.position = new Vector3(banerobj.transform.position.x, 0 + banner_height / 2, banerobj.transform.position.z);


        if (isGuoNei)
        {
            logoimg.SetActive(true);
            Invoke("logo", 2.5f);

           

        }
        else
        {
            logoimg.SetActive(false);
        }
        // Only the first banner request happens here; Update repeats it every bannerInterval
        // seconds.
        showBanner();

    }

    /// <summary>
    /// Callback runs once from Update after `time` unscaled seconds, so it still fires while
    /// Time.timeScale is 0.
    /// </summary>
    public void setTimeOut(Action callback, float time)
    {
        times.Add(callback, time);
    }

    void logo()
    {
        logoimg.SetActive(false);
    }
    // Update is called once per frame
    void Update()
    {
        // Unscaled time keeps the cooldown running while the game is paused.
        if (insertTimeCount > 0)
        {
            insertTimeCount -= Time.unscaledDeltaTime;
        }


        bannerTimer += Time.unscaledDeltaTime;
        if (bannerTimer >= bannerInterval)
        {
            bannerTimer = 0;
            showBanner();
        }
        // Only on overseas builds with hasInsert_Seconds set does insertcount advance; it wraps to
        // 0 every inserttime (60) seconds.
        if (!isGuoNei&&hasInsert_Seconds)
        {
            insertcount += Time.unscaledDeltaTime;
            if (insertcount >= inserttime)
            {
                insertcount = 0;
            }
        }
        // Keys are copied first because entries are changed and removed inside the loop. Each
        // action is removed when its time reaches 0 and then runs once, so it may set itself again.
        List<Action> keyslist = new List<Action>(times.Keys);

        for (int i = 0; i < keyslist.Count; i++)
        {
            System.Action key = keyslist[i];
            times[key] = times[key] - Time.unscaledDeltaTime;
            // For example, with 0.5 s left and a 0.6 s frame, the value becomes -0.1, so the entry
            // is removed and then invoked.
            if (times[keyslist[i]] <= 0)
            {

                times.Remove(keyslist[i]);

                keyslist[i].Invoke();
            }
        }
    }

    #region interface
    //vivo进入游戏中心接口

    Action enterVivoGameCenterCallback;

    /// <summary>
    /// The callback is kept and runs on each later enterVivoGameCenterSucccess call, until another
    /// call replaces it.
    /// </summary>
    public void enterVivoGameCenter(Action successCallback)
    {
        enterVivoGameCenterCallback = successCallback;
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("enterVivoGameCenter");
    }
    public void enterVivoGameCenterSucccess()
    {
        if (enterVivoGameCenterCallback!=null)
        {
            enterVivoGameCenterCallback();
        }
    }



    //插屏调用
    public void showInsert()
    {
        // Checks run in this order: paid removal, ads off, cooldown. With ggtype 2, a second call
        // 5 s after the first is refused and logs 15 seconds remaining.
        if(PlayerPrefs.GetInt("pay_noad", 0)==1)
        {
            print("==haspaynoad==");
            return;
        }
        if (ggtype == 0)
        {
            print("==ggtype == 0==");
            return;
        }
        if (insertTimeCount > 0)
        {
            print("==插屏间隔未到=="+ insertTimeCount);
            return;
        }
        // The cooldown starts before the Java call, so it runs even if no ad ends up showing.
        insertTimeCount = insertTimeLimit;
        print("==showInsert==");
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showInsert");
    }

    //banner调用
    public void showBanner()
    {
        // No cooldown applies here; Update calls this every 30 seconds.
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            return;
        }
        if(PlayerPrefs.GetInt("pay_noad", 0)==1)
        {
            print("==haspaynoad==");
            return;
        }

        print("==showBanner==");
        
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showBanner");
    }

    ADCallback adcallback;
    /// <summary>
    /// ADIndex goes back with every ADCallback method, so one listener can tell its video requests
    /// apart.
    /// </summary>
    int ADIndex;

    /// <summary>
    /// 视频载面广告类接口调用
    /// </summary>
    public void showVideo(ADCallback callback,int index)
    {
        // Clearing action and falsecb leaves adcallback, with this index, the only listener for this video.
        action = null;
        falsecb = null;
        print("==showVideo==");

        ADIndex = index;
        adcallback = callback;


        // With ads off or removed by payment, the reward goes out at once through onVideoComplete
        // and no video is shown.
        if (ggtype == 0)
        {
            print("==ggtype=0=");
            onVideoComplete();
            return;
        }


        if (PlayerPrefs.GetInt("pay_noad", 0) == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }

        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");




    }
    //用户协议
    public void yizc()
    {
        print("==yszc==");

        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("yszc");
    }
    //游戏联动
    public void more()
    {
        print("==more==");

        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("more");
    }

    /// <summary>
    /// 视频插屏 公用
    /// </summary>
    /// <param name="action1">统一回调</param>
    /// <param name="falsecb">广告失败</param>
    public void showVideo(System.Action action1,System.Action falsecb=null)
    {
        // Clearing adcallback keeps an earlier listener from hearing of this video.
        adcallback = null;
        action = action1;
        this.falsecb = falsecb;

        // Same shortcut as the ADCallback overload: the reward is paid at once, with no video.
        if (ggtype == 0)
        {
            onVideoComplete();
            return;
        }

        if (PlayerPrefs.GetInt("pay_noad", 0) == 1)
        {
            print("==haspaynoad==");
            onVideoComplete();
            return;
        }
        print("==showVideo==");


       AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("showVideo");

    }

    System.Action exitcb;
    /// <summary>
    /// Runs the single callback kept by reigstExitCb; each new registration replaces the previous
    /// one.
    /// </summary>
    public void unityExitGame()
    {
        print("==unityExitGame==");
        if (exitcb!=null)
        {
            exitcb();
        }
    }
    public void reigstExitCb(System.Action callback)
    {
        exitcb = callback;
    }

    /// <summary>
    /// 退出充觉调用
    /// </summary>
    public void exitGame()
    {
        // The interstitial still goes through showInsert's payment, type and cooldown checks
        // before Java is asked to exit.
        showInsert();
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("exitGame");
    }


    /// <summary>
    /// 获取当前类型
    /// </summary>
    /// <returns></returns>
    public int getGGType()
    {
        // Reads getGGtype from Unity's current Android activity and also stores it in the ggtype
        // field. The using blocks release the Java references. Overseas builds then override the
        // value with 3.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject javaObj = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ggtype = javaObj.Call<int>("getGGtype");
            }
        }
        if(isGuoNei==false)
        {
            ggtype = 3;
        }


         print("==ggtype==" + ggtype);
        return ggtype;

    }
    #endregion

    public void androidToast(string str)
    {
        AndroidJavaClass jc = new AndroidJavaClass(calssl);
        jc.CallStatic("androidToast", str);
    }

    #region c_回调
    public void onVideoComplete()
    {
        // Returns without paying when no GameObject named exactly "ADManager" exists, so the
        // manager's object must keep that name.
        if(GameObject.Find("ADManager")==null)
        {
            print("ADManager");
            return;
        }



        print("==onVideoComplete==");
        // action takes priority and is paid once per request; adcallback is used only when no action is set.
        if (action != null)
        {
            action();
            action = null;
        }
        else if (adcallback!=null)
        {
            adcallback.onVideoComplete(ADIndex);
        }
        if (isGuoNei)
        {
            androidToast("成功获得奖励");
        }
        else
        {
            androidToast("Reward for success");
        }
    }

    /// <summary>
    /// Both kinds of listener are told about the failure; the stored action stays set.
    /// </summary>
    public void onVideoFailed()
    {
        print("==onVideoFailed==");
        if (adcallback != null)
        {
            adcallback.onVideoFailed(ADIndex);
        }
        if (falsecb!=null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            androidToast("暂时无广告");
        }
        else
        {
            androidToast("No advertising for the time being");
        }
    }

    /// <summary>
    /// A closed video counts as a failure for falsecb, so an unfinished view gets the same handling
    /// as no ad at all.
    /// </summary>
    public void onVideoClose()
    {
        print("==onVideoClose==");
        if (adcallback != null)
        {
            adcallback.onVideoClose(ADIndex);
        }
        if (falsecb != null)
        {
            falsecb();
        }
        if (isGuoNei)
        {
            androidToast("未观看完整视频无法获得奖励");
        }
        else
        {
            androidToast("No reward for not watching full video");
        }
    }

    /// <summary>
    /// Only the ADCallback listener hears about the show; the Action overload has no show hook.
    /// </summary>
    public void onVideoShow()
    {
        print("==onVideoShow==");
        if (adcallback != null)
        {
            adcallback.onVideoShow(ADIndex);
        }
        if (isGuoNei)
        {
            androidToast("观看完整视频可获得奖励");
        }
        else
        {
            androidToast("Watch the full video for a reward");
        }
    }
    #endregion
}

/// <summary>
/// Asks for an interstitial each time its object is enabled, once enough enables have passed. With
/// startAdtime 2, the third enable is the first to ask, and every later enable asks too, subject to
/// showInsert's cooldown.
/// </summary>
public class InertEnable : MonoBehaviour
{
   public  bool isdelay;
    void OnEnable()
    {

        enableCount++;
        if(isdelay)
        {
            // isdelay delays the check by 0.01 s; the count has already been raised at this point.
            Invoke("iv", 0.01f);
            return;
        }
        iv();
    }

    /// <summary>
    /// Static, so the count is shared by every InertEnable and keeps growing for the whole session.
    /// </summary>
    static int enableCount;

    void iv()
    {
        print(gameObject.name+"==onenable"+enableCount);
        if(enableCount> ADManager._instance.startAdtime)
        {
            ADManager._instance.showInsert();

        }
    }
}
