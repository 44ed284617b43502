// The game scene's progression side (see GameScene.cs): the career screen's name field shows what is typed,
// and an app start forgets the saved values the game caches in statics (a new process in Unity).
using System.Reflection;
using Dalmevan.LevelViews;
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

public static partial class GameScene
{
	private static void BuildProgression(Transform _Root, Transform _Canvas)
	{
		CarreerView _Carreer = _Canvas.GetComponentInChildren<CarreerView>(true);
		Text _UserName = _Carreer.transform.Find("m_UserName").GetComponent<Text>();
		_Carreer.transform.Find("NameField").GetComponent<InputField>().onValueChanged.AddListener(t => _UserName.text = t);
	}

	/// <summary>Clears the static PersistentVariable caches (xp, career stats, nickname...): they read the prefs file again.</summary>
	public static void ForgetSavedStatics()
	{
		foreach (System.Type _Type in typeof(RankingManager).Assembly.GetTypes())
			foreach (FieldInfo _Field in _Type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				if (!_Type.ContainsGenericParameters && _Field.FieldType.IsGenericType && _Field.FieldType.GetGenericTypeDefinition() == typeof(PersistentVariable<>))
					_Field.SetValue(null, null);
	}
}
