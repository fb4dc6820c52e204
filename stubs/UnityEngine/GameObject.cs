// Stand-in for the Unity engine: GameObject, a node of the scene graph holding components.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> _components = new List<Component>();
		internal bool _activeSelf = true;
		Transform _transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			_transform = new Transform();
			_transform._gameObject = this;
			_components.Add(_transform);
			EngineLoop.roots.Add(this);
			foreach (Type t in components) AddComponent(t);
		}
		// A prefab's object is built outside the scene, so nothing of it runs until it is instantiated.
		internal static GameObject CreateAsset(string name)
		{
			GameObject go = new GameObject(name);
			EngineLoop.roots.Remove(go);
			go.isAsset = true;
			return go;
		}
		internal bool isAsset;

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is taken as a tag here, unlike Unity, which throws a UnityException when the
		/// tag is not defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return _activeSelf; } }
		public bool activeInHierarchy
		{
			get
			{
				if (_destroyed || isAsset || !_activeSelf) return false;
				Transform p = _transform.parent;
				return p == null ? EngineLoop.roots.Contains(this) : p.gameObject.activeInHierarchy;
			}
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public bool CompareTag(string t) { return tag == t; }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public void SetActive(bool value)
		{
			if (_activeSelf == value) return;
			bool was = activeInHierarchy;
			_activeSelf = value;
			bool now = activeInHierarchy;
			if (was != now) EngineLoop.ActiveChanged(this, now);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject root in EngineLoop.roots.ToArray())
			{
				if (!root.activeInHierarchy) continue;
				if (name.Contains("/"))
				{
					string path = name.TrimStart('/');
					int slash = path.IndexOf('/');
					if (root.name == path.Substring(0, slash))
					{
						Transform t = root.transform.Find(path.Substring(slash + 1));
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
					continue;
				}
				Transform hit = root.transform.Walk().FirstOrDefault(t => t.name == name && t.gameObject.activeInHierarchy);
				if (hit != null) return hit.gameObject;
			}
			return null;
		}
		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws a
		/// UnityException.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			return EngineLoop.roots.SelectMany(r => r.transform.Walk()).Select(t => t.gameObject).FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}

		#region components
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (need != null && GetComponent(need) == null) AddComponent(need);
			Component c = (Component)Activator.CreateInstance(type);
			c._gameObject = this;
			_components.Add(c);
			EngineLoop.Added(c);
			return c;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return _components.FirstOrDefault(c => !c._destroyed && type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return _components.FirstOrDefault(c => !c._destroyed && c.GetType().Name == type); }
		public T[] GetComponents<T>() { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component[] GetComponents(Type type) { return _components.Where(c => !c._destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) { return (T)(object)GetComponentInChildren(typeof(T), includeInactive); }
		public Component GetComponentInChildren(Type type) { return GetComponentInChildren(type, false); }
		public Component GetComponentInChildren(Type type, bool includeInactive) { return GetComponentsInChildren(type, includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			return _transform.Walk(includeInactive).SelectMany(t => t.gameObject.GetComponents(type)).ToArray();
		}
		public T GetComponentInParent<T>() { return (T)(object)GetComponentInParent(typeof(T)); }
		/// <summary>
		/// Inactive objects on the way up are searched too, unlike Unity, which returns components
		/// only from active GameObjects.
		/// </summary>
		public Component GetComponentInParent(Type type)
		{
			for (Transform t = _transform; t != null; t = t.parent)
			{
				Component c = t.gameObject.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}
		/// <summary>
		/// includeInactive is ignored: every ancestor's components are returned, where Unity by
		/// default leaves out those on inactive objects.
		/// </summary>
		public T[] GetComponentsInParent<T>(bool includeInactive = false)
		{
			var list = new List<T>();
			for (Transform t = _transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}
		#endregion

		#region messages
		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Deliver(methodName, value) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object value) { BroadcastMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		/// <summary>
		/// options is ignored here, so a broadcast that nobody receives logs nothing, where Unity
		/// logs an error for RequireReceiver.
		/// </summary>
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
		{
			foreach (Transform t in _transform.Walk(false).ToArray()) t.gameObject.Deliver(methodName, value);
		}
		/// <summary>
		/// options is ignored here too: a message with no receiver is dropped silently, where Unity
		/// logs an error for RequireReceiver.
		/// </summary>
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			for (Transform t = _transform; t != null; t = t.parent) t.gameObject.Deliver(methodName, value);
		}

		// Calls the named method on every enabled script of this object; true when one had it.
		internal bool Deliver(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in _components.ToArray())
			{
				if (c._destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = EngineLoop.FindMethod(c.GetType(), methodName, value);
				if (m == null) continue;
				received = true;
				object result;
				// As in Unity, a receiver's exception is logged and the message goes on.
				try { result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
				catch (TargetInvocationException e) { Debug.LogException(e.InnerException); continue; }
				if (result is System.Collections.IEnumerator) ((MonoBehaviour)c).StartCoroutine((System.Collections.IEnumerator)result);
			}
			return received;
		}
		#endregion
	}
}
