/*
 * Tracks total rewarded ad views toward a goal of 30, persisted under the key held in
 * lookAdsTime_Save, which the ad reward handlers in this document increment and save. Update
 * reloads the stored count each frame, so the label, slider and fill follow writes made elsewhere.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using static Managers.GameManager;

public class LookAdsGetVIP : MonoBehaviour
{
    public static LookAdsGetVIP instance;

    public string lookAdsTime_Save = "LookAdsTime_Save";

    public int lookAdsTime;

    public bool isCanUnlock;//解锁

    public Text lookAdsVip_Text;

    public GameObject fill;

    public Slider slider;

    //需要时点亮
    public Button getVIP_But;

    private void Awake()
    {
        instance = this;

    }
    // Start is called before the first frame update
    void Start()
    {
        lookAdsTime = PlayerPrefs.GetInt(lookAdsTime_Save, 0);

        if (lookAdsTime > 0)
        {
            fill.SetActive(true);
        }

        slider.value = (float)lookAdsTime / 30;
    }
    public void OnTest()
    {
        lookAdsTime = 30;

    }
    private void Update()
    {
        lookAdsTime = PlayerPrefs.GetInt(lookAdsTime_Save, 0);

        if (lookAdsTime > 0)
        {
            fill.SetActive(true);
        }

        // Runs every frame while the stored count is exactly 30, each time reporting the monthly
        // membership purchase as complete; from 30 up the VIP button is hidden.
        if (lookAdsTime == 30)
        {
            isCanUnlock = true;

            //获得
            UnLockItems();
        }

        if (lookAdsTime >= 30)
        {
            getVIP_But.gameObject.SetActive(false);

        }

        lookAdsVip_Text.text = "已看" + lookAdsTime + "/30次";

        slider.value = (float)lookAdsTime / 30;

    }

    public void UnLockItems()
    {
        Debug.Log("membershipmonthly" );
        CIAPManager.OnPurchaseComplete("com.midevik.ballmayhem.membershipmonthly");
    }
}
