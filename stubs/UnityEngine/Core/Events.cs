// Stand-in for UnityEngine.Events (Unity engine is absent): UnityAction delegates and UnityEvent with listeners.
// Instantiate copies a UnityEvent with listeners whose target is inside the copied hierarchy pointed at the copy.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	[Serializable]
	public abstract class UnityEventBase
	{
		internal List<Delegate> m_Calls = new List<Delegate>();
		public void RemoveAllListeners() { m_Calls.Clear(); }

		internal UnityEventBase Clone(Dictionary<Object, Object> _Map)
		{
			var e = (UnityEventBase)Activator.CreateInstance(GetType(), true);
			foreach (Delegate d in m_Calls)
				e.m_Calls.Add(d.Target is Object o && _Map.TryGetValue(o, out Object n) ? Delegate.CreateDelegate(d.GetType(), n, d.Method) : d);
			return e;
		}
	}

	[Serializable]
	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction call) { m_Calls.Remove(call); }
		public void Invoke() { foreach (UnityAction a in m_Calls.ToArray()) a(); }
	}

	[Serializable]
	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { m_Calls.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_Calls.Remove(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in m_Calls.ToArray()) a(arg0); }
	}
}
