// Stand-in for Unity's player loop (Unity engine is absent): UnityEngine.StandIn.Loop runs one frame per call
// (Start, FixedUpdate + physics, Update, Invoke timers, coroutines, OnFrame, LateUpdate, end-of-frame coroutines,
// deferred Destroy, pending scene load, input edges); World holds prefab scope, reset and quit; Scenes the builders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Timer { public MonoBehaviour Owner; public string Name; public double Due; public Action Act; }
		enum Msg { Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable, OnDestroy, OnApplicationQuit }

		internal static readonly List<GameObject> Objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
		internal static readonly List<Timer> Timers = new List<Timer>();
		internal static readonly List<Object> DestroyQueue = new List<Object>();
		internal static int Seq, FrameCount, Prefabs, Loading;
		internal static bool InFrame;
		internal static Action PendingLoad;
		static readonly Dictionary<Type, MethodInfo[]> s_Msgs = new Dictionary<Type, MethodInfo[]>();
		static readonly Dictionary<Type, int> s_Orders = new Dictionary<Type, int>();

		internal static int Order(Type _T)
		{
			if (!s_Orders.TryGetValue(_T, out int o))
				s_Orders[_T] = o = (_T.GetCustomAttributes(typeof(DefaultExecutionOrder), true).FirstOrDefault() as DefaultExecutionOrder)?.order ?? 0;
			return o;
		}

		internal static MethodInfo Method(Type _T, string _Name, int _Args)
		{
			for (; _T != null && _T != typeof(MonoBehaviour) && _T != typeof(ScriptableObject); _T = _T.BaseType)
				foreach (MethodInfo m in _T.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == _Name && !m.IsGenericMethodDefinition && m.GetParameters().Length == _Args)
						return m;
			return null;
		}

		internal static object Call(MethodInfo _M, object _Target, object[] _Args)
		{
			try { return _M.Invoke(_Target, _Args); }
			catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); return null; }
		}

		static object Send(MonoBehaviour _B, Msg _Msg)
		{
			if (!s_Msgs.TryGetValue(_B.GetType(), out MethodInfo[] ms))
				s_Msgs[_B.GetType()] = ms = Enum.GetNames(typeof(Msg)).Select(n => Method(_B.GetType(), n, 0)).ToArray();
			return ms[(int)_Msg] == null ? null : Call(ms[(int)_Msg], _B, null);
		}

		internal static void Add(GameObject _G)
		{
			if (!(_G.m_Asset = Prefabs > 0))
				Objects.Add(_G);
		}

		// Awake once (when active, not an asset, not inside a scene builder), then OnEnable/OnDisable to match the state.
		internal static void Wake(MonoBehaviour _B)
		{
			GameObject g = _B.gameObject;
			if (!_B.m_Awoken && !_B.m_Destroyed && !g.m_Asset && Loading == 0 && g.activeInHierarchy)
			{
				_B.m_Awoken = true;
				int i = Behaviours.Count;
				while (i > 0 && (Behaviours[i - 1].m_Order > _B.m_Order || Behaviours[i - 1].m_Order == _B.m_Order && Behaviours[i - 1].m_Seq > _B.m_Seq))
					i--;
				Behaviours.Insert(i, _B);
				Send(_B, Msg.Awake);
			}
			Sync(_B);
		}

		internal static void Sync(MonoBehaviour _B)
		{
			bool on = _B.m_Awoken && !_B.m_Destroyed && _B.m_Enabled && _B.gameObject.activeInHierarchy;
			if (on != _B.m_On)
			{
				_B.m_On = on;
				Send(_B, on ? Msg.OnEnable : Msg.OnDisable);
			}
		}

		static void Collect(GameObject _G, List<MonoBehaviour> _List)
		{
			_List.AddRange(_G.m_Components.OfType<MonoBehaviour>());
			foreach (Transform t in _G.m_Transform.m_Children)
				if (t.gameObject.m_Active)
					Collect(t.gameObject, _List);
		}

		// _G's activeInHierarchy changed (or it was just created): wake or disable its subtree, in execution order.
		internal static void Refresh(GameObject _G)
		{
			if (_G.m_Asset)
				return;
			var list = new List<MonoBehaviour>();
			Collect(_G, list);
			foreach (MonoBehaviour b in list.OrderBy(b => b.m_Order).ToArray())
				Wake(b);
			if (!_G.activeInHierarchy)
				Kill(list);
		}

		internal static void WakeAll()
		{
			var list = Objects.ToArray().Where(g => g.activeInHierarchy).SelectMany(g => g.m_Components.OfType<MonoBehaviour>()).Where(b => !b.m_Awoken);
			foreach (MonoBehaviour b in list.OrderBy(b => b.m_Order).ToArray())
				Wake(b);
		}

		static void Kill(ICollection<MonoBehaviour> _Owners)
		{
			foreach (Coroutine c in Coroutines)
				if (_Owners.Contains(c.m_Owner))
					c.m_Done = true;
		}

		internal static IEnumerable<Object> Find(Type _T)
		{
			for (int i = 0; i < Objects.Count; i++)
			{
				GameObject g = Objects[i];
				if (!g.activeInHierarchy)
					continue;
				if (_T.IsInstanceOfType(g))
					yield return g;
				foreach (Component c in g.m_Components.ToArray())
					if (_T.IsInstanceOfType(c))
						yield return c;
			}
		}

		internal static void Destroy(Object _O, float _Delay)
		{
			if (ReferenceEquals(_O, null))
				return;
			if (_Delay > 0f)
				Timers.Add(new Timer { Due = Time.s_Time + _Delay, Act = () => DestroyQueue.Add(_O) });
			else
				DestroyQueue.Add(_O);
		}

		internal static void DestroyNow(Object _O)
		{
			// Destroying a Transform is silently ignored here, while Unity logs an error and keeps
			// the Transform.
			if (ReferenceEquals(_O, null) || _O.m_Destroyed || _O is Transform)
				return;
			var gos = new List<GameObject>();
			if (_O is GameObject g)
				Subtree(g, gos);
			var bs = gos.Count > 0 ? gos.SelectMany(x => x.m_Components.OfType<MonoBehaviour>()).ToList() : new List<MonoBehaviour>();
			if (_O is MonoBehaviour mb)
				bs.Add(mb);
			foreach (MonoBehaviour b in bs)
				if (b.m_On)
				{
					b.m_On = false;
					Send(b, Msg.OnDisable);
				}
			foreach (MonoBehaviour b in bs)
				if (b.m_Awoken && !b.m_Destroyed)
					Send(b, Msg.OnDestroy);
			foreach (GameObject x in gos)
			{
				x.m_Destroyed = true;
				Objects.Remove(x);
				foreach (Component c in x.m_Components)
					c.m_Destroyed = true;
			}
			if (_O is Component comp && comp.m_GameObject != null)
				comp.m_GameObject.m_Components.Remove(comp);
			_O.m_Destroyed = true;
			(_O as GameObject)?.m_Transform.Link(null);
			var set = new HashSet<MonoBehaviour>(bs);
			Kill(set);
			Behaviours.RemoveAll(set.Contains);
			Timers.RemoveAll(t => t.Owner != null && set.Contains(t.Owner));
		}

		static void Subtree(GameObject _G, List<GameObject> _List)
		{
			_List.Add(_G);
			foreach (Transform t in _G.m_Transform.m_Children)
				Subtree(t.gameObject, _List);
		}

		static void Each(Msg _Msg)
		{
			foreach (MonoBehaviour b in Behaviours.ToArray())
				if (b.m_Started && b.m_On)
					Send(b, _Msg);
		}

		static void RunCoroutines(bool _EndOfFrame)
		{
			foreach (Coroutine c in Coroutines.ToArray())
				if (!c.m_Done && c.Ready(_EndOfFrame))
					c.Step();
			Coroutines.RemoveAll(c => c.m_Done);
		}

		internal static void Frame()
		{
			InFrame = true;
			try { FrameBody(); }
			finally { InFrame = false; }
		}

		static void FrameBody()
		{
			FrameCount++;
			// Every frame advances by the fixed Step of one sixtieth of a second, scaled by
			// timeScale, while Unity uses the real time each frame took.
			float step = StandIn.Loop.Step;
			Time.unscaledDeltaTime = step;
			Time.s_Unscaled += step;
			float delta = Time.deltaTime = step * Time.timeScale;
			Time.s_Time += delta;
			foreach (MonoBehaviour b in Behaviours.ToArray())
				if (!b.m_Started && b.m_On)
				{
					b.m_Started = true;
					if (Send(b, Msg.Start) is IEnumerator e)
						b.StartCoroutine(e);
				}
			float fixedStep = Time.fixedDeltaTime;
			if (Time.timeScale > 0f && fixedStep > 0f && !float.IsInfinity(fixedStep))
			{
				Time.deltaTime = fixedStep;
				// At most eight FixedUpdate and physics steps run per frame, and the catch-up
				// point is then held to within one step of the current time, so any longer backlog
				// is dropped. Unity instead bounds the catch-up with Time.maximumDeltaTime.
				for (int n = 0; Time.s_Fixed <= Time.s_Time && n < 8; n++)
				{
					Each(Msg.FixedUpdate);
					StandIn.PhysicsWorld.Step(fixedStep);
					Time.s_Fixed += fixedStep;
				}
				Time.s_Fixed = Math.Max(Time.s_Fixed, Time.s_Time - fixedStep);
				Time.deltaTime = delta;
			}
			Each(Msg.Update);
			foreach (Timer t in Timers.Where(t => t.Due <= Time.s_Time + 1e-6).OrderBy(t => t.Due).ToArray())
			{
				if (!Timers.Remove(t))
					continue;
				if (t.Act != null)
					t.Act();
				else if (Method(t.Owner.GetType(), t.Name, 0) is MethodInfo m)
					Call(m, t.Owner, null);
				else
					Debug.LogError("Trying to Invoke method: " + t.Owner.GetType().Name + "." + t.Name + " couldn't be called.");
			}
			RunCoroutines(false);
			try { StandIn.Loop.RaiseFrame(); }
			catch (Exception e) { Debug.LogException(e); }
			Each(Msg.LateUpdate);
			RunCoroutines(true);
			while (DestroyQueue.Count > 0)
			{
				Object[] list = DestroyQueue.ToArray();
				DestroyQueue.Clear();
				foreach (Object o in list)
					DestroyNow(o);
			}
			Action load = PendingLoad;
			PendingLoad = null;
			load?.Invoke();
			StandIn.InputDriver.EndFrame();
		}

		internal static void Quit()
		{
			foreach (MonoBehaviour b in Behaviours.ToArray())
				if (b.m_Awoken && !b.m_Destroyed)
					Send(b, Msg.OnApplicationQuit);
		}

		internal static void Reset()
		{
			foreach (GameObject g in Objects.Where(g => g.m_Transform.m_Parent == null).ToArray())
				DestroyNow(g);
			Objects.Clear();
			Behaviours.Clear();
			Coroutines.Clear();
			Timers.Clear();
			DestroyQueue.Clear();
			PendingLoad = null;
			Prefabs = Loading = FrameCount = 0;
			InFrame = false;
		}
	}
}

namespace UnityEngine.StandIn
{
	public static class Loop
	{
		public const float Step = 1f / 60f;
		public static event Action OnFrame;
		internal static void RaiseFrame() { OnFrame?.Invoke(); }
		public static void Frame() { Engine.Frame(); }
		public static void RunSeconds(float _Seconds)
		{
			for (int n = (int)Math.Round(_Seconds / Step); n > 0; n--)
				Engine.Frame();
		}
	}

	public static class World
	{
		sealed class Scope : IDisposable
		{
			bool m_Closed;
			public void Dispose() { if (!m_Closed) Engine.Prefabs--; m_Closed = true; }
		}

		public static IDisposable PrefabScope() { Engine.Prefabs++; return new Scope(); }

		public static void Reset()
		{
			Engine.Reset();
			Scenes.s_Builders.Clear();
			SceneManager.s_Active = default;
			Time.Reset();
			Application.QuitRequested = false;
			// Reset sets a fixed 1080 by 1920 screen size, while in Unity these values come from
			// the actual display or window.
			Screen.width = 1080;
			Screen.height = 1920;
			Assets.Clear();
			InputDriver.Reset();
		}

		public static void Quit()
		{
			Engine.Quit();
			PlayerPrefs.Save();
		}
	}

	public static class Scenes
	{
		internal static readonly Dictionary<int, (string Name, Action Build)> s_Builders = new Dictionary<int, (string, Action)>();
		public static void Register(int _Index, string _Name, Action _Build) { s_Builders[_Index] = (_Name, _Build); }
	}
}
