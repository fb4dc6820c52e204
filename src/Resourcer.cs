/*
 * Resolves assets by group id and name, trying in-memory groups, then asset-bundle loaders, then
 * Resources folders, and stopping at the first hit. PushRes and PopRes keep two maps in step: one
 * holds object lists by group id and the other maps each object's name back to its group. That
 * reverse map lets the one-argument Get find a pushed object from its name alone. GetGameObject
 * builds on both Get overloads, returning pooled prefabs as they are and cloning the rest, while
 * GetTPL reads cached serialized tables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using JZWLEngine.Loader;
using JZWLEngine.Managers.Helper;
using JZWLEngine.Managers;

public class Resourcer {
	private IDictionary<string, List<UnityEngine.Object>> _res = new Dictionary<string, List<UnityEngine.Object>> ();
	/// <summary>
	/// Maps each pushed object's name to its group id, so object names must be unique across all
	/// pushed groups.
	/// </summary>
	private IDictionary<string, string> _ref = new Dictionary<string, string> ();

	/// <summary>
	/// A second construction only logs an error; the object is still created.
	/// </summary>
	public Resourcer () {
		if (_instance != null) {
			JZLog.LogError ("请使用instance获取Resourcer");
		}
	}

	private static bool isTestAssetBundle = true;
	private static Resourcer _instance = new Resourcer ();

	public static Resourcer instance {
		get {
			return _instance;
		}
	}
	
	
	public void PushRes (string resId, UnityEngine.Object[] res) {
		if (_res.ContainsKey (resId)) {
			Debug.LogError ("资源列表内已经有该类资源！");
			return;
		}
		
		_res.Add (resId, new List<UnityEngine.Object> (res));
        // Dictionary.Add throws on a name already registered, whether by another group or twice in
        // this array, and by then the group entry has already been added.
        _res[resId].ForEach(delegate(UnityEngine.Object r)
        {
            _ref.Add(r.name, resId);
        });
	}
	
	public void PopRes (string resId) {
		if (!_res.ContainsKey (resId)) {
			Debug.LogError ("资源列表内不存在该类资源！");
			return;
		}

        _res[resId].ForEach(delegate(UnityEngine.Object r)
        {
            _ref.Remove(r.name);
        });

		_res.Remove (resId);
	}
	
	public static T Get<T> (string resId, string name) {
		T res = default(T);
        // Bundle lookup is skipped only when running in the editor with USE_RESOURCES on, which
        // leaves the Resources fallback below.
        if (!GameConfig.USE_RESOURCES || !Application.isEditor)
        {
			//开发工具模式下的测试资源
			if (instance._res.ContainsKey (resId)) {
                res = (T)(object)instance._res[resId].Find(o => o.name == name);
			} else {
				AssetsLoader loader=null;

				// First tries a loader keyed by the group id, then one keyed by "resId_name", e.g.
				// ("AUDIO", "BGM1") gives "AUDIO_BGM1".
				loader = AssetsLoader.Get(resId);
				if (loader != null)
				{
					res = (T)(object)loader.GetAsset(name, typeof(T));
				}
				else
				{
					loader = AssetsLoader.Get(resId + "_" + name);
					if (loader != null)
					{
                        res = (T)(object)loader.GetAsset(name, typeof(T));
					}
				}
			}
		}
		
		// Fallback order is the Resources path "resId/name", then each RESDIR prefix joined to the
		// bare name.
		if (res == null) {
			res = (T)(object)Resources.Load (resId + "/" + name, typeof(T));
			
			//在资源首先经过解析表解析，如果获取为空则直接在资源类型对应的文件夹进行加载.
			if (res == null) {
				foreach (string path in ResConfig.RESDIR) {
					res = (T)(object)Resources.Load (path + name, typeof(T));
					if (res != null) {
						break;
					}
				}
			}
		}
			
		return res;
	}
	
	public static T[] GetTPL<T> (string name) {
		T[] res = null;

		// Returns null when no cached .dat file exists for the name.
		if (File.Exists (GameConfig.CACHE_ASSETS_PATH + name + ".dat")) {
			res = EasySerializer.DeserializeObjectFromFile<T>(name);
		}

		return res;
	}
	
	
	
	public static T Get<T> (string name) {
		T res = default(T);
		// isTestAssetBundle starts true and nothing here changes it, so this branch also runs in
		// the editor.
		if (isTestAssetBundle || !Application.isEditor) {
			// Names registered through PushRes are resolved inside their own group via the
			// two-argument Get.
			if (instance._ref.ContainsKey (name)) {
				res = Get<T> (instance._ref [name], name);
			} else {
				// Looks up a loader by the name itself, then by content name.
				var loader = AssetsLoader.Get(name);
				if (loader == null)
				{
					loader = AssetsLoader.GetByContentName(name);
				}
                
				if (loader != null)
				{
					res = (T)(object)loader.GetAsset(name, typeof(T));
				}
			}
		}
		
		if (res == null) {
			foreach (string path in ResConfig.RESDIR) {
				res = (T)(object)Resources.Load (path + name, typeof(T));
				if (res != null) {//如果能直接从文件路径加载到资源，则不再继续查询
					break;
				}
			}
		}
			
		return res;
	}
	
	public static AudioClip GetAudio (string name, int index=0) {
		// With index 2 and name "hit" the clip "AUDIO"/"hit_2" is loaded; zero or a negative index
		// uses the bare name.
		if (index > 0) {
			return Get<AudioClip> ("AUDIO", name + "_" + index);
		}
		return Get<AudioClip> ("AUDIO", name);
	}
	
	public static GameObject GetGameObject (string name, string dirName = null) {
		GameObject target = null;
		GameObject tgo = null;
		
		if (dirName != null) {
			tgo = Get<GameObject> (dirName, name);
		} else {
			tgo = Get<GameObject> (name);
		}
		
		if (tgo != null) {
			Recycler recycler = tgo.GetComponent<Recycler> ();
			// Pooled prefabs are returned directly; other objects are instantiated, and the clone
			// is renamed so it loses Unity's "(Clone)" suffix.
			if (recycler != null && recycler.isPooled) {
				target = tgo;
			} else {
				target = GameObject.Instantiate (tgo) as GameObject;
				target.name = name;
			}
		}
		
		return target;
	}
}

public class ScriptableItems : ScriptableObject {
	public List<SkeletonDataAsset> items;
}
