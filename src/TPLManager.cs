/*
 * Keeps the game's configuration tables ("tpl") in memory, caches each one as a .dat file under
 * GameConfig.CACHE_ASSETS_PATH, and tracks their versions in a TPLConfig.xml record. Init builds
 * the table name list and the per-table request actions, merges the stored version record with the
 * copy bundled in Resources, writes the record back, and then loads every table. It saves any
 * cache file that is missing, and if any table still loads as null it rebuilds everything from the
 * bundled data. At runtime a 16000 reply carries the server's versions, and every table with a
 * higher version is queued in shouldUpdateTpl and requested by its own message id. Each reply
 * handler replaces the table's array, saves it, runs a registered callback and removes the table
 * from the queue; the record is rewritten once the queue is empty. Init must run before
 * AddAfterTplUpdate or before any reply arrives, because it creates all the collections.
 */
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using UnityEngine;
using System.Linq;

/// <summary>
/// Tpl 管理类
/// </summary>
public class TPLManager
{
    #region 字段
    //tpl配置路径
    private string _tplConfigPath;


    //tpl读取后统一调用的函数
    public Dictionary<string, Action> afterTplUpdate;

    //tpl名称列表
    private List<string> tplNameList;

    //tpl版本字典
    public Dictionary<string, int> tplVersionDic;

    //tpl更新函数
    private Dictionary<string, Action> updateTplAction;

    //本次tpl更新中需要更新的数据字典
    public List<string> shouldUpdateTpl;

    //精英突破数据
    public EliteBreakTplItem[] eliteBreakTplItems;

    //附魔石信息
    public EnchantingTplItem[] enchantingTplItems;

    //技能tpl
    public SkillTplItem[] skillTplTplItems;

    //装备tpl
    public EquipTplItem[] equipTplItems;

    //英雄转化石头数据条
    public HeroToStone[] heroToStoneTplItems;

    //消息提示喇叭数据
    public HornList[] horntplItems;

    //物品数据
    public GoodsEntity[] goodstplItems;

    //装备颜色数据
    public EquipColor[] colorTplItems;

    //获取初始英雄ID和等级
    public GuideHeroIdTPlItem[] guideHeroIdTplItems;

    //抽奖数据
    public LotteryGoods[] lotteryGoodsTplItems;

    //Vip数据
    public VipTplItem[] vipTplItems;

    //玩家等级数据
    public PlayerLevelUpTplItem[] playerLevelUpTplItems;

    //开放功能数据
    public OpenLimitTplItem[] openLimitTplItems;

    //PVP排行榜奖励数据
    public RewardItem[] pvpRewardTplItems;

    //商店老板说话数据
    public ShopBossSpeakTplItem[] shopBossSpeakTplItems;

    //钻石兑换金币数据
    public CoinExchangeItem[] coinExchangeItems;

    //钻石兑换体力数据
    public PhyStrengthExchangeItem[] phyStrengthExchangeItems;

    //商店商品数据
    public ShopCommodity[] shopCommodityTplItems;

    //任务数据
    public Tasklist[] taskTplItems;

    //VIP提示数据
    public VIPIntroduction[] vipIntroductionTplItems;

    //活跃悬赏奖励数据
    public ActivityRewardItem[] activityRewardTplItems;

    //英雄背景数据
    public HeroBgTplItem[] heroBgTplitmes;

    //活动数据
    public Activity[] newActivityTplItems;

    #endregion

    #region 属性
    /// <summary>
    /// The instance is created when the class is first used, but its collections stay null until
    /// Init runs. The null check in the getter rebuilds the instance only if this field is ever
    /// null.
    /// </summary>
    private static TPLManager _instance = new TPLManager();
    public static TPLManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TPLManager();
            }
            return _instance;
        }
    }
    #endregion

    #region 方法
    //添加tpl读完后操作
    public void AddAfterTplUpdate(string name, Action action)
    {
        // Only the first action registered under a name is kept; a later registration with the
        // same name is ignored without notice. This throws if Init has not yet created
        // afterTplUpdate.
        if (!afterTplUpdate.ContainsKey(name))
        {
            afterTplUpdate.Add(name, action);
        }
    }

    //执行Tpl读取后的动作
    private void DoAfterTplUpdateAction(string name)
    {
        // The reply handlers pass the table array's ToString() as the name, which for a .NET array
        // is the array type's full name. A callback must therefore be registered under that string
        // to run. Null actions are skipped rather than invoked.
        if (afterTplUpdate.ContainsKey(name))
        {
            if (afterTplUpdate[name] != null)
            {
                Debug.Log("执行" + name + "更新函数");
                afterTplUpdate[name].Invoke();
            }
        }
    }

    //初始化
    public void Init()
    {
        // This is the path that _IsTplConfigExist tests with File.Exists; reading and writing the
        // record go through VersionManager using the bare file name.
        _tplConfigPath = GameConfig.CACHE_ASSETS_PATH + "TPLConfig.xml";
        afterTplUpdate = new Dictionary<string, Action>();
        tplVersionDic = new Dictionary<string, int>();
        tplNameList = new List<string>();
        shouldUpdateTpl = new List<string>();
        updateTplAction = new Dictionary<string, Action>();
        // The name list and updateTplAction must be filled before _CheckTpl and the reply
        // handling, since both iterate or look up these names.
        _InitTplNameList();
        // With a stored record, its versions are loaded, tables whose .dat is missing are reset to
        // 0, and bundled versions that are higher win and delete their stale cache. Without a
        // record, the bundled versions are taken as they are.
        if (_IsTplConfigExist())
        {
            _GetTplConfigData();
            _CheckTpl();
            _CompareTplConfigData();
        }
        else
        {
            _CreateTplConfig();
        }
        // The merged record is written at once, so the zeroed or raised versions persist even if
        // loading fails later.
        _WriteTplConfig();
        // Arrays are first filled from the bundled Resourcer.Get data, so _CheckAllSerializerTpl
        // has something to write for any cache that is missing.
        _InitAllTpl();
        _AddUpdateTplListen();

        //检查tpl与本地json
        _CheckAllSerializerTpl();
        // _LoadTplData returns false as soon as any cached table reads back as null or throws.
        // Recovery starts from an empty dictionary so that no stale versions survive, reseeds from
        // the bundle, deletes every cache, and rewrites them. The result of the second load is not
        // checked.
        if (!_LoadTplData())
        {
            Debug.Log("进入重新读取数据");
            tplVersionDic = new Dictionary<string, int>();
            _CreateTplConfig();
            _WriteTplConfig();
            // The caches are deleted before _CheckAllSerializerTpl so that every .dat is rewritten
            // from the freshly loaded bundled arrays instead of being left as it was.
            _DeleteAllTpl();
            _InitAllTpl();
            _CheckAllSerializerTpl();
            _LoadTplData();
        }
    }

    //对比文件版本，看是否有更大版本
    private void _CompareTplConfigData()
    {
        //读取asset中的tpl记录
        XmlDocument doc = new XmlDocument();
        // Resources.Load takes a name without an extension, so the Replace turns the name into
        // "TPLConfig" and loads the copy bundled with the build, not the cached record.
        TextAsset txtAsset = (TextAsset)Resources.Load("TPLConfig.xml".Replace(".xml", string.Empty), typeof(TextAsset));
        doc.LoadXml(txtAsset.text);
        // The expected shape is a root element holding Item elements, each with Name and Version
        // children. A missing node makes SelectSingleNode return null and the next access throws,
        // and nothing here catches it.
        XmlNodeList nodes = doc.SelectSingleNode("root").SelectNodes("Item");
        for (int i = 0; i < nodes.Count; i++)
        {
            //取出表格名和版本并添加到字典
            if (tplVersionDic.ContainsKey(nodes[i].SelectSingleNode("Name").InnerText))
            {
                // Only names already in the dictionary are compared, and the bundled version
                // replaces the local one only when it is strictly greater. Example: local 3 and
                // bundled 5 set 5 and delete the .dat; local 5 and bundled 5 change nothing. A
                // non-numeric Version throws FormatException out of Init.
                if (Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText) > tplVersionDic[nodes[i].SelectSingleNode("Name").InnerText])
                {
                    tplVersionDic[nodes[i].SelectSingleNode("Name").InnerText] = Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText);
                    // Deleting the cache makes _CheckAllSerializerTpl write it again later from
                    // the bundled array loaded by _InitAllTpl.
                    if (_IsFileExist(GameConfig.CACHE_ASSETS_PATH + nodes[i].SelectSingleNode("Name").InnerText + ".dat"))
                    {
                        File.Delete(GameConfig.CACHE_ASSETS_PATH + nodes[i].SelectSingleNode("Name").InnerText + ".dat");
                    }
                }
            }
        }
    }

    //删除所有tvp
    private void _DeleteAllTpl()
    {
        Debug.Log("_DeleteAllTpl");
        // Only names in tplNameList are deleted, so the HeroBgTpl cache, which is not in that
        // list, is left in place.
        for (int i = 0; i < tplNameList.Count; i++)
        {
            if (_IsFileExist(GameConfig.CACHE_ASSETS_PATH + tplNameList[i] + ".dat"))
            {
                Debug.Log("_DeleteAllTpl:" + tplNameList[i]);
                File.Delete(GameConfig.CACHE_ASSETS_PATH + tplNameList[i] + ".dat");
            }
        }
    }

    //读取tpl配置文件数据
    private void _GetTplConfigData()
    {
        //读取本地tpl记录
        XmlDocument doc = new XmlDocument();
        // The stored record is read through VersionManager.instance.Read and parsed as XML; a read
        // or parse failure propagates out of Init.
        string tplConfigData = VersionManager.instance.Read("TPLConfig.xml");//检查TPl需要从外部读
        doc.LoadXml(tplConfigData);
        XmlNodeList nodes = doc.SelectSingleNode("root").SelectNodes("Item");
        for (int i = 0; i < nodes.Count; i++)
        {
            //取出表格名和版本并添加到字典
            if (!tplVersionDic.ContainsKey(nodes[i].SelectSingleNode("Name").InnerText))
            {
                // An entry is added or overwritten, so if a name appears twice the later Item's
                // version is the one kept.
                tplVersionDic.Add(nodes[i].SelectSingleNode("Name").InnerText, Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText));
            }
            else
            {
                tplVersionDic[nodes[i].SelectSingleNode("Name").InnerText] = Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText);
            }
        }
    }

    //初始化tplname列表
    private void _InitTplNameList()
    {
        // Each table name is paired with an action that sends its request message with no body.
        // Each message id matches the listener for that table in _AddUpdateTplListen, for example
        // data_elite_break with 16024. Dictionary.Add throws on a repeated name, so every name
        // here must be unique.
        tplNameList.Add("data_elite_break");
        updateTplAction.Add("data_elite_break", () =>
        {
            ProtocolManager.instance.SendMessage(16024, null);
        });
        tplNameList.Add("data_enchanting");
        updateTplAction.Add("data_enchanting", () =>
        {
            ProtocolManager.instance.SendMessage(16001, null);
        });
        tplNameList.Add("client_data_skill");
        updateTplAction.Add("client_data_skill", () =>
        {
            ProtocolManager.instance.SendMessage(16002, null);
        });
        tplNameList.Add("data_equips");
        updateTplAction.Add("data_equips", () =>
        {
            ProtocolManager.instance.SendMessage(16003, null);
        });
        tplNameList.Add("data_hero_to_stone");
        updateTplAction.Add("data_hero_to_stone", () =>
        {
            ProtocolManager.instance.SendMessage(16004, null);
        });
        tplNameList.Add("data_notice");
        updateTplAction.Add("data_notice", () =>
        {
            ProtocolManager.instance.SendMessage(16005, null);
        });
        tplNameList.Add("data_goods");
        updateTplAction.Add("data_goods", () =>
        {
            ProtocolManager.instance.SendMessage(16006, null);
        });
        tplNameList.Add("client_data_color");
        updateTplAction.Add("client_data_color", () =>
        {
            ProtocolManager.instance.SendMessage(16008, null);
        });
        tplNameList.Add("data_player_init");
        updateTplAction.Add("data_player_init", () =>
        {
            ProtocolManager.instance.SendMessage(16009, null);
        });
        tplNameList.Add("data_lottery");
        updateTplAction.Add("data_lottery", () =>
        {
            ProtocolManager.instance.SendMessage(16010, null);
        });
        tplNameList.Add("data_vip");
        updateTplAction.Add("data_vip", () =>
        {
            ProtocolManager.instance.SendMessage(16011, null);
        });
        tplNameList.Add("data_player");
        updateTplAction.Add("data_player", () =>
        {
            ProtocolManager.instance.SendMessage(16012, null);
        });
        tplNameList.Add("client_data_openlimit");
        updateTplAction.Add("client_data_openlimit", () =>
        {
            ProtocolManager.instance.SendMessage(16013, null);
        });
        tplNameList.Add("data_rank_pvp_reward");
        updateTplAction.Add("data_rank_pvp_reward", () =>
        {
            ProtocolManager.instance.SendMessage(16015, null);
        });
        tplNameList.Add("client_data_shop_hint");
        updateTplAction.Add("client_data_shop_hint", () =>
        {
            ProtocolManager.instance.SendMessage(16016, null);
        });
        tplNameList.Add("data_diamond_exchange_coin");
        updateTplAction.Add("data_diamond_exchange_coin", () =>
        {
            ProtocolManager.instance.SendMessage(16017, null);
        });
        tplNameList.Add("data_diamond_exchange_ps");
        updateTplAction.Add("data_diamond_exchange_ps", () =>
        {
            ProtocolManager.instance.SendMessage(16018, null);
        });
        tplNameList.Add("data_shop");
        updateTplAction.Add("data_shop", () =>
        {
            ProtocolManager.instance.SendMessage(16019, null);
        });
        tplNameList.Add("data_achievements");
        updateTplAction.Add("data_achievements", () =>
        {
            ProtocolManager.instance.SendMessage(16020, null);
        });
        tplNameList.Add("client_data_vip_hint");
        updateTplAction.Add("client_data_vip_hint", () =>
        {
            ProtocolManager.instance.SendMessage(16021, null);
        });
        tplNameList.Add("client_data_activecopy_hint");
        updateTplAction.Add("client_data_activecopy_hint", () =>
        {
            ProtocolManager.instance.SendMessage(16022, null);
        });
        tplNameList.Add("data_activity");
        updateTplAction.Add("data_activity", () =>
        {
            ProtocolManager.instance.SendMessage(16025, null);
        });
    }

    //检查tpl文件存不存在
    private void _CheckTpl()
    {
        // This runs after the stored record is loaded, so a table whose cache has disappeared is
        // fetched again even though the record claims a version.
        for (int i = 0; i < tplNameList.Count; i++)
        {
            _CheckOneTpl(tplNameList[i]);
        }
    }

    //检查单个tpl是否存在
    private void _CheckOneTpl(string name)
    {
        // A missing .dat sets the table's version to 0, so any server version above 0 makes
        // _OnUpdateTplDown request it.
        if (!_IsFileExist(GameConfig.CACHE_ASSETS_PATH + name + ".dat"))
        {
            Debug.Log("_CheckOneTpl");
            _MotifyOneTplConfig(name);
        }
    }

    //修改tplconfig
    private void _MotifyOneTplConfig(string name)
    {
        // The name is added or set to 0. The reply handlers also call this on a nonzero errCode,
        // which undoes the version raised in _OnUpdateTplDown.
        if (tplVersionDic.ContainsKey(name))
        {
            tplVersionDic[name] = 0;
        }
        else
        {
            tplVersionDic.Add(name, 0);
        }
    }

    //tpl配置写入
    private void _WriteTplConfig()
    {
        // The document is rebuilt from scratch out of tplVersionDic in dictionary enumeration
        // order, so the record holds exactly the names in the dictionary at that moment.
        XmlDocument doc = new XmlDocument();
        XmlElement Root = doc.CreateElement("root");
        doc.AppendChild(Root);
        foreach (KeyValuePair<string, int> item in tplVersionDic)
        {
            XmlElement root = doc.CreateElement("Item");
            XmlElement name = doc.CreateElement("Name");
            XmlElement version = doc.CreateElement("Version");
            name.InnerText = item.Key;
            version.InnerText = item.Value.ToString();

            root.AppendChild(name);
            root.AppendChild(version);
            Root.AppendChild(root);
        }
        // The record is written under the same name that _GetTplConfigData reads, and it replaces
        // the previous record.
        VersionManager.instance.Write("TPLConfig.xml", doc.InnerXml);
    }

    //判断tplconfig是否存在
    private bool _IsTplConfigExist()
    {
        // This checks File.Exists on the cache path, while the content itself is read through
        // VersionManager.
        return _IsFileExist(_tplConfigPath);
    }

    //判断文件是否存在
    private bool _IsFileExist(string path)
    {
        return File.Exists(path);
    }

    //初始化tvp版本字典默认版本0
    private void _InitTplVersionDic()
    {
        // Every listed table is set to version 0, whether or not it was in the dictionary before.
        for (int i = 0; i < tplNameList.Count; i++)
        {
            if (!tplVersionDic.ContainsKey(tplNameList[i]))
            {
                tplVersionDic.Add(tplNameList[i], 0);
            }
            else
            {
                tplVersionDic[tplNameList[i]] = 0;
            }
        }
    }

    //读取tplconfig并更新版本字典
    private void _CreateTplConfig()
    {
        // Versions are taken from the bundled Resources copy and overwrite any values already in
        // the dictionary. Names that appear only in the dictionary keep their current value unless
        // the dictionary was emptied first, as in the recovery path of Init.
        XmlDocument doc = new XmlDocument();
        TextAsset txtAsset = (TextAsset)Resources.Load("TPLConfig.xml".Replace(".xml", string.Empty), typeof(TextAsset));
        doc.LoadXml(txtAsset.text);
        XmlNodeList nodes = doc.SelectSingleNode("root").SelectNodes("Item");
        for (int i = 0; i < nodes.Count; i++)
        {
            //取出表格名和版本并更新字典
            if (!tplVersionDic.ContainsKey(nodes[i].SelectSingleNode("Name").InnerText))
            {
                tplVersionDic.Add(nodes[i].SelectSingleNode("Name").InnerText, Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText));
            }
            else
            {
                tplVersionDic[nodes[i].SelectSingleNode("Name").InnerText] = Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText);
            }
        }
    }
    /// <summary>
    /// The body is the same as _CreateTplConfig: it also loads the bundled Resources copy, not a
    /// file on disk.
    /// </summary>
    private void _CreateTplConfigFromFile()
    {
        XmlDocument doc = new XmlDocument();
        TextAsset txtAsset = (TextAsset)Resources.Load("TPLConfig.xml".Replace(".xml", string.Empty), typeof(TextAsset));
        doc.LoadXml(txtAsset.text);
        XmlNodeList nodes = doc.SelectSingleNode("root").SelectNodes("Item");
        for (int i = 0; i < nodes.Count; i++)
        {
            //取出表格名和版本并更新字典
            if (!tplVersionDic.ContainsKey(nodes[i].SelectSingleNode("Name").InnerText))
            {
                tplVersionDic.Add(nodes[i].SelectSingleNode("Name").InnerText, Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText));
            }
            else
            {
                tplVersionDic[nodes[i].SelectSingleNode("Name").InnerText] = Int32.Parse(nodes[i].SelectSingleNode("Version").InnerText);
            }
        }
    }

    //读取tpl数据
    private bool _LoadTplData()
    {
        // Each table is read back from its cache with Resourcer.GetTPL in a fixed order, and the
        // first null stops the load. Tables after that point keep the arrays they already had.
        // heroBgTplitmes is not read here, so it never makes this return false.
        try
        {
            //把本地数据（可能为空）读取到各tpl数组里
            eliteBreakTplItems = Resourcer.GetTPL<EliteBreakTplItem>("data_elite_break");
            if (eliteBreakTplItems == null)
            {
                return false;
            }
            enchantingTplItems = Resourcer.GetTPL<EnchantingTplItem>("data_enchanting");
            if (enchantingTplItems == null)
            {
                return false;
            }
            skillTplTplItems = Resourcer.GetTPL<SkillTplItem>("client_data_skill");
            if (skillTplTplItems == null)
            {
                return false;
            }
            equipTplItems = Resourcer.GetTPL<EquipTplItem>("data_equips");
            if (equipTplItems == null)
            {
                return false;
            }
            heroToStoneTplItems = Resourcer.GetTPL<HeroToStone>("data_hero_to_stone");
            if (heroToStoneTplItems == null)
            {
                return false;
            }
            horntplItems = Resourcer.GetTPL<HornList>("data_notice");
            if (horntplItems == null)
            {
                return false;
            }
            goodstplItems = Resourcer.GetTPL<GoodsEntity>("data_goods");
            if (goodstplItems == null)
            {
                return false;
            }
            colorTplItems = Resourcer.GetTPL<EquipColor>("client_data_color");
            if (colorTplItems == null)
            {
                return false;
            }
            guideHeroIdTplItems = Resourcer.GetTPL<GuideHeroIdTPlItem>("data_player_init");
            if (guideHeroIdTplItems == null)
            {
                return false;
            }
            lotteryGoodsTplItems = Resourcer.GetTPL<LotteryGoods>("data_lottery");
            if (lotteryGoodsTplItems == null)
            {
                return false;
            }
            vipTplItems = Resourcer.GetTPL<VipTplItem>("data_vip");
            if (vipTplItems == null)
            {
                return false;
            }
            playerLevelUpTplItems = Resourcer.GetTPL<PlayerLevelUpTplItem>("data_player");
            if (playerLevelUpTplItems == null)
            {
                return false;
            }
            openLimitTplItems = Resourcer.GetTPL<OpenLimitTplItem>("client_data_openlimit");
            if (openLimitTplItems == null)
            {
                return false;
            }
            pvpRewardTplItems = Resourcer.GetTPL<RewardItem>("data_rank_pvp_reward");
            if (pvpRewardTplItems == null)
            {
                return false;
            }
            shopBossSpeakTplItems = Resourcer.GetTPL<ShopBossSpeakTplItem>("client_data_shop_hint");
            if (shopBossSpeakTplItems == null)
            {
                return false;
            }
            coinExchangeItems = Resourcer.GetTPL<CoinExchangeItem>("data_diamond_exchange_coin");
            if (coinExchangeItems == null)
            {
                return false;
            }
            phyStrengthExchangeItems = Resourcer.GetTPL<PhyStrengthExchangeItem>("data_diamond_exchange_ps");
            if (phyStrengthExchangeItems == null)
            {
                return false;
            }
            shopCommodityTplItems = Resourcer.GetTPL<ShopCommodity>("data_shop");
            if (shopCommodityTplItems == null)
            {
                return false;
            }
            taskTplItems = Resourcer.GetTPL<Tasklist>("data_achievements");
            if (taskTplItems == null)
            {
                return false;
            }
            vipIntroductionTplItems = Resourcer.GetTPL<VIPIntroduction>("client_data_vip_hint");
            if (vipIntroductionTplItems == null)
            {
                return false;
            }
            activityRewardTplItems = Resourcer.GetTPL<ActivityRewardItem>("client_data_activecopy_hint");
            if (activityRewardTplItems == null)
            {
                return false;
            }
            newActivityTplItems = Resourcer.GetTPL<Activity>("data_activity");
            if (newActivityTplItems == null)
            {
                return false;
            }
            // True means every listed table produced a non-null array. This does not check that
            // any array is non-empty.
            return true;
        }
        catch (Exception e)
        {
            Debug.LogError("_LoadTplData   ************* Faile" + e.ToString());
            // An exception is logged and treated the same as a null table, which sends Init into
            // its recovery path.
            return false;
        }
    }

    //检查所有tpl
    private void _CheckAllSerializerTpl()
    {
        //如果本地文件存在则不会变，否则会生成然后再更新一次（下面的函数）
        _CheckOneSerializerTPl("data_elite_break", eliteBreakTplItems);
        // A table's current in-memory array is written only when its .dat does not exist, so
        // existing caches keep their contents. After _CompareTplConfigData deletes an outdated
        // cache, this is the step that writes it again from the bundled array.
        _CheckOneSerializerTPl("data_enchanting", enchantingTplItems);
        _CheckOneSerializerTPl("client_data_skill", skillTplTplItems);
        _CheckOneSerializerTPl("data_equips", equipTplItems);
        _CheckOneSerializerTPl("data_hero_to_stone", heroToStoneTplItems);
        _CheckOneSerializerTPl("data_notice", horntplItems);
        _CheckOneSerializerTPl("data_goods", goodstplItems);
        _CheckOneSerializerTPl("client_data_color", colorTplItems);
        _CheckOneSerializerTPl("data_player_init", guideHeroIdTplItems);
        _CheckOneSerializerTPl("data_lottery", lotteryGoodsTplItems);
        _CheckOneSerializerTPl("data_vip", vipTplItems);
        _CheckOneSerializerTPl("data_player", playerLevelUpTplItems);
        _CheckOneSerializerTPl("client_data_openlimit", openLimitTplItems);
        _CheckOneSerializerTPl("data_rank_pvp_reward", pvpRewardTplItems);
        _CheckOneSerializerTPl("client_data_shop_hint", shopBossSpeakTplItems);
        _CheckOneSerializerTPl("data_diamond_exchange_coin", coinExchangeItems);
        _CheckOneSerializerTPl("data_diamond_exchange_ps", phyStrengthExchangeItems);
        _CheckOneSerializerTPl("data_shop", shopCommodityTplItems);
        _CheckOneSerializerTPl("data_achievements", taskTplItems);
        _CheckOneSerializerTPl("client_data_vip_hint", vipIntroductionTplItems);
        _CheckOneSerializerTPl("client_data_activecopy_hint", activityRewardTplItems);
        _CheckOneSerializerTPl("data_activity", newActivityTplItems);
    }

    //判断这个表是否存在，不存在则写入
    private void _CheckOneSerializerTPl<T>(string name, T t)
    {
        // The value t is passed on as it is; it can be null if _InitAllTpl threw before assigning
        // that table.
        if (!File.Exists(GameConfig.CACHE_ASSETS_PATH + name + ".dat"))
        {
            EasySerializer.SerializeObjectToFile(t, name);
        }
    }

    //增加tpl更新协议监听
    private void _AddUpdateTplListen()
    {
        // 16000 carries the server's list of table names and versions, and each other id carries
        // one table. For the enchanting, skill, equip, lottery and shop tables the payload is a
        // separate *Down type that is copied field by field; the other tables assign the payload
        // directly.
        ProtocolManager.AddListener<PtAction<UpdateTplDown>>(16000, _OnUpdateTplDown);
        ProtocolManager.AddListener<PtAction<EliteBreakTplItem[]>>(16024, _OnEliteTplUpdate);
        ProtocolManager.AddListener<PtAction<EnchantingTplDown[]>>(16001, _OnEnchantingTplUpdate);
        ProtocolManager.AddListener<PtAction<SkillTplDown[]>>(16002, _OnSkillTplUpdate);
        ProtocolManager.AddListener<PtAction<EquipTplDown[]>>(16003, _OnEquipTplUpdate);
        ProtocolManager.AddListener<PtAction<HeroToStone[]>>(16004, _OnHeroToStoneTplUpdate);
        ProtocolManager.AddListener<PtAction<HornList[]>>(16005, _OnHornUpdate);
        ProtocolManager.AddListener<PtAction<GoodsEntity[]>>(16006, _OnGoodsTplUpdate);
        ProtocolManager.AddListener<PtAction<EquipColor[]>>(16008, _OnColorTplUpdate);
        ProtocolManager.AddListener<PtAction<GuideHeroIdTPlItem[]>>(16009, _OnGuideHeroTplUpdate);
        ProtocolManager.AddListener<PtAction<LotteryGoodsTplDown[]>>(16010, _OnLotteryGoodsTplUpdate);
        ProtocolManager.AddListener<PtAction<VipTplItem[]>>(16011, _OnVipTplUpdate);
        ProtocolManager.AddListener<PtAction<PlayerLevelUpTplItem[]>>(16012, _OnPlayerLevelTplUpdate);
        ProtocolManager.AddListener<PtAction<OpenLimitTplItem[]>>(16013, _OnOpenLimitTplUpdate);
        ProtocolManager.AddListener<PtAction<RewardItem[]>>(16015, _OnPVPRewardTplUpdate);
        ProtocolManager.AddListener<PtAction<ShopBossSpeakTplItem[]>>(16016, _OnShopBossSpeakTplUpdate);
        ProtocolManager.AddListener<PtAction<CoinExchangeItem[]>>(16017, _OnCoinExchangeTplUpdate);
        ProtocolManager.AddListener<PtAction<PhyStrengthExchangeItem[]>>(16018, _OnPsExchangeTplUpdate);
        ProtocolManager.AddListener<PtAction<ShopCommodityTplDown[]>>(16019, _OnShopCommodityUpdate);
        ProtocolManager.AddListener<PtAction<Tasklist[]>>(16020, _OnTaskTplUpdate);
        ProtocolManager.AddListener<PtAction<VIPIntroduction[]>>(16021, _OnVipIntroductionTplUpdate);
        ProtocolManager.AddListener<PtAction<ActivityRewardItem[]>>(16022, _OnActivityRewardTplUpdate);
        ProtocolManager.AddListener<PtAction<Activity[]>>(16025, _OnNewActivityTplUpdate);
    }

    //读取到需要更新的Tpl数据
    private void _OnUpdateTplDown(int errCode, UpdateTplDown down = null)
    {
        string name = string.Empty;
        // On a nonzero errCode the reply is ignored, nothing is queued, and no requests go out.
        if (errCode == 0)
        {
            // tplName and tplVersion are read as parallel arrays by index. An exact name match is
            // tried first. Otherwise every occurrence of suffix is removed from the name and the
            // result is tried; for example, with suffix "_s", "data_vip_s" becomes "data_vip". An
            // empty suffix makes String.Replace throw ArgumentException, but only when the exact
            // match failed.
            for (int i = 0; i < down.tplName.Length; i++)
            {
                //对比前缀
                if (tplVersionDic.ContainsKey(down.tplName[i]))
                {
                    name = down.tplName[i];
                    // The version in the dictionary is raised before the data arrives. Example:
                    // local 4 and server 6 store 6 and queue the table. If the table's reply then
                    // fails, the handler resets its version to 0 so that the record does not claim
                    // data it never received.
                    if (down.tplVersion[i] > tplVersionDic[name])
                    {
                        tplVersionDic[name] = down.tplVersion[i];
                        shouldUpdateTpl.Add(name);
                    }
                }

                //对比后缀
                else if (tplVersionDic.ContainsKey(down.tplName[i].Replace(down.suffix, string.Empty)))
                {
                    name = down.tplName[i].Replace(down.suffix, string.Empty);
                    if (down.tplVersion[i] > tplVersionDic[name])
                    {
                        tplVersionDic[name] = down.tplVersion[i];
                        shouldUpdateTpl.Add(name);
                    }
                }
            }
            // The loop sends a request for every queued name, including any still queued from an
            // earlier 16000 reply. A queued name with no action in updateTplAction sends nothing
            // and stays in shouldUpdateTpl, so the record is not written until that name leaves
            // the queue.
            for (int i = 0; i < shouldUpdateTpl.Count; i++)
            {
                if (updateTplAction.ContainsKey(shouldUpdateTpl[i]))
                {
                    updateTplAction[shouldUpdateTpl[i]].Invoke();
                }
            }
        }
    }

    //初始化所有tpl
    private void _InitAllTpl()
    {
        // All tables load inside one try block, so an exception leaves that table and every later
        // one with their previous values, which are null on the first Init.
        try
        {
            //读取每栏Tpl表格类信息
            eliteBreakTplItems = Resourcer.Get<EliteBreakTpl>("TPL", "data_elite_break").tpls;
            enchantingTplItems = Resourcer.Get<EnchantingTpl>("TPL", "data_enchanting").tpls;
            skillTplTplItems = Resourcer.Get<SkillTpl>("TPL", "client_data_skill").tpls;
            equipTplItems = Resourcer.Get<EquipTpl>("TPL", "data_equips").tpls;
            heroToStoneTplItems = Resourcer.Get<HeroToStoneTpl>("TPL", "data_hero_to_stone").tpls;
            horntplItems = Resourcer.Get<HornTpl>("TPL", "data_notice").tpls;
            goodstplItems = Resourcer.Get<GoodsTpl>("TPL", "data_goods").tpls;
            colorTplItems = Resourcer.Get<ColorTpl>("TPL", "client_data_color").tpls;
            guideHeroIdTplItems = Resourcer.Get<GuideHeroIdTPl>("TPL", "data_player_init").tpls;
            lotteryGoodsTplItems = Resourcer.Get<LotteryGoodsTpl>("TPL", "data_lottery").tpls;
            vipTplItems = Resourcer.Get<VipTpl>("TPL", "data_vip").tpls;
            playerLevelUpTplItems = Resourcer.Get<PlayerLevelUpTpl>("TPL", "data_player").tpls;
            openLimitTplItems = Resourcer.Get<OpenLimitTpl>("TPL", "client_data_openlimit").tpls;
            // This table's array comes from rewardItemList rather than tpls.
            pvpRewardTplItems = Resourcer.Get<PvPRewardTpl>("TPL", "data_rank_pvp_reward").rewardItemList;
            shopBossSpeakTplItems = Resourcer.Get<ShopBossSpeakTpl>("TPL", "client_data_shop_hint").tpls;
            coinExchangeItems = Resourcer.Get<CoinExchange>("TPL", "data_diamond_exchange_coin").tpls;
            phyStrengthExchangeItems = Resourcer.Get<PhyStrengthExchange>("TPL", "data_diamond_exchange_ps").tpls;
            shopCommodityTplItems = Resourcer.Get<ShopCommodityTpl>("TPL", "data_shop").tpls;
            taskTplItems = Resourcer.Get<TaskTpl>("TPL", "data_achievements").tpls;
            vipIntroductionTplItems = Resourcer.Get<VIPIntroductionTpl>("TPL", "client_data_vip_hint").tpls;
            activityRewardTplItems = Resourcer.Get<ActivityReward>("TPL", "client_data_activecopy_hint").tpls;
            // HeroBgTpl is loaded here but is not in tplNameList, so it has no version check, no
            // cache check and no request action.
            heroBgTplitmes = Resourcer.Get<HeroBgTpl>("TPL", "HeroBgTpl").tpls;
            // This is the only table loaded with its own name as the first argument instead of
            // "TPL".
            newActivityTplItems = Resourcer.Get<ActivityTpl>("data_activity", "data_activity").tpls;
        }
        catch (Exception e)
        {
            // The failure is only logged. _LoadTplData then decides whether Init has to rebuild.
            JZLog.LogError("获取本地Tpl失败" + e.ToString());
        }

    }

    //英雄背景表格更新
    private void _OnHeroBgTplUpdate(int errCode, HeroBgTplItem[] down = null)
    {
        // Unlike the other handlers, a failed reply here keeps the cached array without resetting
        // any version, and the array is saved again either way.
        if (errCode == 0)
        {
            heroBgTplitmes = down;
        }
        EasySerializer.SerializeObjectToFile(heroBgTplitmes, "HeroBgTpl");
        // A null array here, from an errCode of 0 with no payload, throws on ToString before the
        // queue is updated.
        DoAfterTplUpdateAction(heroBgTplitmes.ToString());
        CheckSomeTplFinishUpdate("HeroBgTpl");
    }

    //活动表格更新
    private void _OnNewActivityTplUpdate(int errCode, Activity[] down = null)
    {
        // A failed reply keeps the cached array but still marks the table as finished. Its version
        // in tplVersionDic has already been raised by then, so it goes back to 0 to be fetched
        // again.
        if (errCode == 0)
        {
            // On success the payload replaces the array by reference, so a null payload is stored
            // and saved.
            newActivityTplItems = down;
        }
        else
        {
            _MotifyOneTplConfig("data_activity");
        }
        EasySerializer.SerializeObjectToFile(newActivityTplItems, "data_activity");
        DoAfterTplUpdateAction(newActivityTplItems.ToString());
        CheckSomeTplFinishUpdate("data_activity");
    }

    //活跃悬赏奖励表格更新
    private void _OnActivityRewardTplUpdate(int errCode, ActivityRewardItem[] down = null)
    {
        // This follows the same pattern as the activity handler: replace on success, otherwise
        // reset the version to 0, then save, run the callback and dequeue.
        if (errCode == 0)
        {
            activityRewardTplItems = down;
        }
        // The version reset happens before saving, so the next record write stores 0 and the table
        // is requested again on a later version check.
        if (errCode != 0) _MotifyOneTplConfig("client_data_activecopy_hint");
        EasySerializer.SerializeObjectToFile(activityRewardTplItems, "client_data_activecopy_hint");
        DoAfterTplUpdateAction(activityRewardTplItems.ToString());
        CheckSomeTplFinishUpdate("client_data_activecopy_hint");
    }

    //Vip提示表格更新
    private void _OnVipIntroductionTplUpdate(int errCode, VIPIntroduction[] down = null)
    {
        // The payload array is stored as it is; the handler makes no copy.
        if (errCode == 0)
        {
            vipIntroductionTplItems = down;
        }
        // A failure still saves the old array, so the cache keeps the previous data while its
        // recorded version drops to 0.
        if (errCode != 0) _MotifyOneTplConfig("client_data_vip_hint");
        EasySerializer.SerializeObjectToFile(vipIntroductionTplItems, "client_data_vip_hint");
        DoAfterTplUpdateAction(vipIntroductionTplItems.ToString());
        CheckSomeTplFinishUpdate("client_data_vip_hint");
    }

    //任务表格更新
    private void _OnTaskTplUpdate(int errCode, Tasklist[] down = null)
    {
        // The task table is replaced on success; the rest follows the shared pattern.
        if (errCode == 0)
        {
            taskTplItems = down;
        }
        // Without this reset the record would keep the version raised in _OnUpdateTplDown for a
        // table that never arrived.
        if (errCode != 0) _MotifyOneTplConfig("data_achievements");
        EasySerializer.SerializeObjectToFile(taskTplItems, "data_achievements");
        DoAfterTplUpdateAction(taskTplItems.ToString());
        CheckSomeTplFinishUpdate("data_achievements");
    }

    //商店商品表格更新
    private void _OnShopCommodityUpdate(int errCode, ShopCommodityTplDown[] down = null)
    {
        // An empty payload on success is treated like no payload: the cached array is kept, and
        // because errCode is 0 the version is not reset.
        if (errCode == 0 && down.Length > 0)
        {
            Debug.Log(down.Length);
            int i = 0;
            try
            {
                // Redim keeps the existing objects up to the new length and they are updated in
                // place. Example: 10 cached and 7 received reuses the first 7 and drops 3; 10
                // cached and 12 received reuses 10 and creates 2. Redim throws if the cached array
                // is null, and here that is caught by the try.
                shopCommodityTplItems = (ShopCommodity[])Redim(shopCommodityTplItems, down.Length);
                for (i = 0; i < down.Length; i++)
                {
                    if (shopCommodityTplItems[i] == null)
                    {
                        shopCommodityTplItems[i] = new ShopCommodity();
                    }
                    shopCommodityTplItems[i].commodity_id = down[i].commodity_id;
                    shopCommodityTplItems[i].type_id = down[i].type_id;
                    shopCommodityTplItems[i].commodity_name = down[i].commodity_name;
                    shopCommodityTplItems[i].shoptype = down[i].shoptype;
                    shopCommodityTplItems[i].commidity_flag = down[i].commidity_flag;
                    shopCommodityTplItems[i].currency_type = down[i].currency_type;
                    shopCommodityTplItems[i].price = down[i].price;
                    shopCommodityTplItems[i].discount = down[i].discount;
                    // extra_rewards is always rebuilt with the payload's length, so old rewards
                    // are never kept. A null extra_rewards in the payload throws here.
                    shopCommodityTplItems[i].extra_rewards = new ShopCommodity.ExtraRewards[down[i].extra_rewards.Length];
                    for (int j = 0; j < shopCommodityTplItems[i].extra_rewards.Length; j++)
                    {
                        shopCommodityTplItems[i].extra_rewards[j] = new ShopCommodity.ExtraRewards();
                        shopCommodityTplItems[i].extra_rewards[j].index = down[i].extra_rewards[j].index;
                        shopCommodityTplItems[i].extra_rewards[j].rewardsNum = down[i].extra_rewards[j].rewardsNum;
                    }
                }
            }
            catch (Exception)
            {
                // Only the index of the failing item is logged. Items before it are already
                // overwritten, and the array is still saved and counted as finished below.
                Debug.Log("i" + i);
            }
        }

        // The shop table's version drops to 0 only on a nonzero errCode; a conversion exception
        // above does not reset it.
        if (errCode != 0) _MotifyOneTplConfig("data_shop");
        EasySerializer.SerializeObjectToFile(shopCommodityTplItems, "data_shop");
        DoAfterTplUpdateAction(shopCommodityTplItems.ToString());
        CheckSomeTplFinishUpdate("data_shop");
    }

    //体力兑换表格更新
    private void _OnPsExchangeTplUpdate(int errCode, PhyStrengthExchangeItem[] down = null)
    {
        // The strength exchange table is replaced by reference on success.
        if (errCode == 0)
        {
            phyStrengthExchangeItems = down;
        }
        // Same reset rule as the other tables: only a nonzero errCode reverts the version.
        if (errCode != 0) _MotifyOneTplConfig("data_diamond_exchange_ps");
        EasySerializer.SerializeObjectToFile(phyStrengthExchangeItems, "data_diamond_exchange_ps");
        DoAfterTplUpdateAction(phyStrengthExchangeItems.ToString());
        CheckSomeTplFinishUpdate("data_diamond_exchange_ps");
    }

    //金币兑换表格更新
    private void _OnCoinExchangeTplUpdate(int errCode, CoinExchangeItem[] down = null)
    {
        // The coin exchange table is replaced by reference on success.
        if (errCode == 0)
        {
            coinExchangeItems = down;
        }
        // This shares the version-reset and save order of the other handlers.
        if (errCode != 0) _MotifyOneTplConfig("data_diamond_exchange_coin");
        EasySerializer.SerializeObjectToFile(coinExchangeItems, "data_diamond_exchange_coin");
        DoAfterTplUpdateAction(coinExchangeItems.ToString());
        CheckSomeTplFinishUpdate("data_diamond_exchange_coin");
    }

    //商店老板话语表格更新
    private void _OnShopBossSpeakTplUpdate(int errCode, ShopBossSpeakTplItem[] down = null)
    {
        // The shop boss speech table is replaced by reference on success.
        if (errCode == 0)
        {
            shopBossSpeakTplItems = down;
        }
        // A failure keeps the cached speech lines and schedules a fetch on the next version check.
        if (errCode != 0) _MotifyOneTplConfig("client_data_shop_hint");
        EasySerializer.SerializeObjectToFile(shopBossSpeakTplItems, "client_data_shop_hint");
        DoAfterTplUpdateAction(shopBossSpeakTplItems.ToString());
        CheckSomeTplFinishUpdate("client_data_shop_hint");
    }

    //Pvp奖励表格更新
    private void _OnPVPRewardTplUpdate(int errCode, RewardItem[] down = null)
    {
        // The PVP reward table is replaced by reference on success, even though at startup it is
        // loaded from rewardItemList.
        if (errCode == 0)
        {
            pvpRewardTplItems = down;
        }
        // This resets the version of data_rank_pvp_reward, the same key used by _InitTplNameList.
        if (errCode != 0) _MotifyOneTplConfig("data_rank_pvp_reward");
        EasySerializer.SerializeObjectToFile(pvpRewardTplItems, "data_rank_pvp_reward");
        DoAfterTplUpdateAction(pvpRewardTplItems.ToString());
        CheckSomeTplFinishUpdate("data_rank_pvp_reward");
    }

    //开放功能表格更新
    private void _OnOpenLimitTplUpdate(int errCode, OpenLimitTplItem[] down = null)
    {
        // The open-limit table is replaced by reference on success.
        if (errCode == 0)
        {
            openLimitTplItems = down;
        }
        // The same version-reset rule applies to the open-limit table.
        if (errCode != 0) _MotifyOneTplConfig("client_data_openlimit");
        EasySerializer.SerializeObjectToFile(openLimitTplItems, "client_data_openlimit");
        DoAfterTplUpdateAction(openLimitTplItems.ToString());
        CheckSomeTplFinishUpdate("client_data_openlimit");
    }

    //玩家等级表格更新
    private void _OnPlayerLevelTplUpdate(int errCode, PlayerLevelUpTplItem[] down = null)
    {
        // The player level table is replaced by reference on success.
        if (errCode == 0)
        {
            playerLevelUpTplItems = down;
        }
        // A failure keeps the old level data and resets the version so the table is fetched again.
        if (errCode != 0) _MotifyOneTplConfig("data_player");
        EasySerializer.SerializeObjectToFile(playerLevelUpTplItems, "data_player");
        DoAfterTplUpdateAction(playerLevelUpTplItems.ToString());
        CheckSomeTplFinishUpdate("data_player");
    }

    //Vip表格更新
    private void _OnVipTplUpdate(int errCode, VipTplItem[] down = null)
    {
        // The VIP table is replaced by reference on success.
        if (errCode == 0)
        {
            vipTplItems = down;
        }
        // The VIP table follows the same reset, save, callback and dequeue order as the others.
        if (errCode != 0) _MotifyOneTplConfig("data_vip");
        EasySerializer.SerializeObjectToFile(vipTplItems, "data_vip");
        DoAfterTplUpdateAction(vipTplItems.ToString());
        CheckSomeTplFinishUpdate("data_vip");
    }

    //抽奖表格更新
    private void _OnLotteryGoodsTplUpdate(int errCode, LotteryGoodsTplDown[] down = null)
    {
        // An empty payload on success keeps the cached lottery array without resetting the
        // version.
        if (errCode == 0 && down.Length > 0)
        {
            // Redim keeps existing LotteryGoods objects up to the payload length, and their fields
            // are overwritten in place, so references held elsewhere see the new values. This
            // throws if the cached array is null, and nothing here catches it.
            lotteryGoodsTplItems = (LotteryGoods[])Redim(lotteryGoodsTplItems, down.Length);
            for (int i = 0; i < down.Length; i++)
            {
                if (lotteryGoodsTplItems[i] == null)
                {
                    lotteryGoodsTplItems[i] = new LotteryGoods();
                }
                lotteryGoodsTplItems[i].Lottery_Id = down[i].Lottery_Id;
                lotteryGoodsTplItems[i].Lottery_Name = down[i].Lottery_Name;
                lotteryGoodsTplItems[i].Lottery_Intor = down[i].Lottery_Intor;
                lotteryGoodsTplItems[i].Lottery_CostType = down[i].Lottery_CostType;
                lotteryGoodsTplItems[i].Lottery_CostNum = down[i].Lottery_CostNum;
                lotteryGoodsTplItems[i].Lottery_GoodsNum = down[i].Lottery_GoodsNum;
                lotteryGoodsTplItems[i].Lottery_Cooldown = down[i].Lottery_Cooldown;
                lotteryGoodsTplItems[i].Lottery_Icon = down[i].Lottery_Icon;
            }
        }
        if (errCode != 0) _MotifyOneTplConfig("data_lottery");
        EasySerializer.SerializeObjectToFile(lotteryGoodsTplItems, "data_lottery");
        DoAfterTplUpdateAction(lotteryGoodsTplItems.ToString());
        CheckSomeTplFinishUpdate("data_lottery");
    }

    //初始化识别英雄更新
    private void _OnGuideHeroTplUpdate(int errCode, GuideHeroIdTPlItem[] down = null)
    {
        // The initial hero table is replaced by reference on success.
        if (errCode == 0)
        {
            guideHeroIdTplItems = down;
        }
        // A failure keeps the old initial hero data and resets its version.
        if (errCode != 0) _MotifyOneTplConfig("data_player_init");
        EasySerializer.SerializeObjectToFile(guideHeroIdTplItems, "data_player_init");
        DoAfterTplUpdateAction(guideHeroIdTplItems.ToString());
        CheckSomeTplFinishUpdate("data_player_init");
    }

    //装备颜色表格更新
    private void _OnColorTplUpdate(int errCode, EquipColor[] down = null)
    {
        // The color table is always rebuilt as a new array of new objects, so it needs no cached
        // array and shares no objects with the old one.
        if (errCode == 0 && down.Length > 0)
        {
            colorTplItems = new EquipColor[down.Length];
            for (int i = 0; i < down.Length; i++)
            {
                colorTplItems[i] = new EquipColor();
                colorTplItems[i].colorType = down[i].colorType;
                colorTplItems[i].color = down[i].color;
            }
        }
        // A success with an empty payload leaves the old colors in place and keeps the raised
        // version.
        if (errCode != 0) _MotifyOneTplConfig("client_data_color");
        EasySerializer.SerializeObjectToFile(colorTplItems, "client_data_color");
        DoAfterTplUpdateAction(colorTplItems.ToString());
        CheckSomeTplFinishUpdate("client_data_color");
    }

    //物品更新
    private void _OnGoodsTplUpdate(int errCode, GoodsEntity[] down = null)
    {
        // The goods table is replaced by reference on success.
        if (errCode == 0)
        {
            goodstplItems = down;
        }
        // The goods table's version reverts only on a nonzero errCode.
        if (errCode != 0) _MotifyOneTplConfig("data_goods");
        EasySerializer.SerializeObjectToFile(goodstplItems, "data_goods");
        DoAfterTplUpdateAction(goodstplItems.ToString());
        CheckSomeTplFinishUpdate("data_goods");
    }

    //喇叭更新
    private void _OnHornUpdate(int errCode, HornList[] down = null)
    {
        // The notice table is replaced by reference on success.
        if (errCode == 0)
        {
            horntplItems = down;
        }
        // A failure keeps the old notices and resets the version of data_notice.
        if (errCode != 0) _MotifyOneTplConfig("data_notice");
        EasySerializer.SerializeObjectToFile(horntplItems, "data_notice");
        DoAfterTplUpdateAction(horntplItems.ToString());
        CheckSomeTplFinishUpdate("data_notice");
    }

    //英雄转换石头更新
    private void _OnHeroToStoneTplUpdate(int errCode, HeroToStone[] down = null)
    {
        // The hero-to-stone table is replaced by reference on success.
        if (errCode == 0)
        {
            heroToStoneTplItems = down;
        }
        // The hero-to-stone version reverts to 0 on failure, like the others.
        if (errCode != 0) _MotifyOneTplConfig("data_hero_to_stone");
        EasySerializer.SerializeObjectToFile(heroToStoneTplItems, "data_hero_to_stone");
        DoAfterTplUpdateAction(heroToStoneTplItems.ToString());
        CheckSomeTplFinishUpdate("data_hero_to_stone");
    }

    //装备表格更新
    private void _OnEquipTplUpdate(int errCode, EquipTplDown[] down = null)
    {
        if (errCode == 0 && down.Length > 0)
        {
            // Redim needs a non-null cached array and throws otherwise. The array's length becomes
            // the payload length.
            equipTplItems = (EquipTplItem[])Redim(equipTplItems, down.Length);
            for (int i = 0; i < down.Length; i++)
            {
                if (equipTplItems[i] == null)
                {
                    equipTplItems[i] = new EquipTplItem();
                }
                // Each slot ends up holding a new EquipTplItem, so objects from the previous array
                // are replaced rather than updated, and references held elsewhere keep the old
                // values.
                equipTplItems[i] = new EquipTplItem();
                equipTplItems[i].id = down[i].id;
                equipTplItems[i].name = down[i].name;
                equipTplItems[i].desc = down[i].desc;
                equipTplItems[i].icon = down[i].icon;
                equipTplItems[i].strength = down[i].strength;
                equipTplItems[i].intelligence = down[i].intelligence;
                equipTplItems[i].agility = down[i].agility;
                equipTplItems[i].maxhealth = down[i].maxhealth;
                equipTplItems[i].maxenergy = down[i].maxenergy;
                equipTplItems[i].attack = down[i].attack;
                equipTplItems[i].magic = down[i].magic;
                equipTplItems[i].defense = down[i].defense;
                equipTplItems[i].antimagic = down[i].antimagic;
                equipTplItems[i].phycrit = down[i].phycrit;
                equipTplItems[i].magiccrit = down[i].magiccrit;
                equipTplItems[i].hpspeed = down[i].hpspeed;
                equipTplItems[i].mpspeed = down[i].mpspeed;
                equipTplItems[i].phypen = down[i].phypen;
                equipTplItems[i].magicpen = down[i].magicpen;
                equipTplItems[i].vampire = down[i].vampire;
                equipTplItems[i].cure = down[i].cure;
                equipTplItems[i].dodge = down[i].dodge;
                equipTplItems[i].energycostdec = down[i].energycostdec;
                equipTplItems[i].attackdistance = down[i].attackdistance;
                equipTplItems[i].attackspeed = down[i].attackspeed;
                equipTplItems[i].movespeed = down[i].movespeed;
                equipTplItems[i].forgingcost = down[i].forgingcost;
                equipTplItems[i].forginglevel = down[i].forginglevel;
                equipTplItems[i].lvup_need_coin = down[i].lvup_need_coin;
                // lvup_need_items is assigned by reference from the payload, not copied element by
                // element.
                equipTplItems[i].lvup_need_items = down[i].lvup_need_items;
                equipTplItems[i].gradeColor = down[i].gradeColor;
            }
        }
        // A success with an empty payload keeps the cached equipment and its raised version.
        if (errCode != 0) _MotifyOneTplConfig("data_equips");
        EasySerializer.SerializeObjectToFile(equipTplItems, "data_equips");
        DoAfterTplUpdateAction(equipTplItems.ToString());
        CheckSomeTplFinishUpdate("data_equips");
    }

    //技能表格更新
    private void _OnSkillTplUpdate(int errCode, SkillTplDown[] down = null)
    {
        if (errCode == 0 && down.Length > 0)
        {
            // Redim sets the length to the payload's length, and every slot is then replaced with
            // a new SkillTplItem, so the copied elements are all overwritten.
            skillTplTplItems = (SkillTplItem[])Redim(skillTplTplItems, down.Length);

            for (int i = 0; i < down.Length; i++)
            {
                skillTplTplItems[i] = new SkillTplItem();
                skillTplTplItems[i].id = down[i].id;
                skillTplTplItems[i].hero_id = down[i].hero_id;
                skillTplTplItems[i].positon = down[i].positon;
                skillTplTplItems[i].base_lvup_coin = down[i].base_lvup_coin;
                skillTplTplItems[i].coin_bylv = down[i].coin_bylv;
                skillTplTplItems[i].base_display = down[i].base_display;
                skillTplTplItems[i].display_bylv = down[i].display_bylv;
                skillTplTplItems[i].name = down[i].name;
                skillTplTplItems[i].desc = down[i].desc;
                skillTplTplItems[i].detail_desc = down[i].detail_desc;
                skillTplTplItems[i].icon = down[i].icon;
                skillTplTplItems[i].hurt = down[i].hurt;
                skillTplTplItems[i].skill_property_add = down[i].skill_property_add;
            }
        }
        // On failure the skill table keeps its old array and its version is reset.
        if (errCode != 0) _MotifyOneTplConfig("client_data_skill");
        EasySerializer.SerializeObjectToFile(skillTplTplItems, "client_data_skill");
        DoAfterTplUpdateAction(skillTplTplItems.ToString());
        CheckSomeTplFinishUpdate("client_data_skill");
    }

    //附魔表格更新
    private void _OnEnchantingTplUpdate(int errCode, EnchantingTplDown[] down = null)
    {
        if (errCode == 0 && down.Length > 0)
        {
            // The array is resized to the payload length. Every slot then gets a new item, and
            // each one calls ClearEnchantingData after its fields are copied.
            enchantingTplItems = (EnchantingTplItem[])Redim(enchantingTplItems, down.Length);
            for (int i = 0; i < down.Length; i++)
            {
                enchantingTplItems[i] = new EnchantingTplItem();
                enchantingTplItems[i].equip_grade = down[i].equip_grade;
                enchantingTplItems[i].enchanting_exp = down[i].enchanting_exp;
                enchantingTplItems[i].enchanting_cost = down[i].enchanting_cost;
                enchantingTplItems[i].convert_rate = down[i].convert_rate;
                enchantingTplItems[i].diamond_cost = down[i].diamond_cost;
                enchantingTplItems[i].ClearEnchantingData();
            }
        }
        // The enchanting table follows the shared reset, save, callback and dequeue order.
        if (errCode != 0) _MotifyOneTplConfig("data_enchanting");
        EasySerializer.SerializeObjectToFile(enchantingTplItems, "data_enchanting");
        DoAfterTplUpdateAction(enchantingTplItems.ToString());
        CheckSomeTplFinishUpdate("data_enchanting");
    }

    //精英突破表格更新
    private void _OnEliteTplUpdate(int errCode, EliteBreakTplItem[] down = null)
    {
        // The elite break table is replaced by reference on success.
        if (errCode == 0)
        {
            eliteBreakTplItems = down;
        }
        // A failure keeps the old elite break data and resets the version of data_elite_break.
        if (errCode != 0) _MotifyOneTplConfig("data_elite_break");
        EasySerializer.SerializeObjectToFile(eliteBreakTplItems, "data_elite_break");
        DoAfterTplUpdateAction(eliteBreakTplItems.ToString());
        CheckSomeTplFinishUpdate("data_elite_break");
    }

    //检查是否某张tpl更新为最新版
    private void CheckSomeTplFinishUpdate(string tplName)
    {
        // Only the first occurrence of the name is removed. A handler for a table that was never
        // queued removes nothing.
        if (shouldUpdateTpl.Exists(item => item == tplName))
        {
            shouldUpdateTpl.Remove(tplName);
        }

        // The record is written whenever the queue is empty after this call, including for a reply
        // that was never queued. Example: with [data_vip, data_goods] queued, the VIP reply leaves
        // [data_goods] and writes nothing; the goods reply empties the queue and writes the
        // record.
        if (shouldUpdateTpl.Count == 0)
        {
            _WriteTplConfig();
        }
    }

    /// <summary>
    /// A new array of the same element type is created with desiredSize slots, and the first
    /// min(old, new) elements are copied over as shallow references. Example: 5 to 3 copies 3; 3 to
    /// 5 copies 3 and leaves the last 2 null. A null origArray throws on GetType, and a negative
    /// desiredSize throws in CreateInstance.
    /// </summary>
    public static Array Redim(Array origArray, int desiredSize)
    {
        Type t = origArray.GetType().GetElementType();
        Array newArray = Array.CreateInstance(t, desiredSize);
        Array.Copy(origArray, 0, newArray, 0, Math.Min(origArray.Length, desiredSize));
        // Copy the elements from origArray to the newly allocated array and return it
        return newArray;
    }
    #endregion

}
