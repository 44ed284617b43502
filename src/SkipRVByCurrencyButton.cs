using UnityEngine;

/// <summary>
/// Revive after a lost match or round: MyselfAdsManager.Resurgence lands here once the phone reports
/// the rewarded video watched.
/// </summary>
public class SkipRVByCurrencyButton : MonoBehaviour
{
    public static SkipRVByCurrencyButton instance;

    void Awake()
    {
        instance = this;
    }

    public void OnResurgence_ButClick()
    {
        SingletonMB<Managers.GameManager>.Instance.OnRVShownWhileFailure();
    }
}
