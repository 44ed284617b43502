/*
 * Checks what Session reports on "show": a fresh start on the main menu at 0/10, Bronze 1 and 0
 * gems, and, given With_AB_AllUnlocks, a start on the subscription popup that OnQuitButton closes
 * to the main menu.
 */
using Xunit;

public class BootTests
{
	[Fact]
	public void StartShowsTheMainMenuWithRankAndGems()
	{
		string _Shown = new Session().Run("show");
		Assert.Contains("phase MAIN_MENU", _Shown);
		Assert.Matches(@"\[MainMenuView\] 0/10 \| Bronze 1 .*buttons: OnPlayButton, OnShopButton, OnCarreerButton", _Shown);
		Assert.Matches(@"\[CurrencyView\] 0\b.*buttons: OnIAPButton", _Shown);
	}

	[Fact]
	public void AllUnlocksCohortOpensOnTheSubscriptionPopup()
	{
		Session _Session = new Session("With_AB_AllUnlocks");
		Assert.Contains("phase SUBSCRIPTION", _Session.Run("show"));
		string _Closed = _Session.Run("click OnQuitButton", "show");
		Assert.DoesNotContain("[SubscriptionView]", _Closed);
		Assert.Contains("[MainMenuView]", _Closed);
	}
}
