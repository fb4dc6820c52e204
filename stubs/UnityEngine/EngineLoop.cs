// Stand-in for the Unity engine: the player loop. It keeps the scene's root objects and runs a
// frame as Unity would: Start, FixedUpdate for each fixed step of game time passed, Update,
// coroutines and Invoke, LateUpdate, then the destroys of the frame.
// The start program (stubs/UnityPlayer) calls RunFrame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly List<MonoBehaviour> _scripts = new List<MonoBehaviour>();
		static readonly List<Coroutine> _coroutines = new List<Coroutine>();
		static readonly List<Timer> _timers = new List<Timer>();
		static readonly List<Object> _toDestroy = new List<Object>();
		static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
		static float _fixedTime;

		class Timer { public MonoBehaviour owner; public string method; public Action action; public float at, repeat; }

		/// <summary>Every object of the scene, root first, for the start program's screen listing.</summary>
		public static GameObject[] Roots { get { return roots.ToArray(); } }

		/// <summary>Runs one frame of dt seconds.</summary>
		public static void RunFrame(float dt)
		{
			Time.Advance(dt);
			foreach (MonoBehaviour m in Live()) if (!m._started) { m._started = true; Call(m, "Start"); }
			// Time.time and Time.deltaTime keep the frame's values inside FixedUpdate, where Unity
			// gives fixedTime and fixedDeltaTime, and nothing caps the steps: a 1-second frame at
			// the default 0.02 runs 50 of them, where Unity's maximumDeltaTime stops at about a
			// third of a second.
			for (; _fixedTime + Time.fixedDeltaTime <= Time.time; _fixedTime += Time.fixedDeltaTime)
				foreach (MonoBehaviour m in Live()) Call(m, "FixedUpdate");
			foreach (MonoBehaviour m in Live()) Call(m, "Update");
			RunTimers();
			StepCoroutines(false);
			foreach (MonoBehaviour m in Live()) Call(m, "LateUpdate");
			StepCoroutines(true);
			DestroyPending();
		}

		/// <summary>
		/// Destroys what Destroy was asked for, as Unity does at the end of the frame that asked,
		/// including what an OnDestroy asks for in turn.
		/// </summary>
		public static void DestroyPending()
		{
			while (_toDestroy.Count > 0)
			{
				Object[] now = _toDestroy.ToArray();
				_toDestroy.Clear();
				foreach (Object o in now) DestroyNow(o);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			return _scripts.ToArray().Where(m => !m._destroyed && m._awoken && m.isActiveAndEnabled);
		}

		#region lifecycle
		internal static void Added(Component c)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null) { if (c.gameObject.activeInHierarchy) c.Activated(); return; }
			_scripts.Add(m);
			if (c.gameObject.activeInHierarchy) Wake(m);
		}
		static void Wake(MonoBehaviour m)
		{
			if (!m._awoken) { m._awoken = true; Call(m, "Awake"); }
			if (m._destroyed || !m.isActiveAndEnabled || m._onEnabled) return;
			m._onEnabled = true;
			Call(m, "OnEnable");
		}
		static void Sleep(MonoBehaviour m)
		{
			if (!m._onEnabled) return;
			m._onEnabled = false;
			// Disabling just the script stops its coroutines here too, where Unity stops them only
			// when the GameObject goes inactive or the script is destroyed.
			StopCoroutines(m, c => true);
			Call(m, "OnDisable");
		}
		internal static void ActiveChanged(GameObject go, bool active)
		{
			foreach (Transform t in go.transform.Walk().ToArray())
			{
				if (active && !t.gameObject.activeInHierarchy) continue;
				if (active) foreach (Component c in t.gameObject._components.ToArray()) if (!(c is MonoBehaviour) && !c._destroyed) c.Activated();
				foreach (MonoBehaviour m in t.gameObject._components.OfType<MonoBehaviour>().ToArray())
				{
					if (m._destroyed) continue;
					if (active) Wake(m); else Sleep(m);
				}
			}
		}
		internal static void EnabledChanged(Behaviour b)
		{
			MonoBehaviour m = b as MonoBehaviour;
			if (m == null || !m.gameObject.activeInHierarchy) return;
			if (m.enabled) Wake(m); else Sleep(m);
		}
		internal static void Destroy(Object o) { if (!_toDestroy.Contains(o)) _toDestroy.Add(o); }
		public static void DestroyNow(Object o)
		{
			if (ReferenceEquals(o, null) || o._destroyed) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				// As in Unity, the whole tree is disabled before any part of it is destroyed.
				Transform[] tree = go.transform.Walk().ToArray();
				foreach (Transform t in tree)
					foreach (MonoBehaviour m in t.gameObject._components.OfType<MonoBehaviour>().ToArray()) Sleep(m);
				// As in Unity, the whole tree, components and children, is still there while each
				// one's OnDestroy runs.
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject._components.ToArray()) DestroyComponent(c, false);
				foreach (Transform t in tree)
				{
					foreach (Component c in t.gameObject._components) c._destroyed = true;
					t.gameObject._destroyed = true;
				}
				Transform p = go.transform.parent;
				if (p != null) p._children.Remove(go.transform);
				roots.Remove(go);
				return;
			}
			Component comp = o as Component;
			if (comp != null) { DestroyComponent(comp); comp.gameObject._components.Remove(comp); return; }
			o._destroyed = true;
		}
		static void DestroyComponent(Component c, bool mark = true)
		{
			MonoBehaviour m = c as MonoBehaviour;
			if (m != null)
			{
				Sleep(m);
				if (m._awoken) Call(m, "OnDestroy");
				CancelInvoke(m, null);
				_scripts.Remove(m);
			}
			if (mark) c._destroyed = true;
		}
		/// <summary>Sends OnApplicationQuit to every script, as Unity does when the player quits.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour m in _scripts.ToArray()) if (!m._destroyed) Call(m, "OnApplicationQuit");
		}
		#endregion

		#region coroutines and timers
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			_coroutines.Add(co);
			Step(co);
			return co;
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine co in _coroutines.Where(c => c.owner == owner && which(c)).ToArray()) { co.done = true; _coroutines.Remove(co); }
		}
		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in _coroutines.ToArray())
			{
				if (co.done || (co.wait is WaitForEndOfFrame) != endOfFrame) continue;
				if (co.owner._destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; _coroutines.Remove(co); continue; }
				if (!Ready(co.wait)) continue;
				Step(co);
			}
		}
		static bool Ready(object wait)
		{
			if (wait == null || wait is WaitForEndOfFrame) return true;
			WaitForSeconds s = wait as WaitForSeconds;
			if (s != null) return Time.time >= s.until;
			Coroutine c = wait as Coroutine;
			if (c != null) return c.done;
			CustomYieldInstruction y = wait as CustomYieldInstruction;
			if (y != null) return !y.keepWaiting;
			AsyncOperation a = wait as AsyncOperation;
			if (a != null) return a.isDone;
			// WaitForFixedUpdate and any other yielded value fall through to here and resume after
			// the next Update, like yield null, where Unity resumes WaitForFixedUpdate after
			// FixedUpdate.
			return true;
		}
		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { co.done = true; _coroutines.Remove(co); return; }
			object w = co.routine.Current;
			if (w is IEnumerator) w = StartCoroutine(co.owner, (IEnumerator)w);
			WaitForSeconds s = w as WaitForSeconds;
			if (s != null) s.until = Time.time + s.seconds;
			co.wait = w;
		}
		internal static void Invoke(MonoBehaviour owner, string method, float time, float repeat)
		{
			_timers.Add(new Timer { owner = owner, method = method, at = Time.time + time, repeat = repeat });
		}
		/// <summary>Runs an action after t seconds of game time.</summary>
		public static void After(float t, Action action) { _timers.Add(new Timer { action = action, at = Time.time + t, repeat = -1f }); }
		internal static void CancelInvoke(MonoBehaviour owner, string method)
		{
			_timers.RemoveAll(t => t.owner == owner && (method == null || t.method == method));
		}
		internal static bool IsInvoking(MonoBehaviour owner, string method)
		{
			return _timers.Any(t => t.owner == owner && (method == null || t.method == method));
		}
		static void RunTimers()
		{
			foreach (Timer t in _timers.ToArray())
			{
				if (Time.time < t.at || !_timers.Contains(t)) continue;
				if (t.repeat > 0f) t.at += t.repeat; else _timers.Remove(t);
				if (t.action != null) { t.action(); continue; }
				if (t.owner._destroyed) { _timers.Remove(t); continue; }
				if (!t.owner.isActiveAndEnabled && t.repeat > 0f) continue;
				Call(t.owner, t.method);
			}
		}
		#endregion

		#region reflection
		static void Call(MonoBehaviour m, string method)
		{
			MethodInfo mi = FindMethod(m.GetType(), method, null);
			if (mi == null || mi.GetParameters().Length != 0) return;
			try
			{
				object r = mi.Invoke(m, null);
				if (r is IEnumerator) StartCoroutine(m, (IEnumerator)r);
			}
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
		}
		// The named instance method of any visibility, taking nothing or one argument fitting value.
		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			string key = type.FullName + "." + name + "/" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != name) continue;
					ParameterInfo[] ps = mi.GetParameters();
					if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value))) { found = mi; break; }
					if (ps.Length == 0 && found == null) found = mi;
				}
			}
			_methods[key] = found;
			return found;
		}
		#endregion
	}

	public partial class YieldInstruction { }
	public sealed partial class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;
		internal bool done;
		internal string methodName;
	}
	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed partial class WaitForEndOfFrame : YieldInstruction { }
	public sealed partial class WaitForFixedUpdate : YieldInstruction { }
	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public partial class AsyncOperation : YieldInstruction
	{
		/// <summary>
		/// Operations count as finished at once, so progress is only 0 or 1; Unity's finish over
		/// time and report fractions.
		/// </summary>
		public bool isDone { get; internal set; } = true;
		public float progress { get { return isDone ? 1f : 0f; } }
	}

	public static partial class Time
	{
		static float _time, _unscaled, _delta, _unscaledDelta;
		public static float timeScale = 1f;
		public static float time { get { return _time; } }
		public static float deltaTime { get { return _delta; } }
		public static float unscaledTime { get { return _unscaled; } }
		public static float unscaledDeltaTime { get { return _unscaledDelta; } }
		/// <summary>
		/// Real time since startup is the sum of the frame lengths given to RunFrame, not
		/// wall-clock time as in Unity, and smoothDeltaTime below is the unsmoothed deltaTime.
		/// </summary>
		public static float realtimeSinceStartup { get { return _unscaled; } }
		public static float timeSinceLevelLoad { get { return _time; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float smoothDeltaTime { get { return _delta; } }
		public static int frameCount { get; private set; }
		internal static void Advance(float dt)
		{
			_unscaledDelta = dt;
			_unscaled += dt;
			_delta = dt * timeScale;
			_time += _delta;
			frameCount++;
		}
	}
}
