// Own code (the maker's missing framework): events keyed by a target object and an event name.
// Handlers may be of any delegate type; the static and the instance methods share one table.
using System;
using System.Collections.Generic;

namespace JZWLEngine.Managers
{
	public class EventManager
	{
		private class Listener
		{
			public Delegate handler;
			public bool once;
		}

		private static EventManager _instance = new EventManager();
		public static EventManager instance { get { return _instance; } }

		// Stands for a null target, which a dictionary cannot hold as a key.
		private static readonly object _nullTarget = new object();

		private Dictionary<object, Dictionary<string, List<Listener>>> _listeners =
			new Dictionary<object, Dictionary<string, List<Listener>>>(ReferenceEqualityComparer.Instance);

		/// <summary>Starts with no listeners.</summary>
		public void Init()
		{
			_listeners.Clear();
		}

		#region static
		public static void AddListener<T>(object target, string name, T listener, bool useWeakReference = false, bool once = false) where T : Delegate
		{
			_instance._Add(target, name, listener, once);
		}

		public static void AddListener(object target, string name, EventListener listener, bool useWeakReference = false, bool once = false)
		{
			_instance._Add(target, name, listener, once);
		}

		public static void RemoveListener<T>(object target, string name, T listener) where T : Delegate
		{
			_instance._Remove(target, name, listener);
		}

		public static void RemoveListener(object target, string name, EventListener listener)
		{
			_instance._Remove(target, name, listener);
		}

		public static void Dispatch(object target, string name, params object[] args)
		{
			_instance._Dispatch(target, name, args);
		}
		#endregion

		#region instance
		/// <summary>
		/// Adds a handler for the target's event. Listeners are always held strongly, whatever
		/// useWeakReference says; a once listener is removed when it is first called.
		/// </summary>
		public void AddEventListener<T>(object target, string name, T listener, bool useWeakReference = false, bool once = false) where T : Delegate
		{
			_Add(target, name, listener, once);
		}

		public void AddEventListener(object target, string name, EventListener listener, bool useWeakReference = false, bool once = false)
		{
			_Add(target, name, listener, once);
		}

		public void RemoveEventListener<T>(object target, string name, T listener) where T : Delegate
		{
			_Remove(target, name, listener);
		}

		public void RemoveEventListener(object target, string name, EventListener listener)
		{
			_Remove(target, name, listener);
		}

		public void DispatchEvent(object target, string name, params object[] args)
		{
			_Dispatch(target, name, args);
		}
		#endregion

		#region table
		private List<Listener> _Get(object target, string name, bool create)
		{
			Dictionary<string, List<Listener>> byName;
			if (!_listeners.TryGetValue(target ?? _nullTarget, out byName))
			{
				if (!create)
				{
					return null;
				}
				byName = new Dictionary<string, List<Listener>>();
				_listeners.Add(target ?? _nullTarget, byName);
			}
			List<Listener> list;
			if (!byName.TryGetValue(name, out list) && create)
			{
				list = new List<Listener>();
				byName.Add(name, list);
			}
			return list;
		}

		/// <summary>A handler is added once per target and name.</summary>
		private void _Add(object target, string name, Delegate handler, bool once)
		{
			if (handler == null)
			{
				return;
			}
			List<Listener> list = _Get(target, name, true);
			if (!list.Exists(l => l.handler.Equals(handler)))
			{
				list.Add(new Listener { handler = handler, once = once });
			}
		}

		private void _Remove(object target, string name, Delegate handler)
		{
			List<Listener> list = _Get(target, name, false);
			if (list != null && handler != null)
			{
				list.RemoveAll(l => l.handler.Equals(handler));
			}
		}

		/// <summary>
		/// Calls the listeners added before the dispatch, skipping those removed meanwhile. An
		/// EventListener gets all arguments; another delegate gets as many as it takes.
		/// </summary>
		private void _Dispatch(object target, string name, object[] args)
		{
			List<Listener> list = _Get(target, name, false);
			if (list == null || list.Count == 0)
			{
				return;
			}
			if (args == null)
			{
				args = new object[0];
			}
			foreach (Listener l in list.ToArray())
			{
				if (!list.Contains(l))
				{
					continue;
				}
				if (l.once)
				{
					list.Remove(l);
				}
				EventListener plain = l.handler as EventListener;
				if (plain != null)
				{
					plain(args);
				}
				else
				{
					l.handler.DynamicInvoke(_Fit(l.handler, args));
				}
			}
		}

		private static object[] _Fit(Delegate handler, object[] args)
		{
			System.Reflection.ParameterInfo[] ps = handler.Method.GetParameters();
			if (ps.Length == args.Length)
			{
				return args;
			}
			object[] fitted = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (i < args.Length)
				{
					fitted[i] = args[i];
				}
				else if (ps[i].ParameterType.IsValueType)
				{
					fitted[i] = Activator.CreateInstance(ps[i].ParameterType);
				}
			}
			return fitted;
		}
		#endregion
	}
}
