// Own code (the maker's missing framework): loaders of the assets the version config names, kept by
// id. The game runs without asset bundles, so a loader reads its asset from Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;

namespace JZWLEngine.Loader
{
	public class AssetsLoader
	{
		/// <summary>Dispatched on the loader when its asset is loaded.</summary>
		public const string EVENT_COMPLETE = "EVENT_COMPLETE";
		/// <summary>Dispatched on the loader when its asset cannot be found.</summary>
		public const string EVENT_ERROR = "EVENT_ERROR";

		private static Dictionary<string, AssetsLoader> _loaders = new Dictionary<string, AssetsLoader>();

		public string id;
		private string _path;
		private UnityEngine.Object _asset;
		private bool _isLoadComplete = false;
		private bool _isLoadEnd = false;

		public AssetsLoader(string id, string path)
		{
			this.id = id;
			_path = path;
		}

		#region state
		/// <summary>True once the asset is loaded.</summary>
		public bool isLoadComplete { get { return _isLoadComplete; } }
		/// <summary>True once loading is over, loaded or not.</summary>
		public bool isLoadEnd { get { return _isLoadEnd; } }

		public float GetProgress()
		{
			return _isLoadEnd ? 1f : 0f;
		}

		/// <summary>The text of a loaded text asset, else null.</summary>
		public string GetText()
		{
			TextAsset text = _asset as TextAsset;
			return text != null ? text.text : null;
		}

		/// <summary>The loaded asset when it has that name and type, else the asset of that name beside it.</summary>
		public UnityEngine.Object GetAsset(string name, Type type)
		{
			if (_asset != null && _asset.name == name && type.IsInstanceOfType(_asset))
			{
				return _asset;
			}
			return Resources.Load(_path + "/" + name, type);
		}
		#endregion

		#region loaders
		public static AssetsLoader Get(string key)
		{
			AssetsLoader loader;
			_loaders.TryGetValue(key, out loader);
			return loader;
		}

		/// <summary>The loader whose loaded asset has the given name.</summary>
		public static AssetsLoader GetByContentName(string name)
		{
			foreach (AssetsLoader loader in _loaders.Values)
			{
				if (loader._asset != null && loader._asset.name == name)
				{
					return loader;
				}
			}
			return null;
		}

		public static Dictionary<string, AssetsLoader> GetAllAssetsLoader()
		{
			return _loaders;
		}

		/// <summary>Forgets the loader; its asset is freed when nothing else holds it.</summary>
		public static void Unload(string key, bool unloadAllLoadedObjects = true)
		{
			AssetsLoader loader = Get(key);
			if (loader != null)
			{
				_loaders.Remove(key);
				loader._asset = null;
			}
		}

		/// <summary>
		/// Loads the entries' assets on the next frame and then calls callback. Loaded entries are
		/// kept unless they should update or loadRemote asks for a fresh load; with nothing to
		/// load, callback runs at once.
		/// </summary>
		public static void Loads(Dictionary<string, VersionVO> entries, Action callback, bool loadRemote = false)
		{
			List<AssetsLoader> pending = new List<AssetsLoader>();
			foreach (VersionVO vo in entries.Values)
			{
				AssetsLoader loader = Get(vo.id);
				if (loader == null)
				{
					string path = string.IsNullOrEmpty(vo.url) ? vo.id : Path.ChangeExtension(vo.url, null);
					loader = new AssetsLoader(vo.id, path);
					_loaders.Add(vo.id, loader);
				}
				if (!loader._isLoadComplete || vo.shouldUpdate || loadRemote)
				{
					loader._isLoadComplete = false;
					loader._isLoadEnd = false;
					pending.Add(loader);
				}
			}
			if (pending.Count == 0)
			{
				if (callback != null)
				{
					callback();
				}
				return;
			}
			JZWLBaseEngine.instance.StartCoroutine(_Loads(pending, callback));
		}

		private static IEnumerator _Loads(List<AssetsLoader> pending, Action callback)
		{
			yield return null;
			foreach (AssetsLoader loader in pending)
			{
				loader._Load();
			}
			if (callback != null)
			{
				callback();
			}
		}
		#endregion

		private void _Load()
		{
			_asset = Resources.Load(_path, typeof(UnityEngine.Object));
			_isLoadComplete = _asset != null;
			_isLoadEnd = true;
			EventManager.Dispatch(this, _isLoadComplete ? EVENT_COMPLETE : EVENT_ERROR);
		}
	}
}
