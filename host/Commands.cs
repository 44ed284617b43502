// The host's typed commands (the engine's input side and a plain reading of the screen): wait, click, drag, key,
// type, message, option, show, quit. Tests drive the scene through the same commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class Commands
{
	private readonly TextWriter m_Out;

	private Commands(TextWriter _Out)
	{
		m_Out = _Out;
	}

	/// <summary>Resets the engine, applies the settings, loads the game scene and runs its first frame.</summary>
	public static Commands Start(string _Cohort, string _Language, string _Prefs, TextWriter _Out)
	{
		// The order matters here. The engine is reset first. Then the statics cached from saved
		// values are cleared, so they read the prefs file that is set on the next line. Then the
		// game scene's builder is registered before build index 1 is loaded.
		World.Reset();
		GameScene.ForgetSavedStatics();
		PlayerPrefs.FilePath = _Prefs;
		// An empty or null language means English. Any other value is parsed by exact enum name,
		// such as "French". An unknown name throws here, before any scene loads.
		Application.systemLanguage = string.IsNullOrEmpty(_Language) ? SystemLanguage.English : (SystemLanguage)Enum.Parse(typeof(SystemLanguage), _Language);
		VoodooSauce.SetPlayerCohort(_Cohort);
		GameScene.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(1);
		Settle();
		return new Commands(_Out);
	}

	/// <summary>Runs one command line; false once the app has quit.</summary>
	public bool Execute(string _Line)
	{
		// Runs of spaces are dropped, so "  click   OnPlayButton " gives two words. Blank lines
		// and lines starting with # count as comments and keep the session running.
		string[] _Words = _Line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (_Words.Length == 0 || _Words[0].StartsWith("#"))
			return true;
		// This is the trimmed line after its first space, with inner spacing kept. For "type
		// NameField  Ann  Lee" it is "NameField  Ann  Lee", so type can hand over "Ann  Lee" with
		// both double spaces intact.
		string _Rest = _Words.Length > 1 ? _Line.Trim().Substring(_Line.Trim().IndexOf(' ') + 1) : "";
		try
		{
			switch (_Words[0])
			{
				// Numbers are read in the invariant culture, so "wait 0.5" works the same on every
				// system.
				case "wait": Loop.RunSeconds(Number(_Words[1])); break;
				case "click": Click(_Words[1]); break;
				case "drag": Drag(Number(_Words[1]), Number(_Words[2]), Number(_Words[3])); break;
				case "key":
					// The key is given by its KeyCode name, such as "key Escape". Settle then lets
					// the press be handled and any scene it loads start.
					InputDriver.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), _Words[1]));
					Settle();
					break;
				case "type": Type(_Words[1], _Words.Length > 2 ? _Rest.Substring(_Words[1].Length).Trim() : ""); break;
				// Unlike type, the argument words are rejoined with single spaces, so "message Obj
				// Method a  b" passes "a b".
				case "message": Message(_Words[1], _Words[2], _Words.Length > 3 ? string.Join(" ", _Words.Skip(3)) : null); break;
				case "option": Option(_Words[1], _Words.Length > 2 ? _Words[2] : null); break;
				case "show": Show(); break;
				// This is the only command that returns false and so ends the session.
				case "quit":
					World.Quit();
					m_Out.WriteLine("quit");
					return false;
				default: m_Out.WriteLine("unknown command: " + _Words[0]); break;
			}
		}
		catch (IndexOutOfRangeException)
		{
			m_Out.WriteLine("missing argument: " + _Line);
		}
		catch (Exception _Exception)
		{
			// Option reaches properties and methods through reflection, which wraps their
			// exceptions in TargetInvocationException. The inner exception is logged so the real
			// cause shows. Execute still returns true.
			Debug.LogException(_Exception is TargetInvocationException && _Exception.InnerException != null ? _Exception.InnerException : _Exception);
		}
		return true;
	}

	/// <summary>The frame of an input and the next one, where a scene it loaded starts.</summary>
	private static void Settle()
	{
		// Every command that acts on the scene ends with these two frames, so the next command
		// sees the result.
		Loop.Frame();
		Loop.Frame();
	}

	private static float Number(string _Text)
	{
		return float.Parse(_Text, CultureInfo.InvariantCulture);
	}

	#region Input

	private void Click(string _Name)
	{
		// An empty match list is reported as "no active button". Matches uses the full path when
		// the name contains a slash.
		List<Button> _Buttons = Object.FindObjectsOfType<Button>().Where(b => Matches(b.transform, _Name)).ToList();
		if (_Buttons.Count == 0)
		{
			m_Out.WriteLine("click refused: no active button " + _Name);
			return;
		}
		// The first match that is enabled, interactable and visible gets the click. If there is
		// none, the refusal says "not interactable" when any match is disabled or not
		// interactable, and "hidden" otherwise. For example, one disabled match plus one hidden
		// match gives "not interactable".
		Button _Button = _Buttons.FirstOrDefault(b => b.enabled && b.interactable && Visible(b.transform));
		if (_Button == null)
		{
			m_Out.WriteLine("click refused: " + _Name + (_Buttons.Any(b => !b.enabled || !b.interactable) ? " is not interactable" : " is hidden"));
			return;
		}
		m_Out.WriteLine("clicked " + Path(_Button.transform));
		// Listeners are called directly, with no pointer events, so only onClick handlers run.
		_Button.onClick.Invoke();
		Settle();
	}

	private void Drag(float _DX, float _DY, float _Seconds)
	{
		// The drag presses at the screen centre and holds for one frame so the press is seen at
		// its start. It then moves by the offset and holds for the given seconds. Finally it
		// releases at the moved point. On a 1080x1920 screen, "drag 0 200 0.5" presses at (540,
		// 960), moves to (540, 1160) for half a second, then lets go.
		Vector3 _Centre = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
		InputDriver.SetMouse(_Centre, true);
		Loop.Frame();
		InputDriver.SetMouse(_Centre + new Vector3(_DX, _DY, 0), true);
		Loop.RunSeconds(_Seconds);
		InputDriver.SetMouse(_Centre + new Vector3(_DX, _DY, 0), false);
		Loop.Frame();
	}

	private void Type(string _Name, string _Text)
	{
		InputField _Field = Object.FindObjectsOfType<InputField>().FirstOrDefault(f => Matches(f.transform, _Name) && Visible(f.transform));
		if (_Field == null)
		{
			m_Out.WriteLine("type refused: no visible input field " + _Name);
			return;
		}
		// The text is assigned first and onEndEdit is then fired with the same text. Listeners on
		// the field see the value whichever event they follow.
		_Field.text = _Text;
		_Field.onEndEdit.Invoke(_Text);
		m_Out.WriteLine("typed " + _Text);
		Settle();
	}

	private void Message(string _Object, string _Method, string _Argument)
	{
		GameObject _Target = GameObject.Find(_Object);
		if (_Target == null)
		{
			m_Out.WriteLine("message refused: no object " + _Object);
			return;
		}
		// A missing argument selects the parameterless SendMessage. When an argument is given it
		// is always a string.
		if (_Argument == null)
			_Target.SendMessage(_Method);
		else
			_Target.SendMessage(_Method, _Argument);
		Settle();
	}

	private void Option(string _Name, string _Value)
	{
		SROptions _Options = SROptions.Current;
		PropertyInfo _Property = typeof(SROptions).GetProperty(_Name);
		// A name with a value sets the property, converted to its type, so "option Speed 1.5" sets
		// a float. Otherwise a parameterless method of that name is called. A property name given
		// without a value is refused with "needs a value".
		if (_Property != null && _Value != null)
			_Property.SetValue(_Options, Convert.ChangeType(_Value, _Property.PropertyType, CultureInfo.InvariantCulture));
		else if (typeof(SROptions).GetMethod(_Name, System.Type.EmptyTypes) is MethodInfo _Method)
			_Method.Invoke(_Options, null);
		else
		{
			m_Out.WriteLine("option refused: " + _Name + (_Property != null ? " needs a value" : " is not an option"));
			return;
		}
		m_Out.WriteLine("option " + _Name + (_Value != null ? " = " + _Value : " called"));
		Settle();
	}

	#endregion

	#region Reading the screen

	private static bool Matches(Transform _Transform, string _Name)
	{
		// A name containing a slash is matched as a suffix of the full path. "Pause/OnReturnGame"
		// matches "Canvas/View/Pause/OnReturnGame". A plain name must equal the object's own name.
		return _Name.Contains('/') ? Path(_Transform).EndsWith(_Name) : _Transform.name == _Name;
	}

	private static string Path(Transform _Transform)
	{
		return _Transform.parent == null ? _Transform.name : Path(_Transform.parent) + "/" + _Transform.name;
	}

	/// <summary>Active, and under no CanvasGroup that hides it or blocks its input.</summary>
	private static bool Visible(Transform _Transform)
	{
		// The walk checks the object and each ancestor up to the root. One inactive object, or one
		// CanvasGroup with alpha at or below 0 or not interactable, is enough to make the object
		// count as not visible.
		for (Transform t = _Transform; t != null; t = t.parent)
		{
			CanvasGroup _Group = t.GetComponent<CanvasGroup>();
			if (!t.gameObject.activeSelf || (_Group != null && (_Group.alpha <= 0 || !_Group.interactable)))
				return false;
		}
		return true;
	}

	private void Show()
	{
		FSMManager _Fsm = SingletonMB<FSMManager>.Instance;
		// The time scale prints with at most two decimals, so 0.5 prints as "0.5" and 1 as "1".
		m_Out.WriteLine("phase " + (_Fsm != null ? _Fsm.currentPhase.ToString() : "none") + ", time scale " + Time.timeScale.ToString("0.##", CultureInfo.InvariantCulture));
		Camera _Camera = Camera.main;
		if (_Camera != null)
			m_Out.WriteLine("camera at " + _Camera.transform.position + " looking " + _Camera.transform.forward);
		// Only root canvases are read. Each direct child of one is treated as a view and gets its
		// own line.
		foreach (Canvas _Canvas in Object.FindObjectsOfType<Canvas>().Where(c => c.transform.parent == null))
		{
			foreach (Transform _View in _Canvas.transform)
				ShowView(_View);
		}
	}

	private void ShowView(Transform _View)
	{
		List<string> _Texts = new List<string>();
		List<string> _Buttons = new List<string>();
		Collect(_View, _Texts, _Buttons);
		if (_Texts.Count == 0 && _Buttons.Count == 0)
			return;
		// An example line is "[MainMenuView] Play | Shop  buttons: OnPlayButton, OnShopButton". A
		// view with no text and no buttons prints nothing.
		m_Out.WriteLine("[" + _View.name + "] " + string.Join(" | ", _Texts) + (_Buttons.Count > 0 ? "  buttons: " + string.Join(", ", _Buttons) : ""));
	}

	private static void Collect(Transform _Transform, List<string> _Texts, List<string> _Buttons)
	{
		CanvasGroup _Group = _Transform.GetComponent<CanvasGroup>();
		// Inactive or fully transparent subtrees are skipped with everything under them.
		if (!_Transform.gameObject.activeSelf || (_Group != null && _Group.alpha <= 0))
			return;
		Text _Text = _Transform.GetComponent<Text>();
		if (_Text != null && !string.IsNullOrEmpty(_Text.text))
			_Texts.Add(_Text.text);
		TMP_Text _Tmp = _Transform.GetComponent<TMP_Text>();
		if (_Tmp != null && !string.IsNullOrEmpty(_Tmp.text))
			_Texts.Add(_Tmp.text);
		Button _Button = _Transform.GetComponent<Button>();
		// A button is listed when it is enabled and interactable, and when the CanvasGroup on its
		// own object, if it has one, is interactable.
		if (_Button != null && _Button.enabled && _Button.interactable && (_Group == null || _Group.interactable))
			_Buttons.Add(_Transform.name);
		foreach (Transform _Child in _Transform)
			Collect(_Child, _Texts, _Buttons);
	}

	#endregion
}
