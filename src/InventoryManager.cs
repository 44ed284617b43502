/*
 * Owns every customization item and which one is equipped in each shop category. Awake loads five
 * item arrays from Resources, merges them into Items, numbers each item by its index inside its
 * own category, loads saved item state and creates one persisted equipped index per category. It
 * also starts the InventoryTracker that feeds unlock progress. Equip and Preview raise
 * per-category change events carrying the item data. A weighted skin randomizer, rebuilt on every
 * rank-up, supplies opponent team skins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The negative order makes this component's Awake and Start run before scripts at the default
/// order, so the inventory is ready when they read it.
/// </summary>
[DefaultExecutionOrder(-10)]
public class InventoryManager : SingletonMB<InventoryManager>
{
	public delegate void OnBallSkinChangedEvent(BallSkinData _NewBallSkin);

	public delegate void OnCelebrationChangedEvent(CelebrationData _NewCelebration);

	public delegate void OnPitchChangedEvent(PitchData _NewPitch);

	public delegate void OnPlayerSkinChangedEvent(PlayerSkinData _NewPlayerSkin);

	public delegate void OnTeamColorChangedEvent(TeamColorData _NewColor);

	private const string c_KeySuffix = "_equipped";

	/// <summary>
	/// Stored as the equipped ID to mean the category is set to random, so GetEquippedID can return
	/// -1, which is not a valid array index.
	/// </summary>
	private const int c_RandomIndex = -1;

	/// <summary>
	/// Indexed by (int)ShopView.EShopCategory, so the enum values must run 0, 1, 2 and so on, in
	/// the order Awake adds the names.
	/// </summary>
	public List<PersistentVariable<int>> m_EquippedItems;

	public OnTeamColorChangedEvent OnTeamColorChanged;

	public OnBallSkinChangedEvent OnBallSkinChanged;

	public OnPlayerSkinChangedEvent OnPlayerSkinChanged;

	public OnCelebrationChangedEvent OnCelebrationChanged;

	public OnPitchChangedEvent OnPitchChanged;

	private InventoryTracker m_Tracker;

	private RankingManager m_RankingManager;

	private TeamColorData[] TeamColors { get; set; }

	private BallSkinData[] BallSkins { get; set; }

	private PlayerSkinData[] PlayerSkins { get; set; }

	private CelebrationData[] Celebrations { get; set; }

	private PitchData[] Pitches { get; set; }

	public List<UnlockableData> Items { get; private set; }

	public bool ContainsNovelty { get; private set; }

	public WeightedRandomizer<PlayerSkinData> SkinRandomizer { get; private set; }

	private void Awake()
	{
		m_RankingManager = SingletonMB<RankingManager>.Instance;
		BallSkins = Resources.LoadAll<BallSkinData>("Customization/Balls");
		TeamColors = Resources.LoadAll<TeamColorData>("Customization/Colors");
		PlayerSkins = Resources.LoadAll<PlayerSkinData>("Customization/Players");
		Celebrations = Resources.LoadAll<CelebrationData>("Customization/Celebrations");
		Pitches = Resources.LoadAll<PitchData>("Customization/Pitches");
		Items = new List<UnlockableData>(BallSkins.Length + TeamColors.Length + Celebrations.Length + PlayerSkins.Length + Pitches.Length);
		Items.AddRange(BallSkins);
		Items.AddRange(TeamColors);
		Items.AddRange(PlayerSkins);
		Items.AddRange(Celebrations);
		Items.AddRange(Pitches);
		// IDs restart at 0 in each category, so an ID means something only together with its
		// category: ball 2 and color 2 are different items.
		SetIDs(BallSkins);
		SetIDs(TeamColors);
		SetIDs(PlayerSkins);
		SetIDs(Celebrations);
		SetIDs(Pitches);
		for (int i = 0; i < Items.Count; i++)
		{
			Items[i].Load();
		}
		m_EquippedItems = new List<PersistentVariable<int>>();
		string[] names = Enum.GetNames(typeof(ShopView.EShopCategory));
		for (int j = 0; j < names.Length; j++)
		{
			// Each persisted key is the category name plus the suffix, e.g. BALL_equipped.
			m_EquippedItems.Add(new PersistentVariable<int>(names[j] + c_KeySuffix));
		}
		// Items must already be filled and loaded, because StartTracking immediately writes
		// currency progress into the locked items.
		m_Tracker = new InventoryTracker();
		m_Tracker.StartTracking();
		ContainsNovelty = CheckForNovelty();
		UnlockableData.OnItemNoveltyChanged += OnItemNoveltyChanged;
		LoadRandomizer();
		m_RankingManager.OnRankUp += OnRankUp;
	}

	private void OnRankUp(int _NewRank)
	{
		LoadRandomizer();
	}

	private void LoadRandomizer()
	{
		SkinRandomizer = new WeightedRandomizer<PlayerSkinData>();
		// Only skins whose minimum level is at or below the current rank can be drawn, each
		// weighted by its random weight. Higher-level skins enter only after a rank-up rebuilds
		// the list.
		List<PlayerSkinData> list = PlayerSkins.ToList().FindAll((PlayerSkinData x) => x.m_MinLevel <= m_RankingManager.CurrentRank().Rank);
		for (int i = 0; i < list.Count; i++)
		{
			SkinRandomizer.AddElement(list[i], list[i].m_RandomWeight);
		}
	}

	private void Start()
	{
		m_Tracker.CheckDays();
		// Players in this test cohort get every item unlocked at startup.
		if (VoodooSauce.GetPlayerCohort() == "With_AB_AllUnlocks")
		{
			for (int i = 0; i < Items.Count; i++)
			{
				Items[i].Unlock();
			}
		}
	}

	private void OnDestroy()
	{
		UnlockableData.OnItemNoveltyChanged -= OnItemNoveltyChanged;
	}

	private void OnItemNoveltyChanged()
	{
		ContainsNovelty = CheckForNovelty();
	}

	private bool CheckForNovelty()
	{
		for (int i = 0; i < Items.Count; i++)
		{
			if (Items[i].Novelty)
			{
				return true;
			}
		}
		return false;
	}

	public void Equip(ShopView.EShopCategory _Category, int _ID)
	{
		// Re-equipping the current ID does nothing, so no tracking call or change event is raised.
		if (m_EquippedItems[(int)_Category].Value != _ID)
		{
			// Negative IDs such as the random index are stored but not tracked, since they cannot
			// index the category array.
			if (_ID >= 0)
			{
				SingletonMB<TrackingManager>.Instance.TrackEquipItem(GetCategoryData(_Category)[_ID], _Category);
			}
			m_EquippedItems[(int)_Category].Value = _ID;
			ResetPreview(_Category);
		}
	}

	public void EquipBasicSkin()
	{
		if (m_EquippedItems != null && m_EquippedItems[(int)ShopView.EShopCategory.SKIN].Value != 0)
		{
			m_EquippedItems[(int)ShopView.EShopCategory.SKIN].Value = 0;
			ResetPreview(ShopView.EShopCategory.SKIN);
		}
	}

	public void ResetPreview(ShopView.EShopCategory _Category)
	{
		Preview(_Category, GetEquippedID(_Category));
	}

	public void Preview(ShopView.EShopCategory _Category, int _ID)
	{
		switch (_Category)
		{
		case ShopView.EShopCategory.COLOR:
			if (OnTeamColorChanged != null)
			{
				OnTeamColorChanged(GetTeamColor(_ID));
			}
			break;
		case ShopView.EShopCategory.CELEBRATION:
			if (OnCelebrationChanged != null)
			{
				OnCelebrationChanged(GetCelebration(_ID));
			}
			break;
		case ShopView.EShopCategory.SKIN:
			if (OnPlayerSkinChanged != null)
			{
				OnPlayerSkinChanged(GetPlayerSkin(_ID));
			}
			break;
		case ShopView.EShopCategory.BALL:
			if (OnBallSkinChanged != null)
			{
				OnBallSkinChanged(GetBallSkin(_ID));
			}
			break;
		case ShopView.EShopCategory.PITCH:
			if (OnPitchChanged != null)
			{
				OnPitchChanged(GetPitch(_ID));
			}
			break;
		}
	}

	public int GetEquippedID(ShopView.EShopCategory _Category)
	{
		return m_EquippedItems[(int)_Category].Value;
	}

	public UnlockableData[] GetCategoryData(ShopView.EShopCategory _Category)
	{
		// Any other category value yields null.
		return _Category switch
		{
			ShopView.EShopCategory.COLOR => TeamColors, 
			ShopView.EShopCategory.CELEBRATION => Celebrations, 
			ShopView.EShopCategory.SKIN => PlayerSkins, 
			ShopView.EShopCategory.BALL => BallSkins, 
			ShopView.EShopCategory.PITCH => Pitches, 
			_ => null, 
		};
	}

	public TeamColorData GetPlayerTeamColor()
	{
		return GetTeamColor(GetEquippedID(ShopView.EShopCategory.COLOR));
	}

	public TeamColorData GetTeamColor(int _ID)
	{
		// An out-of-range ID, including the random index -1, throws IndexOutOfRangeException.
		return TeamColors[_ID];
	}

	public TeamColorData GetOpponentTeamColor()
	{
		List<TeamColorData> list = TeamColors.ToList();
		int equippedID = GetEquippedID(ShopView.EShopCategory.COLOR);
		// Removes the player's own color by index, then every remaining color of the same
		// non-empty family. With six colors, where the equipped one shares its family with one
		// other, four remain. At least one must remain, because Random.Range(0, 0) returns 0 and
		// list[0] would throw.
		list.RemoveAt(equippedID);
		TeamColorData player = GetPlayerTeamColor();
		if (!string.IsNullOrEmpty(player.m_ColorFamily))
		{
			list.RemoveAll((TeamColorData x) => string.Equals(player.m_ColorFamily, x.m_ColorFamily));
		}
		return list[UnityEngine.Random.Range(0, list.Count)];
	}

	public BallSkinData GetBallSkin()
	{
		return GetBallSkin(GetEquippedID(ShopView.EShopCategory.BALL));
	}

	public BallSkinData GetBallSkin(int _ID)
	{
		return BallSkins[_ID];
	}

	public CelebrationData GetCelebration()
	{
		return GetCelebration(GetEquippedID(ShopView.EShopCategory.CELEBRATION));
	}

	public CelebrationData GetCelebration(int _ID)
	{
		// Out-of-range IDs, including the random index, are clamped, so -1 yields the first
		// celebration.
		return Celebrations[Mathf.Clamp(_ID, 0, Celebrations.Length - 1)];
	}

	public PlayerSkinData GetPlayerSkin()
	{
		return GetPlayerSkin(GetEquippedID(ShopView.EShopCategory.SKIN));
	}

	public PlayerSkinData GetPlayerSkin(int _ID)
	{
		return PlayerSkins[_ID];
	}

	public PlayerSkinData GetRandomTeamSkin()
	{
		int equippedID = GetEquippedID(ShopView.EShopCategory.SKIN);
		PlayerSkinData playerSkinData = null;
		// Draws up to three times and stops at the first skin that differs from the equipped one.
		// If every draw fails it falls back to skin 0, even when that is the equipped skin.
		for (int i = 0; i < 3 && (playerSkinData == null || playerSkinData.ID == equippedID); i++)
		{
			playerSkinData = SkinRandomizer.TakeOne();
		}
		if (playerSkinData == null || playerSkinData.ID == equippedID)
		{
			playerSkinData = PlayerSkins[0];
		}
		return playerSkinData;
	}

	public PitchData GetPitch()
	{
		return GetPitch(GetEquippedID(ShopView.EShopCategory.PITCH));
	}

	public PitchData GetPitch(int _ID)
	{
		// Returns null for any out-of-range ID, including the random index -1.
		if (Pitches.Length > _ID && _ID >= 0)
		{
			return Pitches[_ID];
		}
		return null;
	}

	public void SetIDs(UnlockableData[] _Datas)
	{
		for (int i = 0; i < _Datas.Length; i++)
		{
			_Datas[i].SetID(i);
		}
	}

	public int GetUnlockedCount(ShopView.EShopCategory _Category)
	{
		return GetCategoryData(_Category).ToList().FindAll((UnlockableData x) => x.Unlocked).Count;
	}

	public void SetRandom(ShopView.EShopCategory _Category)
	{
		Equip(_Category, c_RandomIndex);
	}

	public bool IsRandom(ShopView.EShopCategory _Category)
	{
		return GetEquippedID(_Category) == c_RandomIndex;
	}

	public PitchData GetRandomPossessedPitch()
	{
		// Picks uniformly among unlocked pitches by shuffling them and taking the first, so at
		// least one pitch must be unlocked or list[0] throws.
		List<PitchData> list = Pitches.ToList().FindAll((PitchData x) => x.Unlocked);
		list.Shuffle();
		return list[0];
	}
}
