/*
 * Drives asset-bundle loading from the version configuration. LoadRemoteVersionConfig starts the
 * version manager, waits for its prepare-complete event, then preloads a fixed set of bundles
 * before running the caller's callback. AsyncLoad is the shared path: it collects the VersionVO
 * entries for the given ids, can flag them for remote update, hands them to AssetsLoader.Loads,
 * and can show a progress alert that the completion callback hides. The hero and battle helpers
 * build bundle ids in the form "DIR_name" and route them through AsyncLoad. A PlayerPrefs key
 * records the level bundle download as "doing", then "true".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JZWLEngine.Managers;
using JZWLEngine.Loader;
using UnityEngine;
using JZWLEngine.Managers.Helper;
/// <summary>
/// 版本控制工具类,exprimental
/// </summary>
class VersionHelper
{
    /// <summary>
    /// A second construction only logs an error; the object is still created.
    /// </summary>
    public VersionHelper()
    {
        if (_instance != null)
        {
            JZLog.LogError("请使用instance获取Resourcer");
        }
    }

    private static VersionHelper _instance = new VersionHelper();
    public static VersionHelper instance { get { return _instance; } }


    /// <summary>
    /// Held until the prepare-complete event fires; a later LoadRemoteVersionConfig call overwrites
    /// it.
    /// </summary>
    private Action _loadVersionConfigCallback;

    /// <summary>
    /// Created lazily by _ShowLoading and dropped by _HideLoading, so each synchronous load gets a
    /// fresh alert.
    /// </summary>
    private LoadingAssetsAlert loadingAlert;

    /// <summary>
    /// PlayerPrefs key whose value is "doing" during the level download and "true" after it.
    /// </summary>
    string _downloadGiftStatus = "downloadGift_status";

  
    /// <summary>
    /// 加载远程版本文件，加载之前会更新本地进度.
    /// </summary>
    /// <param name="callback"></param>
    public void LoadRemoteVersionConfig(Action callback)
    {
        _loadVersionConfigCallback = callback;

        // The listener is registered before Init so that it is already in place when Init raises
        // the event.
        EventManager.AddListener<System.Action>(JZWLEngine.Managers.VersionManager.instance, "VERSION_PREPARE_COMPLETE", _OnVersionPrepareComplete,false,true);
        JZWLEngine.Managers.VersionManager.instance.Init(_ReLoadTpl);
        // Error listener on the CFG loader; _LoadError re-attaches it after a retry.
        EventManager.AddListener<Action>(JZWLEngine.Loader.AssetsLoader.Get(GameConfig.CFG), "EVENT_ERROR", _LoadError);
    }

    private void _LoadError()
    {
        // On failure, confirming the notice removes the CFG entry from the loader table, reruns
        // Init, and attaches the error listener to whatever loader Get now returns for CFG.
        Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D).GetComponent<Notify>().SetNotify(JZWLEngine.Managers.OTManager.Get("connect_update_server_false"), ()=> {
            if (JZWLEngine.Loader.AssetsLoader.GetAllAssetsLoader().ContainsKey(GameConfig.CFG))
            {
                JZWLEngine.Loader.AssetsLoader.GetAllAssetsLoader().Remove(GameConfig.CFG);
            }
            JZWLEngine.Managers.VersionManager.instance.Init(_ReLoadTpl);
            EventManager.AddListener<Action>(JZWLEngine.Loader.AssetsLoader.Get(GameConfig.CFG), "EVENT_ERROR", _LoadError);
        });
    }

    /// <summary>
    /// 获取远程版本文件成功后，预加载部分资源 AudioClip 文字表 OT
    /// </summary>
    private void _OnVersionPrepareComplete()
    {
        Debug.Log("AssetsLoader.GetAllAssetsLoader().Count" + AssetsLoader.GetAllAssetsLoader().Count);
        Debug.Log("_versionInitFinish");
        AssetsLoader.Get(GameConfig.CFG);
        // With USE_RESOURCES on, nothing is preloaded and the callback runs at once.
        if (!GameConfig.USE_RESOURCES)
        {
            // These resolve to "OTHER_OT", "OTHER_learn_fight_toturial" and "AUDIO_BGM1", plus two
            // ids used as they stand.
            string[] prepareAssetIds = {
                                    _GetName("OTHER","OT"),
                                    _GetName("OTHER", "learn_fight_toturial"),
                                    _GetName("AUDIO","BGM1"),
                                    "TURN",
                                    "HERODATA",
                                    };

            //异步加载.
            AsyncLoad(prepareAssetIds, _loadVersionConfigCallback, false, false);
        }
        else
        {
            if (_loadVersionConfigCallback != null)
            {
                _loadVersionConfigCallback();
            }
        }
    }


    /// <summary>
    /// Builds bundle ids, e.g. ("HERO", "10001") gives "HERO_10001".
    /// </summary>
    private string _GetName(string dir, string name)
    {
        return dir + "_" + name;
    }

    /// <summary>
    /// Passed to VersionManager.Init as its callback; it only logs.
    /// </summary>
    private void _ReLoadTpl()
    {
        Debug.Log("AssetsLoader.GetAllAssetsLoader().Count" + AssetsLoader.GetAllAssetsLoader().Count);
        Debug.Log("_ReLoadTpl");
    }

    /// <summary>
    /// 专门load 文字表和背景
    /// </summary>
    /// <param name="callback"></param>
    public void loadTPLandDotaBG(Action callback)
    {
        string[] _ids = new string[] { _GetName("DOTABG", "DotaBackground") };
        AsyncLoad(_ids,callback);
    }


    /// <summary>
    /// 战斗前加载战斗资源
    /// </summary>
    /// <param name="callback"></param>
    public void LoadToturialLearnFlight(Action callback)
    {
        if (callback != null)
        {
            callback();
        }
    }

    /// <summary>
    /// 其他的加载，不分战斗和主界面的载入
    /// </summary>
    /// <param name="ids"></param>
    /// <param name="callback"></param>
    public Dictionary<string, VersionVO> AsyncLoad(string[] ids, Action callback, bool loadRemote=false, bool isSync=false)
    {
        // USE_RESOURCES short-circuits: the callback runs synchronously and null is returned, so
        // callers must accept a null result.
        if (GameConfig.USE_RESOURCES)
        {
            if (callback != null)
            {
                callback();
            }
            return null;
        }
        Dictionary<string, VersionVO> _versionConfig = new Dictionary<string, VersionVO>();
        // Ids without a VersionVO are skipped silently, and a repeated id keeps only one entry.
        foreach (string id in ids)
        {
            VersionVO vo = null;
            JZWLEngine.Managers.VersionManager.instance.versionConfig.TryGetValue(id, out vo);
            if (vo != null)
            {
                if (!_versionConfig.ContainsKey(id))
                {
                    _versionConfig.Add(id, vo);
                }
                // loadRemote marks each found entry shouldUpdate before it is handed to the
                // loader.
                if (loadRemote)
                {
                    vo.shouldUpdate = true;
                }
            }
        }
        
        AssetsLoader.Loads(_versionConfig, () =>
        {
            // isSync is shared with the enclosing method, so clearing it here makes the alert hide
            // at most once.
            if (isSync)
            {
                isSync = false;
                _HideLoading();
            }
            if (callback != null)
            {
                callback();
            }

        }, loadRemote);

        // Runs after Loads returns; if Loads already finished synchronously, the callback has
        // cleared isSync and no alert is shown.
        if(isSync)
            _ShowLoading(_versionConfig);

        return _versionConfig;
    }

    private void _ShowLoading(Dictionary<string, VersionVO> _versionConfig)
    {
        if (loadingAlert == null)
            loadingAlert = new LoadingAssetsAlert();

        // The alert gets the same entries that were handed to Loads as its total.
        loadingAlert.SetTotal(_versionConfig);

    }

    private void _HideLoading()
    {
        if (loadingAlert != null)
        {
            loadingAlert.HideLoading();
            loadingAlert = null;
        }

    }



   

    /// <summary>
    /// Loads every entry in the version configuration without remote update and with an empty
    /// completion callback.
    /// </summary>
    public void loadAllBundle()
    {
        bool remote = false;
        AssetsLoader.Loads(VersionManager.instance.versionConfig, () =>
        {
            
        }, remote);
    }

    /// <summary>
    /// 直接加载战斗双方英雄
    /// </summary>
    /// <param name="proxy"></param>
    /// <param name="callback"></param>
	public void LoadFlightHero(MutualDotaData proxy, Action callback)
	{
		
		// Collects the player's heroes, every hero in every opponent group, and the battle
		// backgrounds; e.g. tplID 10001 becomes "HERO_10001".
		List<string> heroModels = new List<string>();
		MutualDotaData mp = (MutualDotaData)proxy;
		
		for (int i = 0; i < mp.dotaMyData.Count; i++)
		{
			HeroData hd = mp.dotaMyData[i];
            heroModels.Add(_GetName("HERO", hd.tplID.ToString()));
		}
		
		for (int i = 0; i < mp.dotaOppData.Count; i++)
		{
			for (int k = 0; k < mp.dotaOppData[i].Count; k++)
			{
				HeroData hd = mp.dotaOppData[i][k];
                heroModels.Add(_GetName("HERO", hd.tplID.ToString()));
			}
		}

        for (int i = 0; i < mp.bgs.Length; i++)
        {
            var bg = mp.bgs[i];
            heroModels.Add(_GetName("DOTABG", bg));
        }

        // Battle assets load with remote update and a progress alert.
        bool loadRemote = true;
        bool isSync = true;
        AsyncLoad(heroModels.ToArray(), () =>
        {
            callback();
        }, loadRemote, isSync);
	}


    public  void LoadHero(int heroId, Action callback)
    {
        // For heroId 10005 the ids are "HEROCARD_3005" (10005 - 10000 + 3000), "HERO_10005" and
        // "ANIMATION_10005_animation".
        AsyncLoad(new string[]{
           _GetName("HEROCARD",(heroId-10000+3000).ToString()),
           _GetName("HERO",heroId.ToString()),
           _GetName("ANIMATION",heroId + "_animation")
        }, () =>{
            // The callback is invoked without a null check here, as it is in LoadFlightHero.
            callback();
        }, true, true);
    }


    public void CheckLoadFlightHero(MutualDotaData proxy, Action callback)
	{
		UnityEngine.Debug.Log("进入战斗前，异步装载战斗英雄");
	}


    /// <summary>
    /// 从远程URL读取资源的配置，根据资源配置读取资源到本地（下载).
    /// </summary>
    /// <param name="callback"></param>
    /// <returns></returns>
    public Dictionary<string, VersionVO> DownloadLevelAssetBundle(Action callback)
    {
        Dictionary<string, VersionVO> versionConfig = VersionManager.instance.versionConfig;

        List<string> sceneVersion = new List<string>();
        // Selects entries that name a level and whose loader has not finished loading.
        foreach (VersionVO item in versionConfig.Values)
        {
            if (!string.IsNullOrEmpty(item.level))
            {
                if (!JZWLEngine.Loader.AssetsLoader.Get(item.id).isLoadComplete)
                {
                    sceneVersion.Add(item.id);
                }
            }
        }

        bool loadRemote = true;
        bool isSync = false;

        // "doing" is written before the load starts and is replaced by "true" only in the
        // completion callback, so an interrupted download still reads as "doing".
        WriteDownloadGiftStatus("doing");
        return AsyncLoad(sceneVersion.ToArray(), () => {

            WriteDownloadGiftStatus("true");
            callback();
        }, loadRemote, isSync);
    }


    public bool IsFinishDownloadGift()
    {
        // PlayerPrefs returns an empty string for a missing key, so the result is true only once
        // "true" has been written.
        string downloading = PlayerPrefs.GetString(_downloadGiftStatus);
        if (!string.IsNullOrEmpty(downloading) && downloading.Equals("true"))
        {
            return true;
        }
        return false;
    }

    public bool IsDownloading()
    {
        string downloading = PlayerPrefs.GetString(_downloadGiftStatus);
        // True only while the stored status is exactly "doing".
        if (!string.IsNullOrEmpty(downloading) && downloading.Equals("doing"))
        {
            return true;
        }
        return false;
    }

    public void WriteDownloadGiftStatus(string status)
    {
        PlayerPrefs.SetString(_downloadGiftStatus, status);
    }
}
