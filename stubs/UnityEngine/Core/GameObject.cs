// Stand-in for UnityEngine's GameObject, Component and Behaviour (Unity engine is absent): components in order
// (Transform first), activation with Awake/OnEnable/OnDisable, lookups in hierarchy order (depth-first, self first,
// interfaces allowed), GameObject.Find, tags, SendMessage by method name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_Components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true, m_Asset, m_Ddol;

		public GameObject(string name = "New Game Object") : this(name, typeof(Transform)) { Engine.Add(this); }

		internal GameObject(string _Name, Type _TransformType)
		{
			m_Name = _Name;
			Attach(m_Transform = (Transform)Activator.CreateInstance(_TransformType, true));
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		/// <summary>
		/// Any string is accepted here, while Unity throws when the tag is not defined in its tag
		/// list.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf => m_Active;
		public bool activeInHierarchy => m_Active && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
		internal GameObject Root { get { Transform t = m_Transform; while (t.m_Parent != null) t = t.m_Parent; return t.gameObject; } }

		public void SetActive(bool value)
		{
			if (value == m_Active)
				return;
			bool was = activeInHierarchy;
			m_Active = value;
			if (was != activeInHierarchy)
				Engine.Refresh(this);
		}

		internal void Attach(Component _C)
		{
			_C.m_GameObject = this;
			m_Components.Add(_C);
			if (_C is MonoBehaviour b)
			{
				b.m_Seq = ++Engine.Seq;
				b.m_Order = Engine.Order(b.GetType());
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			if (typeof(Transform).IsAssignableFrom(componentType))
				return componentType == m_Transform.GetType() ? m_Transform : m_Transform.Replace(componentType);
			var c = (Component)Activator.CreateInstance(componentType, true);
			Attach(c);
			if (c is MonoBehaviour b)
				Engine.Wake(b);
			return c;
		}

		public T GetComponent<T>() { foreach (Component c in m_Components) if (c is T t) return t; return default; }
		public Component GetComponent(Type type) { return m_Components.FirstOrDefault(type.IsInstanceOfType); }
		public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return Walk(includeInactive).SelectMany(g => g.m_Components).OfType<T>().FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Walk(includeInactive).SelectMany(g => g.m_Components).OfType<T>().ToArray(); }
		public T GetComponentInParent<T>()
		{
			for (Transform t = m_Transform; t != null; t = t.m_Parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T r)
					return r;
			return default;
		}

		IEnumerable<GameObject> Walk(bool _Inactive) { return _Inactive || activeInHierarchy ? Tree(_Inactive) : Enumerable.Empty<GameObject>(); }
		IEnumerable<GameObject> Tree(bool _Inactive)
		{
			yield return this;
			foreach (Transform c in m_Transform.m_Children.ToArray())
				if (_Inactive || c.gameObject.m_Active)
					foreach (GameObject g in c.gameObject.Tree(_Inactive))
						yield return g;
		}

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			for (int i = 0; i < Engine.Objects.Count; i++)
			{
				GameObject g = Engine.Objects[i];
				Transform t = g.m_Transform;
				int k = parts.Length - 1;
				for (; k >= 0 && t != null && t.gameObject.m_Name == parts[k]; k--)
					t = t.m_Parent;
				if (k < 0 && (t == null || !name.StartsWith("/")) && g.activeInHierarchy)
					return g;
			}
			return null;
		}

		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool found = false;
			if (activeInHierarchy)
				foreach (MonoBehaviour b in m_Components.OfType<MonoBehaviour>().ToArray())
				{
					Type t = b.GetType();
					MethodInfo m = (value != null ? Engine.Method(t, methodName, 1) : null) ?? Engine.Method(t, methodName, 0) ?? Engine.Method(t, methodName, 1);
					if (m == null)
						continue;
					found = true;
					Engine.Call(m, b, m.GetParameters().Length == 1 ? new[] { value } : null);
				}
			if (!found && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + m_Name);
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.m_Transform;
		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_Enabled = true;
		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; if (this is MonoBehaviour b) Engine.Sync(b); }
		}
		public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
	}
}
