// Stand-in for UnityEngine's Android bridge (AndroidJavaObject/AndroidJavaClass), UnityEngine.RemoteSettings,
// UnityEngine.Analytics and the UnityEngine.Purchasing failure enums (Unity engine is absent): the bridge logs each call
// and returns defaults (a Java object asked for is a new logging bridge object); nothing calls back.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string m_ClassName;
		public AndroidJavaObject(string _ClassName, params object[] _Args) { m_ClassName = _ClassName; }

		object Log(string _Kind, string _Name, object[] _Args, Type _Result)
		{
			Debug.Log("[Android] " + m_ClassName + "." + _Kind + " " + _Name + "(" + string.Join(", ", _Args ?? new object[0]) + ")");
			if (typeof(AndroidJavaObject).IsAssignableFrom(_Result)) return new AndroidJavaObject(m_ClassName + "." + _Name);
			return _Result != null && _Result.IsValueType ? Activator.CreateInstance(_Result) : null;
		}

		public void Call(string _Method, params object[] _Args) => Log("Call", _Method, _Args, null);
		public T Call<T>(string _Method, params object[] _Args) => (T)Log("Call", _Method, _Args, typeof(T));
		public void CallStatic(string _Method, params object[] _Args) => Log("CallStatic", _Method, _Args, null);
		public T GetStatic<T>(string _Field) => (T)Log("GetStatic", _Field, null, typeof(T));
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string _ClassName) : base(_ClassName) { }
	}

	public static class RemoteSettings
	{
		public static string GetString(string _Key, string _DefaultValue) => _DefaultValue;
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics { }
}

namespace UnityEngine.Purchasing
{
	public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
	public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
}
