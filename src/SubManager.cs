/*
 * Manages subscription perks once the purchase service is initialized. It checks both subscription
 * products and reverts subscription-only equipment when a subscription has lapsed. It also grants
 * a daily diamond reward and unlocks subscription items in the inventory. State is a persisted
 * last-reward date plus PlayerPrefs flags for an active subscription and for a popup already
 * shown. Reload relies on the managers and the date cached in Awake.
 */
using Managers;
using System;
using System.Collections.Generic;
using Dalmevan.LevelViews;

public class SubManager : SingletonMB<SubManager>
{
	#region Fields
	public List<ShopContentWrapper> m_ShopContents;

	public int m_DiamondsRewardEveryday;

	private PersistentVariable<string> m_LastLoginSubDate;

	private DateTime m_LastLoginSub;
	#endregion

	#region Properties
	private DateTime LastLoginSub
	{
		get { return m_LastLoginSub; }
		set
		{
			m_LastLoginSub = value;
			// Stored with the current culture's long date pattern, the same pattern Awake parses
			// back.
			m_LastLoginSubDate.Value = m_LastLoginSub.ToString("D");
		}
	}

	private IAPManager m_IAPManager;
	private InventoryManager m_InventoryManager;
	private SubscriptionView m_SubscriptionView;
	#endregion

	#region Unity Callbacks
	private void Awake()
	{
		m_IAPManager = SingletonMB<IAPManager>.Instance;
		m_InventoryManager = SingletonMB<InventoryManager>.Instance;
		m_SubscriptionView = SingletonMB<SubscriptionView>.Instance;

        // On the first run the default is today, so no daily reward is due until the date changes.
        m_LastLoginSubDate = new PersistentVariable<string>("LastLoginSub", DateTime.Now.ToString("D"));
        m_LastLoginSub = DateTime.Parse(m_LastLoginSubDate.Value);
    }

	private void Start()
	{
		// IAPManager lives across scenes, so the purchase service may be ready before this scene.
		if (m_IAPManager != null && m_IAPManager.initialized)
			Reload();
		else if (m_IAPManager != null)
			m_IAPManager.onInitSuccess += OnInitSuccess;
	}

	private void OnDestroy()
	{
	}
    #endregion

    // for debug
	private void Update()
	{
		if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.P))
			UnityEngine.PlayerPrefs.DeleteAll();
	}

	#region private methods
	private void OnInitSuccess()
	{
		Reload();
	}
	#endregion

	#region public methods
	public void Reload()
	{
		// Either the weekly or the monthly product counts as subscribed.
		bool _IsSub = VoodooSauce.IsSubscribed("com.sampledev.ballmayhem.membershipweekly") || VoodooSauce.IsSubscribed("com.sampledev.ballmayhem.membershipmonthly");

		if (!_IsSub)
		{
			// The stored flag is still on only when a subscription was active earlier, so
			// equipment reverts once per lapse.
			if (GetSubActive()) {
				RefreshRewardAfterUnsub(); //装备更改逻辑
			}
			SetSubActive(false);
		}

		RefreshData(true);
    }

    private void RefreshData(bool _IsSub)
	{
		CheckDailyReward();
        UnityEngine.Debug.Log("检查每天奖励");

        if (m_InventoryManager != null) {
            UnityEngine.Debug.Log("bool值" + _IsSub.ToString());
            for (int i = 0; i < m_InventoryManager.Items.Count; ++i)
			{
				// Only items unlocked by subscription are touched; items unlocked any other way
				// keep their state.
				if (m_InventoryManager.Items[i].m_UnlockingMethod == EUnlockingMethod.SUBSCRIPTION)
				{
					if (_IsSub) {
                        UnityEngine.Debug.Log("解锁相应MVP");
                        m_InventoryManager.Items[i].Unlock();
                    }
					else
						m_InventoryManager.Items[i].Lock();
				}
			}
		}
	}

	private void RefreshRewardAfterUnsub() {
		if (m_InventoryManager != null && m_InventoryManager.m_EquippedItems != null) {
			for (int i = 0; i < m_InventoryManager.m_EquippedItems.Count; ++i) {
                UnityEngine.Debug.Log("相应的值" + m_InventoryManager.m_EquippedItems[i].Value);
				// A value of -1 is reset to slot 0 before it is used as an index into the category
				// data.
				if (m_InventoryManager.m_EquippedItems[i].Value == -1) {
					m_InventoryManager.m_EquippedItems[i].Value = 0;
				}
				// The list index is cast to a shop category, so the list order must match the
				// category enum. A subscription item is swapped for item 0.
				if (m_InventoryManager.GetCategoryData((ShopView.EShopCategory)i)[m_InventoryManager.m_EquippedItems[i].Value].m_UnlockingMethod == EUnlockingMethod.SUBSCRIPTION) {
					m_InventoryManager.Equip(((ShopView.EShopCategory)i), 0);
				}
			}
		}
	}
	
	private void CheckDailyReward()
	{
		// A later day, month or year triggers the reward. A last date of 31 January with today
		// being 1 February passes on the month test.
		if (LastLoginSub.Day < DateTime.Now.Day || LastLoginSub.Month < DateTime.Now.Month || LastLoginSub.Year < DateTime.Now.Year)
		{
			GiveDailyDiamonds();
			LastLoginSub = DateTime.Now;
		}
	}

	private void GiveDailyDiamonds() {
        SingletonMB<Managers.GameManager>.Instance.AddCurrency(m_DiamondsRewardEveryday);
        SingletonMB<RewardView>.Instance.SetReward(m_DiamondsRewardEveryday);
    }

    public void PurchasedSubscriptionSuccess()
	{
		// The flag limits this to one bonus until Reload clears it after a lapse.
		if (!GetSubActive())
		{
            UnityEngine.Debug.Log("调用获得钻石");
			GiveDailyDiamonds();
			SetSubActive(true);
		}
    }

    public void ShowSubPopup() {
        // The popup is shown at most once, because the flag persists in PlayerPrefs.
        if (!AlreadyShowSubscriptionPopup()) {
            m_SubscriptionView.Show();
            UnityEngine.PlayerPrefs.SetInt("SHOWSUBPOPUP", 1);
        }
    }

    public bool AlreadyShowSubscriptionPopup() {
        return UnityEngine.PlayerPrefs.GetInt("SHOWSUBPOPUP", 0) == 1;
    }

    private bool GetSubActive()
	{
		return UnityEngine.PlayerPrefs.GetInt("CHECKSUB", 0) == 1;
	}

	private void SetSubActive(bool _State)
	{
		UnityEngine.PlayerPrefs.SetInt("CHECKSUB", _State ? 1 : 0);
	}
	#endregion
}
