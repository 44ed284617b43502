/*
 * Receives in-app purchase callbacks and turns each completed purchase into game effects. Awake
 * keeps the object across scene loads, registers it as the purchase delegate and hooks
 * subscription refreshes, which OnDestroy unhooks. OnPurchaseComplete matches the product id
 * against fixed strings. One id enables premium and hides ads, five credit diamond packs, and two
 * subscription ids mark the subscription bought, reload it and return to the main menu. Failures
 * are logged and shown through RewardView.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Voodoo.Sauce.Internal;

internal class IAPManager : SingletonMB<IAPManager>, IPurchaseDelegate
{
	public delegate void OnInitSuccess();

	public delegate void OnPremiumChanged();

	/// <summary>
	/// Set only by OnInitializeSuccess, so a failed initialization leaves it false.
	/// </summary>
	private bool m_Initialized;

	public event OnPremiumChanged onPremiumChanged;

	public event OnInitSuccess onInitSuccess;

	public bool initialized => m_Initialized;

	private void Awake()
	{
		Object.DontDestroyOnLoad(base.gameObject);
		VoodooSauce.RegisterPurchaseDelegate(this);
		VoodooSauce.SubscriptionsRefreshed += RefreshSubscription;
	}

	private void OnDestroy()
	{
		VoodooSauce.SubscriptionsRefreshed -= RefreshSubscription;
	}

	public void Purchase(string _ProductId)
	{
		VoodooLog.Log("IAPManager", "Purchasing " + _ProductId + "...");
		VoodooSauce.Purchase(_ProductId);
	}

	public void OnInitializeSuccess()
	{
		VoodooLog.Log("IAPManager", "IAP Initialized");
		m_Initialized = true;
		// Invoking an event with no subscribers would throw NullReferenceException, hence the
		// check.
		if (this.onInitSuccess != null)
		{
			this.onInitSuccess();
		}
	}

	public void OnInitializeFailure(InitializationFailureReason reason)
	{
		VoodooLog.Log("IAPManager", "IAP Initialization failed");
	}

	public void OnPurchaseComplete(string productId)
	{
		// Ids are compared exactly and case-sensitively, and an id that matches none of these
		// branches is ignored.
		if (productId.Equals("com.examplestudio.ballmayhem.noads"))
		{
			VoodooSauce.EnablePremium();
			SingletonMB<RewardView>.Instance.SetNoAds();
			if (this.onPremiumChanged != null)
			{
				this.onPremiumChanged();
			}
		}
		else if (productId.Equals("com.examplestudio.ballmayhem.diamond1"))
		{
			// Each diamond pack credits the currency and shows the same amount in RewardView, e.g.
			// the second pack adds 1050.
			SingletonMB<Managers.GameManager>.Instance.AddCurrency(450);
			SingletonMB<RewardView>.Instance.SetReward(450);
		}
		else if (productId.Equals("com.examplestudio.ballmayhem.diamond2"))
		{
			SingletonMB<Managers.GameManager>.Instance.AddCurrency(1050);
			SingletonMB<RewardView>.Instance.SetReward(1050);
		}
		else if (productId.Equals("com.examplestudio.ballmayhem.diamond3"))
		{
			SingletonMB<Managers.GameManager>.Instance.AddCurrency(2250);
			SingletonMB<RewardView>.Instance.SetReward(2250);
		}
		else if (productId.Equals("com.examplestudio.ballmayhem.diamond4"))
		{
			SingletonMB<Managers.GameManager>.Instance.AddCurrency(7500);
			SingletonMB<RewardView>.Instance.SetReward(7500);
		}
		else if (productId.Equals("com.examplestudio.ballmayhem.diamond5"))
		{
			SingletonMB<Managers.GameManager>.Instance.AddCurrency(17500);
			SingletonMB<RewardView>.Instance.SetReward(17500);
		}
		else if (productId.Equals("com.examplestudio.ballmayhem.membershipweekly"))
		{
			SingletonMB<SubManager>.Instance.PurchasedSubscriptionSuccess();
			// Reloads subscription state right after marking it bought, before switching to the
			// main menu phase.
			RefreshSubscription();
			SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
			Debug.Log("ON PURCHASE SUB COMPLETE == WEEK");
		}
		else if (productId.Equals("com.examplestudio.ballmayhem.membershipmonthly"))
		{
			SingletonMB<SubManager>.Instance.PurchasedSubscriptionSuccess();
			RefreshSubscription();
			SingletonMB<FSMManager>.Instance.ChangePhase(GamePhase.MAIN_MENU);
			Debug.Log("ON PURCHASE SUB COMPLETE == MONTH");
		}
	}

	public void RefreshSubscription()
	{
		// Guards against SubManager not existing, since this also runs from the
		// subscriptions-refreshed event hooked in Awake.
		if (SingletonMB<SubManager>.Instance != null)
		{
			SingletonMB<SubManager>.Instance.Reload();
		}
	}

	public void OnPurchaseFailure(string productId, PurchaseFailureReason reason)
	{
		VoodooLog.LogW("IAPManager", string.Format("Error while purchasing. Bundle id provided: {0}, reason: {1}", productId, reason));
		SingletonMB<RewardView>.Instance.SetFailed();
	}
}
