// Stand-in for the Unity engine: Resources and the asset types. Resources.Load reads the folder
// Resources/ beside the program: a text file is a TextAsset, "<name>.prefab.json" a prefab
// description, "<name>.asset.json" a ScriptableObject; art is a blank placeholder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] _bytes;
		public TextAsset() : this("") { }
		public TextAsset(string text) { _bytes = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { _bytes = bytes; }
		public string text { get { return Encoding.UTF8.GetString(_bytes).TrimStart('\uFEFF'); } }
		public byte[] bytes { get { return _bytes; } }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
		public static ScriptableObject CreateInstance(Type type) { return (ScriptableObject)Activator.CreateInstance(type); }
	}

	// Art: kept as blank placeholders holding only what their callers set and read.
	public class Texture : Object { public int width { get; set; } public int height { get; set; } }
	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
		public void Apply() { }
	}
	public class AudioClip : Object { public float length { get; set; } }
	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; }
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> _loaded = new Dictionary<string, Object>();

		/// <summary>The folder that holds the game's resources.</summary>
		public static string root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object found;
			if (_loaded.TryGetValue(key, out found) && found) return found;
			found = Find(path, type);
			if (found != null) _loaded[key] = found;
			return found;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path, Type type)
		{
			string dir = Path.Combine(root, path);
			if (!Directory.Exists(dir)) return new Object[0];
			return Directory.GetFiles(dir).Select(f => Path.GetFileName(f)).Select(f => f.Substring(0, f.IndexOf('.') < 0 ? f.Length : f.IndexOf('.')))
				.Distinct().Select(n => Load(path + "/" + n, type)).Where(o => o != null).ToArray();
		}
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
		public static void UnloadAsset(Object asset) { }

		static Object Find(string path, Type type)
		{
			string name = Path.GetFileName(path);
			string dir = Path.GetDirectoryName(Path.Combine(root, path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, name + ".*") : new string[0];
			string prefab = files.FirstOrDefault(f => f.EndsWith(".prefab.json"));
			string asset = files.FirstOrDefault(f => f.EndsWith(".asset.json"));
			string text = files.FirstOrDefault(f => f != prefab && f != asset);
			if (prefab != null && (type == typeof(Object) || type == typeof(GameObject)))
				return PrefabLoader.Load(prefab);
			if (prefab != null && typeof(Component).IsAssignableFrom(type))
				return PrefabLoader.Load(prefab).GetComponent(type);
			if (asset != null && typeof(ScriptableObject).IsAssignableFrom(type) || asset != null && type == typeof(Object))
				return PrefabLoader.LoadAsset(asset, type);
			if (text != null && (type == typeof(Object) || type == typeof(TextAsset)))
				return new TextAsset(File.ReadAllBytes(text)) { name = name };
			if (IsArt(type)) return Blank(type, name);
			return null;
		}
		internal static bool IsArt(Type type)
		{
			return type != typeof(Object) && type != typeof(GameObject) && type != typeof(TextAsset) && !typeof(Component).IsAssignableFrom(type) && !typeof(ScriptableObject).IsAssignableFrom(type);
		}
		internal static Object Blank(Type type, string name)
		{
			Object o = (Object)Activator.CreateInstance(type);
			o.name = name;
			return o;
		}
	}
}
