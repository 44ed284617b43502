// The game scene's progression side (see GameScene.cs).
using UnityEngine;
using static SceneKit;

public static partial class GameScene
{
	private static void BuildProgression(Transform _Root, Transform _Canvas)
	{
	}
}
