// The game scene's shop side (see GameScene.cs): the menu's shop badge says NEW, and each shop cell has an icon
// (UnlockableData.Show fills it) and a caption.
using Dalmevan.LevelViews;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class GameScene
{
	private static void BuildShop(Transform _Canvas)
	{
		_Canvas.GetComponentInChildren<MainMenuView>(true).m_ShopNovelty.AddComponent<Text>().text = "NEW";
		Button _Cell = _Canvas.GetComponentInChildren<ShopView>(true).m_ItemTemplate;
		Add<Image>("Icon", _Cell.transform);
		Add<Text>("Caption", _Cell.transform);
	}
}
