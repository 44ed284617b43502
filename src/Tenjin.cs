using System;
using System.Collections.Generic;
using UnityEngine;

public static class Tenjin
{

	private static Dictionary<string, BaseTenjin> _instances = new Dictionary<string, BaseTenjin>();
	public delegate void DeferredDeeplinkDelegate(Dictionary<string, string> deferredLinkData);

	public static BaseTenjin getInstance(string apiKey)
	{
		if(!_instances.ContainsKey(apiKey))
		{
			_instances.Add(apiKey, createTenjin(apiKey, null));
		}

		return _instances[apiKey];
	}

	public static BaseTenjin getInstance(string apiKey, string sharedSecret)
	{
		var key = apiKey + "." + sharedSecret;
		if(!_instances.ContainsKey(key))
		{
			_instances.Add(key, createTenjin(apiKey, sharedSecret));
		}

		return _instances[key];
	}

	private static BaseTenjin createTenjin(string apiKey, string sharedSecret)
	{
		var tenjinObj = new GameObject("Tenjin");
		tenjinObj.hideFlags = HideFlags.HideAndDontSave;
		UnityEngine.Object.DontDestroyOnLoad(tenjinObj);
		
		#if UNITY_ANDROID
        var tenjin = tenjinObj.AddComponent<AndroidTenjin>();
		#elif UNITY_IPHONE
		#if UNITY_TVOS
		var tenjin = tenjinObj.AddComponent<AppleTVTenjin>();
		#else
        var tenjin = tenjinObj.AddComponent<IOSTenjin>();
		#endif
		#else
		BaseTenjin tenjin = null;
		#endif

        if (sharedSecret != null)
            tenjin?.Init(apiKey, sharedSecret);
        else
            tenjin?.Init(apiKey);
		
        return tenjin;
	}

}
