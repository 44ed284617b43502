// The game scene's money side (see GameScene.cs).
using UnityEngine;
using static SceneKit;

public static partial class GameScene
{
	private static void BuildMoney(Transform _Root, Transform _Canvas)
	{
	}
}
