// Stand-in for the Unity engine: Instantiate, a deep copy of an object tree and of its
// components' serialized fields, with references inside the tree pointed at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static Object Clone(Object original, Transform parent)
		{
			if (ReferenceEquals(original, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject go = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (go == null)
			{
				// Anything other than a GameObject or a Component gets a shallow memberwise copy
				// under the same name, so it shares arrays, lists and referenced class instances
				// with the original; Unity deep-copies such an object's serialized data and adds
				// "(Clone)" to its name.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name;
				return copy;
			}
			var map = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(go, map);
			clone.name = go.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, SerializedFields(pair.Key.GetType()));
			clone.isAsset = false;
			foreach (Transform t in clone.transform.Walk()) t.gameObject.isAsset = false;
			EngineLoop.roots.Add(clone);
			if (parent != null) clone.transform.SetParent(parent, false);
			foreach (Transform t in clone.transform.Walk().ToArray())
				foreach (Component c in t.gameObject._components.ToArray()) EngineLoop.Added(c);
			return map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject dst = GameObject.CreateAsset(src.name);
			dst._activeSelf = src._activeSelf;
			dst.layer = src.layer;
			dst.tag = src.tag;
			map[src] = dst;
			map[src.transform] = dst.transform;
			foreach (Component c in src._components)
			{
				if (c is Transform || c._destroyed) continue;
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				copy._gameObject = dst;
				dst._components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in src.transform._children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.SetParent(dst.transform, false);
			}
			return dst;
		}

		internal static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (IsSerialized(f)) yield return f;
		}
		static bool IsSerialized(FieldInfo f)
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) return false;
			return IsSerializable(f.FieldType);
		}
		internal static bool IsSerializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return IsSerializable(t.GetGenericArguments()[0]);
			if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t.IsAbstract || t.IsGenericType) return false;
			return t.IsDefined(typeof(SerializableAttribute), false);
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, IEnumerable<FieldInfo> fields)
		{
			foreach (FieldInfo f in fields) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if (o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string) return v;
			if (t.IsArray)
			{
				Array a = (Array)v;
				Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
				return copy;
			}
			if (v is IList)
			{
				IList list = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) list.Add(CopyValue(e, map));
				return list;
			}
			if (t.IsValueType || !t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object c = Activator.CreateInstance(t, true);
			// Private fields of a [Serializable] class are copied here even without
			// SerializeField, while Unity's serializer does not carry them over to the clone.
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && IsSerializable(f.FieldType)) f.SetValue(c, CopyValue(f.GetValue(v), map));
			return c;
		}
	}
}
