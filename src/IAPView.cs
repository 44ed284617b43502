/*
 * Shop panel that hides the cross-promo banner while open and shows it again on close only when
 * the game is in the main menu phase.
 */
using Dalmevan.LevelViews;

public class IAPView : View<IAPView>
{
	public override void Show()
	{
		base.Show();
		VoodooSauce.HideCrossPromo();
	}

	public void OnClose()
	{
		Hide();
	}

	public override void Hide()
	{
		base.Hide();
		if (m_FsmManager.currentPhase == GamePhase.MAIN_MENU)
		{
			VoodooSauce.ShowCrossPromo(null, null);
		}
	}
}
