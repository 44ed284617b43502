/*
 * Checks gem income, ads and purchases by driving Session commands and by sending messages to
 * ADManager and MyselfAdsManager as the phone would. Gems reads the CurrencyView balance after a
 * 3-second wait, and s_FreeVideo is one full free-gems video from store to completion.
 * VideoListener records the ADCallback calls it gets, so tests can see which receiver a video
 * outcome reached. The daily limits are moved by writing the saved keys GetNum, SignData and
 * LastLoginSub to PlayerPrefs directly.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MoneyTests
{
	/// <summary>
	/// One rewarded free-gems video: open the store, request the video, then report it complete.
	/// </summary>
	private static readonly string[] s_FreeVideo = { "click OnIAPButton", "click OnLookAdsFreeGems", "message ADManager onVideoComplete" };

	private static int Gems(Session _Session)
	{
		// Takes the first number after [CurrencyView]; if the view is not shown, the empty group
		// makes int.Parse throw.
		return int.Parse(Regex.Match(_Session.Run("wait 3", "show"), @"\[CurrencyView\] (\d+)").Groups[1].Value);
	}

	/// <summary>Team A scores (the Ball's touchdown event stands in for the play) and the break is skipped.</summary>
	private static string Touchdown(Session _Session)
	{
		Ball.Instance.OnTouchDown(Team.A, null);
		// A second show after the skip captures the phase that follows the break.
		return _Session.Run("wait 3", "show", "click OnSkip", "wait 1", "show");
	}

	private static void WatchVideos(Session _Session, int _Count)
	{
		for (int i = 0; i < _Count; i++)
			_Session.Run(s_FreeVideo);
	}

	[Fact]
	public void StorePurchaseStaysUnpaidAndShowsTheFailure()
	{
		Session _Session = new Session();
		Assert.Contains("[IAPView] 今天已观看（0/12)次  buttons: Buy_noads, Buy_diamond1", _Session.Run("click OnIAPButton", "show"));
		// Without PayNextPurchase a purchase shows the failure reward text and pays nothing.
		Assert.Contains("[RewardView] 购买失败 | OK", _Session.Run("click Buy_diamond5", "show"));
		Assert.Equal(0, Gems(_Session));
		Assert.DoesNotContain("[IAPView]", _Session.Run("click OnContinueButton", "click OnClose", "show"));
	}

	[Fact]
	public void FreeGemsVideoIsPaidWhenThePhoneAnswers()
	{
		Session _Session = new Session();
		_Session.Run("click OnIAPButton", "click OnLookAdsFreeGems");
		Assert.Equal(0, Gems(_Session));
		// Only the completion message pays, 200 gems, and the reward popup opens.
		string _Shown = _Session.Run("message ADManager onVideoComplete", "wait 3", "show");
		Assert.Contains("[CurrencyView] 200", _Shown);
		Assert.Contains("[FreeGemsRewardView] 你收到了 | 200  buttons: OnCloseRewardView", _Shown);
		Assert.DoesNotContain("[FreeGemsRewardView]", _Session.Run("click OnCloseRewardView", "show"));
		// The subscription counter counts this one video: 1 of 30.
		Assert.Contains("已看1/30次", _Session.Run("click ShowSubscriptionPopup", "show"));
		// A second completion with no video requested pays nothing, so the balance stays 200.
		_Session.Run("message ADManager onVideoComplete");
		Assert.Equal(200, Gems(_Session));
	}

	/// <summary>An ADCallback listener that writes down what it hears.</summary>
	private sealed class VideoListener : ADCallback
	{
		public string m_Heard = "";
		public void onVideoComplete(int _Index) { m_Heard += "complete " + _Index + "; "; }
		public void onVideoFailed(int _Index) { m_Heard += "failed " + _Index + "; "; }
		public void onVideoClose(int _Index) { m_Heard += "close " + _Index + "; "; }
		public void onVideoShow(int _Index) { m_Heard += "show " + _Index + "; "; }
	}

	[Fact]
	public void ListenerVideoRunsNoEarlierFailureCallback()
	{
		Session _Session = new Session();
		int _Failures = 0;
		// The first video uses delegate callbacks, and its failure callback fires once. The
		// listener video that follows replaces it, so later failure and close messages reach only
		// the listener and _Failures stays 1.
		ADManager._instance.showVideo(() => { }, () => _Failures++);
		_Session.Run("message ADManager onVideoFailed");
		VideoListener _Listener = new VideoListener();
		ADManager._instance.showVideo(_Listener, 2);
		_Session.Run("message ADManager onVideoFailed", "message ADManager onVideoClose");
		Assert.Equal(1, _Failures);
		Assert.Equal("failed 2; close 2; ", _Listener.m_Heard);
	}

	[Fact]
	public void FreeGemsVideoIsNotReportedToAnEarlierListener()
	{
		Session _Session = new Session();
		VideoListener _Listener = new VideoListener();
		// The listener hears only its own completion. The show, failed and close messages of the
		// free-gems video that follows are not forwarded to it.
		ADManager._instance.showVideo(_Listener, 1);
		_Session.Run("message ADManager onVideoComplete");
		_Session.Run("click OnIAPButton", "click OnLookAdsFreeGems", "message ADManager onVideoShow", "message ADManager onVideoFailed", "message ADManager onVideoClose");
		Assert.Equal("complete 1; ", _Listener.m_Heard);
		// The free-gems request still pays 200 when it completes.
		_Session.Run("message ADManager onVideoComplete");
		Assert.Equal(200, Gems(_Session));
	}

	[Fact]
	public void ThirteenthVideoOfADayPaysNothing()
	{
		Session _Session = new Session();
		WatchVideos(_Session, 12);
		// The first four videos pay 200 each and the next eight pay 100 each: 800 + 800 = 1600.
		Assert.Equal(4 * 200 + 8 * 100, Gems(_Session));
		Assert.Contains("今天已观看（12/12)次", _Session.Run("click OnIAPButton", "show"));
		// A thirteenth video and an AddFreeGems 100 message both pay nothing once the count
		// reaches 12, so the balance stays 1600.
		_Session.Run("click OnLookAdsFreeGems", "message ADManager onVideoComplete", "message MyselfAdsManager AddFreeGems 100");
		Assert.Equal(1600, Gems(_Session));
	}

	[Fact]
	public void PhoneAdModeZeroHidesTheFreeGemsVideo()
	{
		Session _Session = new Session();
		// Mode 0 sets isAds_GG0, and the store then leaves out the free-gems button.
		_Session.Run("message MyselfAdsManager GetJudgmentNumberAds 0", "click OnIAPButton");
		Assert.True(MyselfAdsManager.instance.isAds_GG0);
		Assert.DoesNotContain("OnLookAdsFreeGems", _Session.Run("show"));
	}

	[Fact]
	public void DoubleStarAfterAWonMatchGrantsItsXPAgain()
	{
		Session _Session = new Session();
		_Session.Run("click OnPlayButton", "wait 1");
		for (int i = 0; i < 5; i++)
			Touchdown(_Session);
		// Five wins end the streak with +20 XP and offer the double-reward button.
		Assert.Contains("[RankingView] +20 | Bronze 2  buttons: OnClickTowTimesReward", _Session.Run("wait 5", "show"));
		int _XP = RankingManager.Instance.XP;
		// The DoubleStar 1 message grants the same 20 XP again, and the rank line moves to Bronze
		// 3.
		string _Shown = _Session.Run("click OnClickTowTimesReward", "message MyselfAdsManager DoubleStar 1", "wait 3", "show");
		Assert.Equal(_XP + 20, RankingManager.Instance.XP);
		Assert.Contains("[RankingView] +20 | Bronze 3" + Environment.NewLine, _Shown);
	}

	[Fact]
	public void InterstitialCallbackResumesPlayAfterTheBreak()
	{
		Session _Session = new Session();
		_Session.Run("click OnPlayButton", "wait 1");
		string _Shown = Touchdown(_Session);
		Assert.Contains("phase GAME_MODE_BREAK", _Shown);
		Assert.Contains("clicked Canvas/GameModeView/OnSkip", _Shown);
		// KICKOFF must appear after the skip, not only before it.
		Assert.Contains("phase KICKOFF", _Shown.Substring(_Shown.IndexOf("OnSkip")));
	}

	[Fact]
	public void SubscriptionPopupOpensFromTheHudAndClosesWithoutGranting()
	{
		Session _Session = new Session();
		string _Shown = _Session.Run("click ShowSubscriptionPopup", "show");
		Assert.Contains("[SubscriptionView] 已看0/30次  buttons: OnPurchaseButtonWeekly, OnPurchaseButtonMonthly, OnQuitButton", _Shown);
		// Neither subscription button grants gems.
		_Session.Run("click OnPurchaseButtonWeekly", "click OnPurchaseButtonMonthly");
		Assert.Equal(0, Gems(_Session));
		Assert.DoesNotContain("[SubscriptionView]", _Session.Run("click OnQuitButton", "show"));
	}

	[Fact]
	public void GemsSurviveARestart()
	{
		Session _Session = new Session();
		// This message yields 200 gems here, and the same balance must be read again after
		// Restart.
		_Session.Run("message MyselfAdsManager AddFreeGems 100");
		Assert.Equal(200, Gems(_Session));
		Assert.Equal(200, Gems(_Session.Restart()));
	}

	[Fact]
	public void PurchasePaysOnlyAfterTheTestsOwnCall()
	{
		Session _Session = new Session();
		_Session.Run("click OnIAPButton", "click Buy_diamond1", "click OnContinueButton");
		Assert.Equal(0, Gems(_Session));
		// PayNextPurchase lets only the next purchase succeed, so the second Buy_diamond1 pays
		// 450.
		VoodooSauce.PayNextPurchase();
		Assert.Contains("[RewardView] 你的收到了 | 450", _Session.Run("click OnIAPButton", "click Buy_diamond1", "show"));
		Assert.Equal(450, Gems(_Session));
		// The banner background stays until the no-ads purchase is paid, after which it is gone.
		Assert.NotNull(GameObject.Find("BannerBackground"));
		_Session.Run("click OnContinueButton", "click Buy_noads");
		Assert.False(VoodooSauce.IsPremium());
		VoodooSauce.PayNextPurchase();
		Assert.Contains("[RewardView] NO-ADS PURCHASED!", _Session.Run("click OnContinueButton", "click Buy_noads", "show"));
		Assert.True(VoodooSauce.IsPremium());
		Assert.Null(GameObject.Find("BannerBackground"));
	}

	[Fact]
	public void FreeGemsLimitResetsOnTheNextDay()
	{
		Session _Session = new Session();
		// The limit is reached today (GetNum 12 and SignData now), so AddFreeGems pays nothing.
		PlayerPrefs.SetInt("GetNum", 12);
		PlayerPrefs.SetString("SignData", DateTime.Now.ToString());
		_Session.Run("click OnIAPButton", "click OnClose", "message MyselfAdsManager AddFreeGems 100");
		Assert.Equal(0, Gems(_Session));
		// Moving SignData back one day resets the counter. The next video pays 200, and GetNum
		// restarts at 1.
		PlayerPrefs.SetString("SignData", DateTime.Now.AddDays(-1).ToString());
		Assert.Contains("今天已观看（0/12)次", _Session.Run("click OnIAPButton", "show"));
		_Session.Run("click OnLookAdsFreeGems", "message ADManager onVideoComplete");
		Assert.Equal(200, Gems(_Session));
		Assert.Equal(1, PlayerPrefs.GetInt("GetNum"));
	}

	[Fact]
	public void DailyRewardIsPaidOnceADay()
	{
		Session _Session = new Session();
		Assert.Equal(0, Gems(_Session));
		// LastLoginSub is set one day back, in the long date format "D". The next start pays the
		// 100 daily reward, and a second restart on the same day pays nothing more.
		PlayerPrefs.SetString("LastLoginSub", DateTime.Now.AddDays(-1).ToString("D"));
		_Session = _Session.Restart();
		Assert.Contains("[RewardView] 你的收到了 | 100", _Session.Run("show"));
		Assert.Equal(100, Gems(_Session));
		Assert.Equal(100, Gems(_Session.Restart()));
	}
}
