// The game scene's services, managers and menu screens (see GameScene.cs).
using Dalmevan.LevelViews;
using LocalizationTool;
using Managers;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class GameScene
{
	/// <summary>
	/// Each id is appended to the store prefix, and each gets its own buy button in BuildMenus.
	/// </summary>
	private static readonly string[] s_Products = { "noads", "diamond1", "diamond2", "diamond3", "diamond4", "diamond5" };

	/// <summary>The services that live across scenes (DontDestroyOnLoad in their Awake): created once.</summary>
	private static void BuildServices()
	{
		// An IAPManager already present means an earlier load built these services, and they
		// persist across scenes. Building them again would duplicate them.
		if (Object.FindObjectOfType<IAPManager>() != null)
			return;
		// The services are created with no parent, so each one is a root object.
		Obj("IAPManager", null, typeof(IAPManager));
		ADManager _Ads = Obj("ADManager", null).AddComponent<ADManager>();
		Transform _AdCanvas = Obj("Canvas", _Ads.transform).transform;
		Obj("Image", _AdCanvas);
		Transform _AdTest = Obj("ADTest", _AdCanvas).transform;
		Obj("InsertTest", _AdTest);
		Obj("bannerTest", _AdTest, typeof(RectTransform));
		Obj("videoTest", _AdTest);
		Obj("gameCenterDialog", _AdTest);
		Obj("RemoteManager", null, typeof(RemoteManager));
		Localization _Localization = Obj("Localization", null).AddComponent<Localization>();
		_Localization.actualPool = Resources.Load<LocalizationPool>("Data/LocalizationPool");
		_Localization.forcedLanguage = "";
		SettingsView _Settings = Obj("SettingsView", null).AddComponent<SettingsView>();
		_Settings.bgmSound = Obj("bgmSound", _Settings.transform, typeof(AudioSource));
	}

	private static void BuildManagers(Transform _Root)
	{
		// GameModeManager shares its object with UserSkillTracker. UserInfo carries the four
		// tracking components.
		Obj("FSMManager", _Root, typeof(FSMManager));
		Obj("GameModeManager", _Root, typeof(GameModeManager), typeof(UserSkillTracker));
		Obj("TournamentManager", _Root, typeof(TournamentManager));
		Obj("InventoryManager", _Root, typeof(InventoryManager));
		RankingManager _Ranking = Obj("RankingManager", _Root).AddComponent<RankingManager>();
		Set(_Ranking, "m_RankData", Resources.Load<RankData>("Data/RankData"));
		Obj("UserInfo", _Root, typeof(UserInfo), typeof(TrackingManager), typeof(GameTracker), typeof(GATracker));
		History.HistoryManager _History = Obj("HistoryManager", _Root).AddComponent<History.HistoryManager>();
		// The history holds at most 20 entries, and the daily diamond reward is 100.
		Set(_History, "m_HistoryMaxLenght", 20);
		SubManager _Sub = Obj("SubManager", _Root).AddComponent<SubManager>();
		Set(_Sub, "m_DiamondsRewardEveryday", 100);
		Obj("MyselfAdsManager", _Root, typeof(MyselfAdsManager));
		Obj("SkipRVByCurrencyButton", _Root, typeof(SkipRVByCurrencyButton));
	}

	private static void BuildMenus(Transform _Canvas)
	{
		MainMenuView _Menu = View<MainMenuView>(_Canvas);
		RankingProgress _Rank = Fill(Obj("RankingProgress", _Menu.transform).AddComponent<RankingProgress>());
		// There are 21 rank sprites, Rank0 through Rank20, in index order.
		_Rank.exponet = new Sprite[21];
		for (int i = 0; i < _Rank.exponet.Length; i++)
			_Rank.exponet[i] = Resources.Load<Sprite>("Sprites/Rank" + i);
		Buttons(_Menu, "OnPlayButton", "OnShopButton", "OnCarreerButton");
		// This button sits on the main menu, but its handler belongs to the persistent
		// SettingsView.
		Button(Object.FindObjectOfType<SettingsView>(), "OnSoundButton", _Menu.transform);

		ShopView _Shop = Screen<ShopView>(_Canvas);
		_Shop.m_RandomButton = Button(_Shop, "OnRandomButton").gameObject;
		Buttons(_Shop, "OnColorButton", "OnCelebrationButton", "OnSkinButton", "OnBallButton", "OnPitchButton", "OnBackButton");
		Fill(_Shop);

		CarreerView _Carreer = View<CarreerView>(_Canvas);
		StatItem _StatItem;
		using (UnityEngine.StandIn.World.PrefabScope())
			_StatItem = Fill(Obj("StatItem", null).AddComponent<StatItem>());
		Set(_Carreer, "m_StatPrefab", _StatItem.gameObject);
		InputField _Name = Add<InputField>("NameField", _Carreer.transform);
		// The name field feeds the career view and the nickname component. BuildProgression adds a
		// third listener that mirrors the text.
		_Name.onValueChanged.AddListener(_Carreer.OnNameChanged);
		NicknameInputField _Nickname = _Name.gameObject.AddComponent<NicknameInputField>();
		_Name.onValueChanged.AddListener(_Nickname.OnValueChanged);
		Buttons(_Carreer, "OnContinueButton", "OnStartButton");

		CurrencyView _Currency = View<CurrencyView>(_Canvas);
		_Currency.gameObject.AddComponent<Animator>();
		Buttons(_Currency, "OnIAPButton", "ShowSubscriptionPopup");

		SubscriptionView _Subscription = Screen<SubscriptionView>(_Canvas);
		Set(_Subscription, "m_ButtonWeekly", Button(_Subscription, "OnPurchaseButtonWeekly"));
		Set(_Subscription, "m_ButtonMonthly", Button(_Subscription, "OnPurchaseButtonMonthly"));
		Buttons(Fill(_Subscription), "OnQuitButton");

		IAPView _Store = View<IAPView>(_Canvas);
		foreach (string _Product in s_Products)
			Add<Button>("Buy_" + _Product, _Store.transform).onClick.AddListener(() => IAPManager.Instance.Purchase("com.examplestudio.ballmayhem." + _Product));
		Buttons(_Store, "OnClose");

		RewardView _Reward = View<RewardView>(_Canvas);
		Buttons(_Reward, "OnContinueButton");
	}
}
