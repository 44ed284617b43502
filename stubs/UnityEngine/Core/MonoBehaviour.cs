// Stand-in for UnityEngine's MonoBehaviour, Coroutine and yield instructions (Unity engine is absent): coroutines run
// on the player loop (UnityEngine.StandIn.Loop), the first step at once; Invoke by method name on scaled time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		internal int m_Seq, m_Order;
		internal bool m_Awoken, m_Started, m_On;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null)
				return null;
			if (m_Destroyed || !gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			Engine.Coroutines.Add(co);
			co.Step();
			return co;
		}

		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			MethodInfo m = Engine.Method(GetType(), methodName, value == null ? 0 : 1);
			if (m == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			return StartCoroutine(Engine.Call(m, this, value == null ? null : new[] { value }) as IEnumerator);
		}

		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.m_Done = true; }
		public void StopCoroutine(IEnumerator routine) { foreach (Coroutine c in Engine.Coroutines) if (c.m_Owner == this && c.m_Root == routine) c.m_Done = true; }
		public void StopAllCoroutines() { foreach (Coroutine c in Engine.Coroutines) if (c.m_Owner == this) c.m_Done = true; }

		public void Invoke(string methodName, float time) { Engine.Timers.Add(new Engine.Timer { Owner = this, Name = methodName, Due = Time.s_Time + time }); }
		public void CancelInvoke(string methodName = null) { Engine.Timers.RemoveAll(t => t.Owner == this && (methodName == null || t.Name == methodName)); }
		public bool IsInvoking(string methodName = null) { return Engine.Timers.Exists(t => t.Owner == this && (methodName == null || t.Name == methodName)); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}

	public class WaitForSecondsRealtime : CustomYieldInstruction
	{
		readonly float m_Seconds;
		double m_End = -1;
		public WaitForSecondsRealtime(float time) { m_Seconds = time; }
		public override bool keepWaiting
		{
			get
			{
				if (m_End < 0)
					m_End = Time.s_Unscaled + m_Seconds;
				if (Time.s_Unscaled + 1e-6 < m_End)
					return true;
				m_End = -1;
				return false;
			}
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_Owner;
		internal readonly IEnumerator m_Root;
		readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal bool m_Done;
		object m_Wait;
		int m_Frame;
		double m_Until;

		internal Coroutine(MonoBehaviour _Owner, IEnumerator _Routine)
		{
			m_Owner = _Owner;
			m_Stack.Push(m_Root = _Routine);
		}

		internal bool Ready(bool _EndOfFrame)
		{
			if (m_Wait is WaitForEndOfFrame || _EndOfFrame)
				return m_Wait is WaitForEndOfFrame && _EndOfFrame;
			return m_Frame < Engine.FrameCount && (m_Wait is WaitForSeconds ? Time.s_Time + 1e-6 >= m_Until : !(m_Wait is Coroutine c) || c.m_Done);
		}

		internal void Step()
		{
			while (!m_Done)
			{
				IEnumerator top = m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); m_Done = true; return; }
				if (m_Done)
					return;
				if (!more)
				{
					m_Stack.Pop();
					m_Done = m_Stack.Count == 0;
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator e2)
				{
					m_Stack.Push(e2);
					continue;
				}
				if (y is Coroutine c && c.m_Done)
					continue;
				m_Wait = y;
				m_Frame = Engine.FrameCount;
				m_Until = y is WaitForSeconds w ? Time.s_Time + w.m_Seconds : 0;
				return;
			}
		}
	}
}
