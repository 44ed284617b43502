/*
 * Shows the player's currency count in the menu, shop, subscription, break and result phases. It
 * sets the displayed amount either at once or by counting toward it, and opens the IAP and
 * subscription popups from its buttons. Awake stores the view in the static instance field and
 * fetches both popup singletons.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Dalmevan.LevelViews;

public class CurrencyView : View<CurrencyView>
{
    public Text                     m_CurrencyText;
    public GameObject m_SubscriptionButton;
    private Animator                m_CurrencyAnimator;
    private IEnumerator             m_SetCurrencyProgress;
    public IAPView m_IAPView;
    SubscriptionView m_SubscriptionView;
    public static CurrencyView instance;
    protected override void Awake()
    {
        instance = this;
        base.Awake();

        m_IAPView = SingletonMB<IAPView>.Instance;
        m_SubscriptionView = SingletonMB<SubscriptionView>.Instance;

        m_CurrencyAnimator = GetComponent<Animator>();
    }

    void Start()
    {
        m_SubscriptionButton.SetActive(true);
    }

    public void DisplayEarnCurrency(bool _IsDisplayed)
    {
        if (_IsDisplayed)
            m_CurrencyAnimator.Play("Earn");
        else
            m_CurrencyAnimator.Play("Idle");
    }
    
    public void ShowSubscriptionPopup()
    {
        m_SubscriptionView.Show();

        // Reloads the saved ad-view count from PlayerPrefs into LookAdsGetVIP, using the key held
        // by that instance and 0 when nothing is stored.
        LookAdsGetVIP.instance.lookAdsTime = PlayerPrefs.GetInt(LookAdsGetVIP.instance.lookAdsTime_Save, 0);
        Debug.Log("观看shipin次数" + LookAdsGetVIP.instance.lookAdsTime);
    }

    protected override void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        switch (_Gamephase)
        {
            // The empty case labels fall through to Show, so all six phases display the view. Any
            // other phase hides it only if it is visible.
            case GamePhase.MAIN_MENU:
            case GamePhase.SHOP:
            case GamePhase.SUBSCRIPTION:
            case GamePhase.GAME_MODE_BREAK:

            case GamePhase.SUCCESS:
            case GamePhase.FAILURE:
                Show();
                break;


            default: if (m_Visible) Hide(); break;
        }
    }

    public void SetCurrency(int _StartValue, int _NewValue, bool _ProgressAnim = false)
    {
        // A running count is stopped first so two counters never write the text at once. The new
        // enumerator is started only when _ProgressAnim is true.
        if (m_SetCurrencyProgress != null)
            StopCoroutine(m_SetCurrencyProgress);
        m_SetCurrencyProgress = SetCurrencyProgress(_StartValue, _NewValue);

        if (_ProgressAnim)
            StartCoroutine(m_SetCurrencyProgress);
        else
            m_CurrencyText.text = _NewValue.ToString();
    }

    private IEnumerator SetCurrencyProgress(int _StartValue, int _ValueToReach)
    {
        float     delay                 = 1;
        int       valueToDisplay        = _StartValue;
        int       progressNumber        = _ValueToReach - _StartValue;
        // Spreads the change over about one second. Example: 100 to 550 gives 450 units about
        // 0.0022 s apart, and tick = (int)Clamp(4.5, 1, 100) = 4. The text then rises by 4 per
        // wait for 113 waits before 550 is written.
        float     delayBetweenUnits     = Mathf.Abs(delay / progressNumber);
        bool      isPositiveProgression = progressNumber > 0;
        int       tick                  = (int)Mathf.Clamp(0.01f / delayBetweenUnits, 1, 100);

        // Equal start and target give a zero difference, so the loop is skipped and only the
        // target is written.
        progressNumber                  = Mathf.Abs(progressNumber);

        while (progressNumber > 0)
        {
            m_CurrencyText.text     = valueToDisplay.ToString();
            valueToDisplay          += isPositiveProgression ? tick : -tick;
            progressNumber          -= tick;

            // A realtime wait keeps the count moving even when Time.timeScale is 0.
            yield return new WaitForSecondsRealtime(delayBetweenUnits);
        }

        m_CurrencyText.text = _ValueToReach.ToString();
        yield return null;
    }

    public void OnIAPButton()
    {
        m_IAPView.Show();
    }

}
