// The game scene's match objects and in-match screens (see GameScene.cs).
using UnityEngine;

public static partial class GameScene
{
	private static void BuildMatch(Transform _Root)
	{
	}

	private static void BuildMatchViews(Transform _Canvas)
	{
	}
}
