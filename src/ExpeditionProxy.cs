/*
 * Holds the expedition state received from the server and the methods that send requests to it.
 * OnRegister subscribes handlers for five packet types and OnRemove unsubscribes the same five.
 * Each handler stores its payload only on a success code and then sends a notification that makes
 * the mediator show or refresh a panel. A full data reply replaces getExpeditionDataDown and
 * rebuilds HeroManager's used-hero table, while an update reply patches two fields of it, so a
 * full reply must have arrived first.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using System;

public class ExpeditionProxy : Proxy
{
    public static new string NAME = "ExpeditionProxy";
    // 货币类型 (int) 
    public const int CURRENCY_TYPE = 5;
    /// <summary>
    /// Null until the first successful data reply; _OnExpeditionHeroDataDown writes into this
    /// object instead of replacing it.
    /// </summary>
    public GetExpeditionDateDown getExpeditionDataDown;
    public CheckExpeditionHeroDateDown checkExpeditionHeroDateDown;
    /// <summary>
    /// Sorted on arrival and read by ExpeditionGetRewardPanel.
    /// </summary>
    public GetExpeditionRewardDown[] getExpeditionRewardDown;
    // 选中当前关卡
    public int currentSelectReward;
    //选中奖励关卡
    public int currentSelectLevel;
    //面板的位置
    public Vector3 expeditionPanelPos;
    public ExpeditionProxy() : base(NAME) { }

    public override void OnRegister()
    {
        // The saved panel position starts at zero on each registration.
        expeditionPanelPos = Vector3.zero;
        ProtocolManager.AddListener<PtAction<GetExpeditionDateDown>>((int)PackageType.GET_EXPEDITION_DATE, _OnExpeditionDataDown);//获取远征
        ProtocolManager.AddListener<PtAction<UpdateExpeditionDateDown>>((int)PackageType.UPDATE_EXPEDITION_DATE, _OnExpeditionHeroDataDown);//获取远征
        ProtocolManager.AddListener<PtAction<CheckExpeditionHeroDateDown>>((int)PackageType.CHECK_EXPEDITION_HERO_DATE, _OnCheckExpeditionDataDown);//获取远征
        ProtocolManager.AddListener<PtAction<GetExpeditionRewardDown[]>>((int)PackageType.GET_EXPEDITION_REWARD, _OnExpeditionRewardDown);//获取远征
        // This listener is untyped: the handler receives raw arguments instead of an error code
        // and payload.
        ProtocolManager.AddListener((int)PackageType.RESET_EXPEDITION_DATA, _OnResetExpeditionDown);//重置远征
        currentSelectReward = 0;
        currentSelectLevel = 0;
    }
    void _OnResetExpeditionDown(params object[] args)
    {
        // args[0] is unboxed to int, so the packet must carry an int first; 0 counts as success,
        // and any other value is ignored.
        int result = (int)args[0];
        if (result==0)
        {
            expeditionPanelPos = Vector3.zero;
            // The position is zeroed before the notification so that the mediator's repositioning
            // reads the cleared value.
            SendNotification(ExpeditionNote.RESET_EXPEDITIONPANEL_POS);
        }
    }
    public override void OnRemove()
    {
        ProtocolManager.RemoveListener<PtAction<GetExpeditionDateDown>>((int)PackageType.GET_EXPEDITION_DATE, _OnExpeditionDataDown);//获取远征
        ProtocolManager.RemoveListener<PtAction<UpdateExpeditionDateDown>>((int)PackageType.UPDATE_EXPEDITION_DATE, _OnExpeditionHeroDataDown);//获取远征
        ProtocolManager.RemoveListener<PtAction<CheckExpeditionHeroDateDown>>((int)PackageType.CHECK_EXPEDITION_HERO_DATE, _OnCheckExpeditionDataDown);//获取远征
        ProtocolManager.RemoveListener<PtAction<GetExpeditionRewardDown[]>>((int)PackageType.GET_EXPEDITION_REWARD, _OnExpeditionRewardDown);//获取远征
        ProtocolManager.RemoveListener((int)PackageType.RESET_EXPEDITION_DATA, _OnResetExpeditionDown);//重置远征
        currentSelectReward = 0;
        currentSelectLevel = 0;
    }


    //获取远征数据
    public void GetExpeditionData()
    {
        ProtocolManager.instance.SendMessage((int)PackageType.GET_EXPEDITION_DATE);
    }
    //重置远征数据
    public void SendResetExpedition()
    {
        ProtocolManager.instance.SendMessage((int)PackageType.RESET_EXPEDITION_DATA);
    }

    //发送查看英雄的数据
    public void CheckExpeditionHeroData(short _level)
    {
        ProtocolManager.instance.SendMessage((int)PackageType.CHECK_EXPEDITION_HERO_DATE, 
            new CheckExpeditionHeroDateUp()
        {
            level=_level
        });
    }
    //发送获取奖励
    public void GetExpeditionReward()
    {
        ProtocolManager.instance.SendMessage((int)PackageType.GET_EXPEDITION_REWARD);
    }

    /// <summary>
    /// Array.Sort fails on a null array, and the sort is unstable, so rewards that compare equal
    /// may change order.
    /// </summary>
    void _OnExpeditionRewardDown(int errCode, GetExpeditionRewardDown[] down = null)
    {
        if (errCode == ErrorCode.SUCCESS)
        {
            getExpeditionRewardDown = down;
            System.Array.Sort(getExpeditionRewardDown,
            (GetExpeditionRewardDown d1, GetExpeditionRewardDown d2) =>
            {
                // Sorts by type from highest to lowest: with types 1 and 2, the type-2 reward
                // comes first.
                if (d1.type<d2.type)
                {
                    return 1;
                }
                else if(d1.type==d2.type)
                {
                    // With equal types, a zero item id makes the pair compare equal. Otherwise a
                    // goods entry of currency type is placed after the other entry.
                    if (d1.itemTplId==0|| d2.itemTplId == 0)
                    {
                        return 0;
                    }
                    GoodsEntity entity1 = ItemManager.instance.GetGoodsEntity(d1.itemTplId);
                    GoodsEntity entity2 = ItemManager.instance.GetGoodsEntity(d2.itemTplId);
                    if (entity1.type == CURRENCY_TYPE)
                        return 1;
                    if (entity2.type == CURRENCY_TYPE)
                        return -1;
                    return 0;
                }
                else
                {
                    return -1;
                }
            });
            // Sent only after sorting, so the panel lays out the rewards in sorted order.
            SendNotification(ExpeditionNote.SHOW_GET_EXPEDITION_REWARD_PANEL);
        }
    }
    void _OnCheckExpeditionDataDown(int errCode, CheckExpeditionHeroDateDown down = null)
    {
        if (errCode == ErrorCode.SUCCESS)
        {
            checkExpeditionHeroDateDown = down;
            SendNotification(ExpeditionNote.SHOW_EXPEDITION_OTHER_TEAMDATA_PANEL);
        }
    }
    void _OnExpeditionHeroDataDown(int errCode, UpdateExpeditionDateDown down = null)
    {
        if (errCode == ErrorCode.SUCCESS)
        {
            // Only the level and the reward count change here; the rest of the last full reply is
            // kept.
            getExpeditionDataDown.currentLevel = down.currentLevel;
            getExpeditionDataDown.getRewardCount = down.getRewardCount;
            SendNotification(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        }
    }

    void _OnExpeditionDataDown(int errCode, GetExpeditionDateDown down = null)
    {
        if (errCode == ErrorCode.SUCCESS)
        {
            // Rebuilds the used-hero table keyed by heroTplId. Dictionary.Add throws if the list
            // holds the same id twice.
            getExpeditionDataDown = down;
            //创建英雄数据，方便战斗。
            if (getExpeditionDataDown.usedHeroList.Length > 0)
            {
                HeroManager.instance.usedHeroData = new Dictionary<int, HeroManager.UserHeroData>();
                for (int i = 0; i < getExpeditionDataDown.usedHeroList.Length; i++)
                {
                    HeroManager.instance.usedHeroData.Add(getExpeditionDataDown.usedHeroList[i].heroTplId, new HeroManager.UserHeroData()
                    {
                        heroHp = getExpeditionDataDown.usedHeroList[i].heroHp,
                        heroMp = getExpeditionDataDown.usedHeroList[i].heroMp,
                        maxHp = getExpeditionDataDown.usedHeroList[i].maxHp
                    });
                }
                //本地战斗队伍缓存处理。
                List<int> list = HeroManager.instance.GetTeamIDsFromPlayerPrefs((int)HeroManager.TeamSituation.T_EXPEDITION);
                JZLog.Log(list.Count);
                JZLog.Log(HeroManager.instance.usedHeroData.Count);
                if (list.Count > 0 && HeroManager.instance.usedHeroData.Count > 0)
                {
                    // Drops from the saved expedition team every hero recorded with 0 HP; heroes
                    // with no record stay. For example, a team of 3, 7 and 9 where 7 has 0 HP is
                    // saved back as 3 and 9.
                    list.RemoveAll((int item) => { return HeroManager.instance.usedHeroData.ContainsKey(item) && HeroManager.instance.usedHeroData[item].heroHp == 0; });
                }
                HeroManager.instance.SaveTeamIDsFromPlayerPrefs((int)HeroManager.TeamSituation.T_EXPEDITION, list);
            }
            else
            {
                // An empty list still replaces the table, so HP values from an earlier run do not
                // carry over.
                HeroManager.instance.usedHeroData = new Dictionary<int, HeroManager.UserHeroData>();
            }
            SendNotification(ExpeditionNote.UPDATE_EXPEDITION_PANEL);
        }
        else
        {
            // On failure only the code is logged; the stored data stays as it was and no
            // notification is sent.
            JZLog.Log("等级不足");
            JZLog.Log("errCode" + errCode);
        }
    }

    /// <summary>
    /// Stores the position as given; _OnResetExpeditionDown sets it back to zero after a successful
    /// reset.
    /// </summary>
    public void SaveExpedionPanelPos(Vector3 pos)
    {
        expeditionPanelPos = pos;
    }
}
