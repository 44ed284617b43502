/*
 * Tests shop and inventory rules through a Session and through direct calls on the unlockable data
 * that Item looks up by category and ID. Tests change progress, unlock or equip state, then
 * restart on the same prefs file to check that the state persists. They then read the shop text,
 * the tracking log, the skins in the next match and the progress fed by ball, touchdown and
 * currency events. A separate test checks the weighted randomizer, and a last one checks the
 * random pitch draw.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Cat = ShopView.EShopCategory;

public class ShopTests
{
	private static UnlockableData Item(Cat _Category, int _ID)
	{
		// The ID is used as an index into the category list, so an item's ID must match its
		// position.
		return InventoryManager.Instance.GetCategoryData(_Category)[_ID];
	}

	private static Player User()
	{
		return PlayerManager.Instance.GetPlayers().First(p => p.PlayerType == PlayerType.Human);
	}

	[Fact]
	public void ShopEquipsAnUnlockedItemAndRefusesALockedOne()
	{
		Session _Session = new Session();
		// Full progress on ball 1 shows as a NEW mark on the menu after the restart, which also
		// proves it was saved.
		Item(Cat.BALL, 1).Progress = 1f;
		_Session = _Session.Restart();
		Assert.Contains("[MainMenuView] NEW |", _Session.Run("show"));
		string _Shown = _Session.Run("click OnShopButton", "click OnBallButton", "show");
		Assert.Contains("[ShopView] BALL 3/5 |", _Shown);
		Assert.Contains("02_Leather: unlocked NEW | 03_Gold: locked, Intercept the ball 10 times (0/10)", _Shown);
		// Clicking the unlocked item equips it, while clicking the locked one only previews it, so
		// the equipped ID stays 1.
		_Shown = _Session.Run("click ShopItem1", "click ShopItem2", "show");
		Assert.Contains("02_Leather: equipped | 03_Gold: locked, Intercept the ball 10 times (0/10) [preview]", _Shown);
		Assert.Equal(1, InventoryManager.Instance.GetEquippedID(Cat.BALL));
		// Leaving the shop clears the NEW mark once the item has been seen.
		Assert.DoesNotContain("NEW", _Session.Run("click OnBackButton", "show"));

		Item(Cat.COLOR, 2).Unlock();
		System.IO.StringWriter _Log = new System.IO.StringWriter();
		System.IO.TextWriter _Console = System.Console.Out;
		System.Console.SetOut(_Log);
		// The log is captured by unmuting Debug and redirecting the console; both are restored in
		// finally so later tests stay quiet.
		Debug.Mute = false;
		try
		{
			_Session.Run("click OnShopButton", "click OnColorButton", "click ShopItem2");
		}
		finally
		{
			Debug.Mute = true;
			System.Console.SetOut(_Console);
		}
		Assert.Contains("[Tracking] EquipItem: COLOR 03_Green (ID 2)", _Log.ToString());
	}

	[Fact]
	public void EquippedItemsSurviveARestartAndDressTheNextMatch()
	{
		Session _Session = new Session();
		foreach (Cat _Category in new[] { Cat.BALL, Cat.COLOR, Cat.CELEBRATION, Cat.SKIN })
		{
			Item(_Category, 1).Unlock();
			InventoryManager.Instance.Equip(_Category, 1);
		}
		// The pitch is set to random and only then is pitch 1 unlocked; the match must still use
		// an owned pitch.
		InventoryManager.Instance.SetRandom(Cat.PITCH);
		Item(Cat.PITCH, 1).Unlock();
		_Session = _Session.Restart();
		_Session.Run("click OnPlayButton", "wait 1");
		Assert.Equal(new[] { 1 }, Object.FindObjectsOfType<BallSkin>().Select(s => s.SkinID));
		Assert.All(PlayerManager.Instance.GetPlayersFrom(Team.A), p => Assert.Equal("02_Red/02_Veteran", p.SkinController.ColorData.name + "/" + p.SkinController.SkinData.name));
		MeshRenderer _EndZone = PitchManager.Instance.m_PitchBase.transform.Find("m_TouchdownAreaTeamA").GetComponent<MeshRenderer>();
		// The team A end zone takes the dark shade of the equipped color.
		Assert.Equal(((TeamColorData)Item(Cat.COLOR, 1)).m_TeamDarkColor, _EndZone.material.color);
		Pitch _Pitch = Assert.Single(Object.FindObjectsOfType<Pitch>());
		Assert.True(Item(Cat.PITCH, _Pitch.PitchID).Unlocked);

		CelebrationManager.Instance.ActivateCelebration(true);
		CelebrationManager.Instance.DisplayVictory(Team.A);
		_Session.Run("wait 0.1");
		Animator[] _Puppets = CelebrationManager.Instance.GetComponentsInChildren<Animator>();
		// After a team A win the first puppet plays the equipped celebration, and after a team B
		// win the next four also dance.
		Assert.Equal("dance_01_Chicken", _Puppets[0].playedState);
		CelebrationManager.Instance.DisplayVictory(Team.B);
		_Session.Run("wait 0.1");
		_Puppets = CelebrationManager.Instance.GetComponentsInChildren<Animator>();
		Assert.All(_Puppets.Skip(1).Take(4), a => Assert.StartsWith("dance", a.playedState));
	}

	[Fact]
	public void MatchEventsFeedLockedItemsByMethodAndOneGameProgressEndsWithTheGame()
	{
		Session _Session = new Session();
		_Session.Run("click OnPlayButton", "wait 1");
		Player _User = User();
		// Skin 2 gains 35, the gap between the two values passed: 55 − 20.
		Ball.Instance.OnBallHolderChange(_User, null, 20f);
		Ball.Instance.OnBallHolderChange(null, _User, 55f);
		Assert.Equal(35f, Item(Cat.SKIN, 2).Progress);
		// A touchdown unlocks ball 1 with its new mark and adds 1 to celebration 2, but leaves
		// color 2 alone.
		Ball.Instance.OnTouchDown(Team.A, _User);
		Assert.True(Item(Cat.BALL, 1).Unlocked && Item(Cat.BALL, 1).Novelty);
		Assert.Equal(1f, Item(Cat.CELEBRATION, 2).Progress);
		Assert.Equal(0f, Item(Cat.COLOR, 2).Progress);
		UserInfo.Instance.SetCurrencyTo(400);
		UserInfo.Instance.SetCurrencyTo(500);
		// Color 4 follows the currency total, reads 500 at 500, and unlocks once the total reaches
		// 1000.
		Assert.Equal(500f, Item(Cat.COLOR, 4).Progress);
		UserInfo.Instance.SetCurrencyTo(1000);
		Assert.True(Item(Cat.COLOR, 4).Unlocked);
		// Ending the game clears skin 2's progress, which counts within a single game, while the
		// celebration progress is kept.
		FSMManager.Instance.ChangePhase(GamePhase.FAILURE);
		Assert.Equal(0f, Item(Cat.SKIN, 2).Progress);
		Assert.Equal(1f, Item(Cat.CELEBRATION, 2).Progress);
	}

	[Fact]
	public void WeightedDrawFollowsTheWeightsAndGivesNothingWhenNoneCanBeDrawn()
	{
		WeightedRandomizer<string> _Randomizer = WeightedRandomizer.From(new Dictionary<string, int> { { "a", 0 }, { "b", 3 }, { "c", 1 } });
		Dictionary<string, int> _Counts = new Dictionary<string, int> { { "a", 0 }, { "b", 0 }, { "c", 0 } };
		for (int i = 0; i < 4000; i++)
			_Counts[_Randomizer.TakeOne()]++;
		Assert.Equal(0, _Counts["a"]);
		// Weights 3 to 1 give an expected ratio of 3 over 4000 draws, and the range leaves room
		// for chance; a zero weight is never drawn.
		Assert.InRange(_Counts["b"] / (float)_Counts["c"], 2.5f, 3.6f);
		// An empty randomizer, or one whose weights are all zero, returns null.
		Assert.Null(WeightedRandomizer.Create<string>().TakeOne());
		Assert.Null(WeightedRandomizer.From(new Dictionary<string, int> { { "a", 0 } }).TakeOne());
	}

	[Fact]
	public void RandomPitchIsAlwaysAnOwnedOne()
	{
		new Session();
		// With pitch 0 locked and pitch 2 unlocked, every one of twenty draws must return pitch 2.
		Item(Cat.PITCH, 0).Lock();
		Item(Cat.PITCH, 2).Unlock();
		for (int i = 0; i < 20; i++)
			Assert.Equal(2, InventoryManager.Instance.GetRandomPossessedPitch().ID);
	}
}
