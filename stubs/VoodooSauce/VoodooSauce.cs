// Stand-in for the VoodooSauce SDK (ads, purchases, analytics and A/B cohort service; absent here). The cohort is the one
// the host or SetPlayerCohort gives (none by default); interstitials call back at once; rewarded videos are available;
// premium is what EnablePremium stored; subscriptions are never active. Purchase answers the registered IPurchaseDelegate
// (declared in src/, so it is called by its member names) with OnPurchaseFailure: nothing is paid, unless a test called
// PayNextPurchase() first.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using UnityEngine.Purchasing;

public static class VoodooSauce
{
	const string c_PremiumKey = "VoodooSauce.Premium";
	static string s_Cohort;
	static object s_PurchaseDelegate;
	static bool s_PayNext;

	public static event Action SubscriptionsRefreshed;

	public static string GetPlayerCohort() { return s_Cohort; }

	public static void SetPlayerCohort(string _Cohort) { s_Cohort = _Cohort; }

	public static void ShowInterstitial(Action _OnComplete)
	{
		Debug.Log("[VoodooSauce] ShowInterstitial");
		if (_OnComplete != null) _OnComplete();
	}

	public static bool IsRewardedVideoAvailable() { return true; }

	public static void ShowCrossPromo(Action _OnShown, Action _OnFailed) { Debug.Log("[VoodooSauce] ShowCrossPromo"); }

	public static void HideCrossPromo() { Debug.Log("[VoodooSauce] HideCrossPromo"); }

	public static void OnGameStarted() { Debug.Log("[VoodooSauce] OnGameStarted"); }

	public static void OnGameFinished(bool _LevelComplete, float _Score) { Debug.Log("[VoodooSauce] OnGameFinished " + _LevelComplete + " " + _Score); }

	public static void EnablePremium() { PlayerPrefs.SetInt(c_PremiumKey, 1); }

	public static bool IsPremium() { return PlayerPrefs.GetInt(c_PremiumKey, 0) == 1; }

	public static bool IsSubscribed(string _ProductId) { return false; }

	public static void RegisterPurchaseDelegate(object _Delegate)
	{
		s_PurchaseDelegate = _Delegate;
		CallDelegate("OnInitializeSuccess");
	}

	public static void Purchase(string _ProductId)
	{
		bool paid = s_PayNext;
		s_PayNext = false;
		Debug.Log("[VoodooSauce] Purchase " + _ProductId + (paid ? ": paid" : ": unpaid"));
		if (paid) CallDelegate("OnPurchaseComplete", _ProductId);
		else CallDelegate("OnPurchaseFailure", _ProductId, PurchaseFailureReason.PaymentDeclined);
	}

	// Test hook: the next Purchase completes (paid) instead of failing.
	public static void PayNextPurchase() { s_PayNext = true; }

	static void CallDelegate(string _Method, params object[] _Args)
	{
		Type type = s_PurchaseDelegate == null ? null : s_PurchaseDelegate.GetType().GetInterface("IPurchaseDelegate");
		if (type == null) return;
		try { type.GetMethod(_Method).Invoke(s_PurchaseDelegate, _Args); }
		catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
	}
}

namespace Voodoo.Sauce.Internal
{
	public static class VoodooLog
	{
		public static void Log(string _Tag, string _Message) { Debug.Log("[" + _Tag + "] " + _Message); }

		public static void LogW(string _Tag, string _Message) { Debug.LogWarning("[" + _Tag + "] " + _Message); }
	}
}

namespace Voodoo.Core
{
	internal static class Marker { }
}
