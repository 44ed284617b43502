// The game scene's money side (see GameScene.cs): the free-gems panel of the store and its reward popup, the watched-ads
// VIP bar of the subscription popup, the banner background, the cohort's currency-RV button and MyselfAdsManager's links.
using Dalmevan.LevelViews;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class GameScene
{
	private static void BuildMoney(Transform _Root, Transform _Canvas)
	{
		// This step finds screens built by BuildMenus and BuildMatchViews, so it must run after
		// both. The store button is found by its handler name.
		CurrencyView _Currency = Object.FindObjectOfType<CurrencyView>();
		Button _StoreButton = _Currency.transform.Find("OnIAPButton").GetComponent<Button>();

		FreeGems _Free = Add<FreeGems>("FreeGems", Object.FindObjectOfType<IAPView>().transform);
		_Free.lookAdsGems = Button(_Free, "OnLookAdsFreeGems");
		_Free.rewardView = Obj("FreeGemsRewardView", _Canvas, typeof(CanvasGroup));
		// The reward popup starts at alpha 0, so the host's screen reading treats it as hidden
		// until it is shown.
		_Free.rewardView.GetComponent<CanvasGroup>().alpha = 0f;
		_Free.rewardView_Text1 = Add<Text>("rewardView_Text1", _Free.rewardView.transform);
		_Free.rewardView_Text2 = Add<Text>("rewardView_Text2", _Free.rewardView.transform);
		_Free.closeRewardViewBut = Button(_Free, "OnCloseRewardView", _Free.rewardView.transform).gameObject;
		_Free.closeRewardViewBut.SetActive(false);
		_Free.subscriptionView_Panel = Object.FindObjectOfType<SubscriptionView>().gameObject;
		Fill(_Free);
		// The store button keeps its own listener and gains this second one.
		_StoreButton.onClick.AddListener(_Free.OnIAPButton);

		LookAdsGetVIP _Vip = Fill(Add<LookAdsGetVIP>("LookAdsGetVIP", _Free.subscriptionView_Panel.transform));
		// The VIP fill starts hidden and its button starts not interactable.
		_Vip.fill.SetActive(false);
		_Vip.getVIP_But.interactable = false;

		Obj("BannerBackground", _Canvas, typeof(RectTransform), typeof(BannerBackground));

		CurrencyRVButton _RV = Add<CurrencyRVButton>("CurrencyRVButton", _Currency.transform);
		_RV.m_ABGO = Obj("m_ABGO", _RV.transform);
		_RV.m_Button = Button(_RV, "OnClick", _RV.m_ABGO.transform);
		_RV.m_Text = Add<TextMeshProUGUI>("m_Text", _RV.m_ABGO.transform);
		Fill(_RV);

		MyselfAdsManager _Ads = Object.FindObjectOfType<MyselfAdsManager>();
		// The MyselfAdsManager from BuildManagers is pointed at the store button, the ranking
		// manager and the RV buttons of TimeStopView and RankingView.
		_Ads.currencyView_Panel = _Free.gameObject;
		_Ads.containerBut = _StoreButton;
		_Ads.m_RankingManager1 = Object.FindObjectOfType<RankingManager>();
		_Ads.rvAnim_But = Object.FindObjectOfType<TimeStopView>().m_RvAnimBtn;
		_Ads.rvDoubleXP_But = Object.FindObjectOfType<RankingView>().buttonRV;
	}
}
