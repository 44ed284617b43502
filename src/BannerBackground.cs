/*
 * Shows or hides a banner background depending on premium status whenever the IAP manager reports
 * a change.
 */
using UnityEngine;

public class BannerBackground : MonoBehaviour
{
    RectTransform _rect;

    // Start is called before the first frame update
    void Start()
    {
        _rect = GetComponent<RectTransform>();
        // With no IAP manager present, the banner never reacts to premium changes.
        if (IAPManager.Instance != null)
            IAPManager.Instance.onPremiumChanged += OnPremiumChanged;
    }

    private void OnPremiumChanged()
    {
        RefreshPremiumState();
    }

    void RefreshPremiumState()
    {
         gameObject.SetActive(!VoodooSauce.IsPremium());
    }
    void Hide()
    {
        gameObject.SetActive(false);
    }

    void Show()
    {
        gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
    }
}
