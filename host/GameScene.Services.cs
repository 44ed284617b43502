// The game scene's translated labels (see GameScene.cs): the buttons' captions and the tutorial hand's hint carry a
// Translator with their key, so they show in the player's language.
using System.Collections.Generic;
using System.Linq;
using LocalizationTool;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
	private static readonly Dictionary<string, string> s_Labels = new Dictionary<string, string>
	{
		{ "OnPlayButton", "UI_Play" }, { "OnShopButton", "UI_Shop" }, { "OnCarreerButton", "UI_Career" },
		{ "OnContinueButton", "UI_Continue" }, { "ShowSubscriptionPopup", "UI_Membership" }, { "HandsLoop", "UI_TapToStart" }
	};

	private static void BuildLabels()
	{
		foreach (Component _Target in Object.FindObjectsOfType<Button>().Concat<Component>(Object.FindObjectsOfType<HandsLoop>()))
		{
			if (s_Labels.TryGetValue(_Target.name, out string _Key) && _Target.GetComponentInChildren<Translator>() == null)
				SceneKit.Obj("Label", _Target.transform, typeof(Text), typeof(Translator)).GetComponent<Translator>().key = _Key;
		}
	}
}
