// The game scene's translated labels (see GameScene.cs): the buttons' captions carry a Translator with their key.
using System.Collections.Generic;
using LocalizationTool;
using UnityEngine;
using UnityEngine.UI;

public static partial class GameScene
{
	private static readonly Dictionary<string, string> s_Labels = new Dictionary<string, string>
	{
		{ "OnPlayButton", "UI_Play" }, { "OnShopButton", "UI_Shop" }, { "OnCarreerButton", "UI_Career" },
		{ "OnContinueButton", "UI_Continue" }, { "ShowSubscriptionPopup", "UI_Membership" }, { "TapToStart", "UI_TapToStart" }
	};

	private static void BuildLabels()
	{
		foreach (Button _Button in Object.FindObjectsOfType<Button>())
		{
			if (s_Labels.TryGetValue(_Button.name, out string _Key) && _Button.GetComponentInChildren<Translator>() == null)
				SceneKit.Obj("Label", _Button.transform, typeof(Text), typeof(Translator)).GetComponent<Translator>().key = _Key;
		}
	}
}
