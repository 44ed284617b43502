// Helpers for the scene builders: GameObjects with components, buttons named after the method they call, and the
// generic pass that gives each null plain UI reference of a component a child GameObject named after the field.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneKit
{
	private const BindingFlags c_Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	/// <summary>A GameObject under _Parent (or a root) with the given components added.</summary>
	public static GameObject Obj(string _Name, Transform _Parent, params Type[] _Components)
	{
		GameObject _Object = new GameObject(_Name);
		if (_Parent != null)
			_Object.transform.SetParent(_Parent, false);
		foreach (Type _Type in _Components)
			_Object.AddComponent(_Type);
		return _Object;
	}

	/// <summary>Sets a serialized field (public or private, declared on the type or a base) as the inspector would.</summary>
	public static T Set<T>(T _Component, string _Field, object _Value) where T : class
	{
		for (Type _Type = _Component.GetType(); _Type != null; _Type = _Type.BaseType)
		{
			FieldInfo _Info = _Type.GetField(_Field, c_Fields);
			if (_Info != null)
			{
				_Info.SetValue(_Component, _Value);
				return _Component;
			}
		}
		throw new ArgumentException(_Component.GetType().Name + " has no field " + _Field);
	}

	/// <summary>A child GameObject carrying T, returned as T.</summary>
	public static T Add<T>(string _Name, Transform _Parent) where T : Component
	{
		return Obj(_Name, _Parent, typeof(T)).GetComponent<T>();
	}

	/// <summary>A button named after the method of _Target that its onClick calls.</summary>
	public static Button Button(Component _Target, string _Method, Transform _Parent = null)
	{
		Button _Button = Add<Button>(_Method, _Parent ?? _Target.transform);
		MethodInfo _Info = _Target.GetType().GetMethod(_Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
		if (_Info == null)
			throw new ArgumentException(_Target.GetType().Name + " has no method " + _Method);
		_Button.onClick.AddListener(() => _Info.Invoke(_Target, null));
		return _Button;
	}

	/// <summary>Buttons for several methods of one target.</summary>
	public static void Buttons(Component _Target, params string[] _Methods)
	{
		foreach (string _Method in _Methods)
			Button(_Target, _Method);
	}

	/// <summary>Fills each null serialized field of a plain UI/engine type (GameObject, Transform, Text, Image, Button...)
	/// with a child GameObject named after the field; Sprites get blank placeholders. Game scripts, assets, arrays and
	/// lists are left to the builder.</summary>
	public static T Fill<T>(T _Component) where T : Component
	{
		for (Type _Type = _Component.GetType(); _Type != null && _Type != typeof(MonoBehaviour); _Type = _Type.BaseType)
		{
			foreach (FieldInfo _Field in _Type.GetFields(c_Fields))
			{
				if (!(_Field.IsPublic || _Field.IsDefined(typeof(SerializeField))) || _Field.GetValue(_Component) is object _Value && !(_Value is UnityEngine.Object _Obj && _Obj == null))
					continue;
				Type _FieldType = _Field.FieldType;
				if (_FieldType == typeof(GameObject))
					_Field.SetValue(_Component, Obj(_Field.Name, _Component.transform));
				else if (_FieldType == typeof(Sprite))
					_Field.SetValue(_Component, Resources.Load<Sprite>("Sprites/" + _Field.Name));
				else if (typeof(Component).IsAssignableFrom(_FieldType) && _FieldType.Assembly != typeof(SceneKit).Assembly && _FieldType.Assembly != typeof(FSMManager).Assembly)
					_Field.SetValue(_Component, _FieldType == typeof(Transform) ? Obj(_Field.Name, _Component.transform).transform : Obj(_Field.Name, _Component.transform, _FieldType).GetComponent(_FieldType));
			}
		}
		return _Component;
	}

	/// <summary>A screen or sub-view: a child named after T with a CanvasGroup and T; the builder sets its game-script
	/// references, then calls Fill.</summary>
	public static T Screen<T>(Transform _Parent) where T : Component
	{
		return Obj(typeof(T).Name, _Parent, typeof(CanvasGroup)).AddComponent<T>();
	}

	/// <summary>A screen with its plain references filled at once.</summary>
	public static T View<T>(Transform _Canvas) where T : Component
	{
		return Fill(Screen<T>(_Canvas));
	}
}
