// The prefabs of the game (assets, outside the scene), registered under their Resources paths.
using UnityEngine;
using UnityEngine.StandIn;

public static class Prefabs
{
	public static void Register()
	{
	}
}
