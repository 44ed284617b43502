// The game scene (build index 1) as a Unity scene would hold it: the services that live across scenes (created once),
// the managers, the match objects and the screens, wired with their prefabs and data assets.
using UnityEngine;
using UnityEngine.StandIn;

public static partial class GameScene
{
	public const int c_GameScene = 1;

	/// <summary>Registers the prefabs and the builder of the game scene.</summary>
	public static void Register()
	{
		Prefabs.Register();
		Scenes.Register(c_GameScene, "Game", Build);
	}

	private static void Build()
	{
		BuildServices();
		Transform _Managers = SceneKit.Obj("Managers", null).transform;
		Transform _Canvas = SceneKit.Obj("Canvas", null, typeof(Canvas)).transform;
		BuildManagers(_Managers);
		BuildMatch(_Managers);
		BuildMenus(_Canvas);
		BuildMatchViews(_Canvas);
		BuildMoney(_Managers, _Canvas);
		BuildProgression(_Managers, _Canvas);
		BuildLabels();
		BuildShop(_Canvas);
	}
}
