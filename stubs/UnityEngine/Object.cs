// Stand-in for the Unity engine: UnityEngine.Object, the base of every engine object. A destroyed
// object compares equal to null, as in Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int _nextId;
		internal bool _destroyed;
		int _id = ++_nextId;
		string _name;

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return _id; }
		public override int GetHashCode() { return _id; }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && _destroyed); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o._destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) EngineLoop.After(t, () => EngineLoop.Destroy(obj));
			else EngineLoop.Destroy(obj);
		}
		public static void DestroyImmediate(Object obj) { EngineLoop.DestroyNow(obj); }
		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { EngineLoop.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target) { }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null); }
		public static Object Instantiate(Object original, Transform parent) { return Cloner.Clone(original, parent); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Cloner.Clone(original, null);
			Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null); }
		public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			var found = new List<Object>();
			foreach (GameObject root in EngineLoop.roots.ToArray())
			{
				if (!root.activeInHierarchy) continue;
				if (type == typeof(GameObject) || type.IsSubclassOf(typeof(GameObject))) { found.AddRange(root.transform.Walk().Where(t => t.gameObject.activeInHierarchy).Select(t => (Object)t.gameObject)); continue; }
				found.AddRange(root.GetComponentsInChildren(type, false));
			}
			return found.ToArray();
		}
	}
}
