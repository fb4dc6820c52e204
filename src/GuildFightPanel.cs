/*
 * Drives the guild battle screen: it shows the player's own stats, the remaining attack count with
 * a refill countdown, the guild buff level and its effect, and an enemy roster sorted by
 * plunderable points. _Init hooks the buttons and GuildManager's "GUILD_UPDATE_ONESELF_INFO" event
 * and requests fresh data. OnUpdateOneselfInfo then seeds the countdown that the _UpdateTime
 * coroutine, started in OnEnable, ticks down each second. GuildFightInfo receives the battle state
 * and the enemy roster, and caches enemy-guild totals that the enemy info button later shows.
 * While the statistics child panel is open, the buff effects are paused.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JZWLEngine.Managers;
using JZWLEngine;
using NetProtocol;
using PureMVC.Patterns;

public class GuildFightPanel : Panel
{
    #region struct
    /// <summary>
    /// Attack-count cap. The countdown runs only while atkTimes is below it, and the label shows
    /// counts as "n/2".
    /// </summary>
    private const int MaxAtkTimes = 2;
    /// <summary>
    /// Index into buffEffects of the effect last chosen by _ActiveBuffEffects. A value of -1 means
    /// none, which _SetBuffEffectsStatus ignores.
    /// </summary>
    private int _ActivatedBuffEffectsIndex = -1;
    #endregion

    public UIButton btnClose;
    public UIButton btnWebClose;
    public PhalanxBox content;

    //我剩余的可掠夺资源
    public UILabel plunder;
    //联盟排名
    public UILabel rank;

    //我的玩家名称
    public UILabel textPlayerName;
    //我的玩家战力
    public UILabel textAttackNum;

    //我方的联盟名称
    public UILabel oneselfGuild;
    //敌方的联盟名称
    public UILabel enemyGuild;

    //己方联盟掠夺的资源总量
    public UILabel oneselfGuildRes;
    //敌方联盟掠夺的资源总量
    public UILabel enemyGuildRes;

    //剩余进攻次数
    public UILabel offensiveTimes;

    //距离重置进攻次数
    public UILabel endDistance;

    //联盟加成显示项
    public UILabel labelBuff;
    public UISprite spriteBuff;
    public UILabel laralnoTro;
    public UISprite labelIcon;
    public UIButton rankBtn;
    public UIButton fightStatisticsBtn;
    //联盟大战活动未开启的提示
    public UILabel vactorLabel;

    public UIButton enemyGuildInfoBtn;

    public UIButton ruleBtn;

    public UIButton refreshBtn;

    public List<GameObject> buffEffects;

    public GameObject goGuild;

    //敌我联盟相关信息显示
    public GameObject goRevert;

    /// <summary>
    /// Seconds until the next attack refill. OnUpdateOneselfInfo seeds it from oneselfData.atkTime,
    /// and _UpdateTime decrements it once per second.
    /// </summary>
    private int surplusAtkTime;

    /// <summary>
    /// Set by either GuildFightInfo overload; decides which blocks _UpdatePublicContent shows.
    /// </summary>
    private bool _isGuildFightStarted = false;

    /// <summary>
    /// Set when the statistics panel is opened here and set back to null by that panel's _Dispose.
    /// UpdateStatisticsContent and HideAll therefore do nothing while no statistics panel is open.
    /// </summary>
    private GuildFightStatisticsPanel _statisticPanel;

    public GuildFightStatisticsPanel statisticPanel
    {
        get { return _statisticPanel; }
        set { _statisticPanel = value; }
    }

    protected override void _PreStart()
    {
        // Blanks the labels before any data arrives. Resetting the buff index keeps
        // ActivateBuffEffects from turning on a stale effect.
        plunder.text = string.Empty;
        offensiveTimes.text = string.Empty;
        endDistance.text = string.Empty;
        labelBuff.text = "0";
        laralnoTro.text = string.Empty;
        _ActivatedBuffEffectsIndex = -1;
        spriteBuff.gameObject.SetActive(false);
    }

    protected override void _Init()
    {
        // Each handler added here is removed in _Dispose, so handlers do not stack if the panel is
        // initialised again.
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClosePanel;
        Pool.GetComponent<UIEventListener>(rankBtn).onClick += OnRankPanel;
        Pool.GetComponent<UIEventListener>(fightStatisticsBtn).onClick += OnFightStatisticsPanel;
        Pool.GetComponent<UIEventListener>(enemyGuildInfoBtn).onClick += _OnClickEnemyGuildInfoBtn;
        Pool.GetComponent<UIEventListener>(ruleBtn).onClick += _OnClickRuleBtn;
        Pool.GetComponent<UIEventListener>(refreshBtn).onClick += _OnClickRefresh;

        // btnWebClose is optional; the Unity object null check skips it when it is not assigned.
        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }

        btnClose.gameObject.SetActive(true);

        // The event handler fills the attack count, countdown and plunder labels. The notification
        // asks for that data right away.
        EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO", OnUpdateOneselfInfo);
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");

        _UpdateSelfBaseInfo();
    }

    void OnEnable()
    {
        // OnEnable runs on every activation, and Unity stops a disabled object's coroutines, so
        // both the countdown and the data request restart here. The coroutine is started by name
        // so that _Dispose can stop it by the same name.
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
        StartCoroutine("_UpdateTime");
    }

    /// <summary>
    /// Forwards statistics data to the open statistics panel. Data that arrives while no panel is
    /// open is dropped.
    /// </summary>
    public void UpdateStatisticsContent(Guild_fight_statistics[] data)
    {
        if (_statisticPanel != null)
        {
            _statisticPanel.UpdateContent(data);
        }
    }

    public void HideAll()
    {
        if (_statisticPanel != null)
        {
            _statisticPanel.ToClosePanel();
        }
    }

    /// <summary>
    /// Shows the effect at the remembered index again and lets OnUpdateOneselfInfo recompute buffs.
    /// The statistics panel calls this from its _Dispose.
    /// </summary>
    public void ActivateBuffEffects()
    {
        _SetBuffEffectsStatus(_ActivatedBuffEffectsIndex, true);
        _isEffectAble = true;
    }

    /// <summary>
    /// Hides the current effect but keeps its index. It also stops OnUpdateOneselfInfo from
    /// recomputing buffs, so no effect reappears while the statistics panel is open.
    /// </summary>
    public void DeActivateBuffEffects()
    {
        _SetBuffEffectsStatus(_ActivatedBuffEffectsIndex, false);
        _isEffectAble = false;
    }

    /// <summary>
    /// The range check makes -1, or an index past the end of the list, a no-op.
    /// </summary>
    private void _SetBuffEffectsStatus(int index, bool status)
    {
        if (index >= 0 && index < buffEffects.Count)
        {
            buffEffects[index].SetActive(status);
        }
    }

    protected override void _Dispose()
    {
        // Stopped by name to match the StartCoroutine call in OnEnable.
        StopCoroutine("_UpdateTime");
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClosePanel;
        Pool.GetComponent<UIEventListener>(rankBtn).onClick -= OnRankPanel;
        Pool.GetComponent<UIEventListener>(fightStatisticsBtn).onClick -= OnFightStatisticsPanel;
        EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO", OnUpdateOneselfInfo);
        Pool.GetComponent<UIEventListener>(enemyGuildInfoBtn).onClick -= _OnClickEnemyGuildInfoBtn;
        Pool.GetComponent<UIEventListener>(ruleBtn).onClick -= _OnClickRuleBtn;
        Pool.GetComponent<UIEventListener>(refreshBtn).onClick -= _OnClickRefresh;
    }

    void _PlayClickBtnSound()
    {
        Audio.PlayClickOk();
    }

    /// <summary>
    /// Re-requests both the player's own guild data and the battle info.
    /// </summary>
    void _OnClickRefresh(GameObject go)
    {
        Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
        Facade.Instance.SendNotification("GUILD_FIGHT_INFO");
    }

    void _OnClickRuleBtn(GameObject go)
    {
        _PlayClickBtnSound();
        // Child panels are taken from Pool under the 2D UI layer and given this panel as parent.
        GameObject temp = Pool.Get("GUI_GuildFightRule", Scene.Instance.uiLayer2D);
        GuildFightFulePanel tempPanel = temp.GetComponent<GuildFightFulePanel>();
        tempPanel.parent = this;
    }
    /// <summary>
    /// 点击X关闭模板
    /// </summary>
    private void OnClosePanel(GameObject go)
    {
        JZLog.Log("Close fight panel;");
        Audio.PlayClickClose();
        ToClosePanel();
    }

    /// <summary>
    /// 点击排名按钮事件
    /// </summary>
    private void OnRankPanel(GameObject go)
    {
        _PlayClickBtnSound();
        GameObject temp = Pool.Get("GUI_GuildPlayerRankPanel", Scene.Instance.uiLayer2D);
        GuildPlayerRankPanel tempPanel = temp.GetComponent<GuildPlayerRankPanel>();
        tempPanel.parent = this;
    }

    /// <summary>
    /// 点击战斗快报按钮事件
    /// </summary>
    private void OnFightStatisticsPanel(GameObject go)
    {
        _PlayClickBtnSound();
        GameObject temp = Pool.Get("GUI_GuildFightStatisticPanel", Scene.Instance.uiLayer2D);
        // Kept so that UpdateStatisticsContent and HideAll can reach the child. Assigning parent
        // makes the child hide this panel's buff effects.
        _statisticPanel = temp.GetComponent<GuildFightStatisticsPanel>();
        _statisticPanel.parent = this;
    }

    void _SetOffensiveTimes()
    {
        // With zero or fewer attacks left, the count gets its own color tag before the "/2". For
        // example, 0 gives "[cc0000]0[-][00D2FF]/2[-]", while 1 gives "[00D2FF]1/2[-]".
        if (GuildManager.instance.oneselfData.atkTimes <= 0)
        {
            offensiveTimes.text = "[cc0000]" + GuildManager.instance.oneselfData.atkTimes + "[-][00D2FF]/" + MaxAtkTimes + "[-]";
        }
        else
        {
            offensiveTimes.text = "[00D2FF]" + GuildManager.instance.oneselfData.atkTimes + "/" + MaxAtkTimes + "[-]";
        }
    }

    IEnumerator _UpdateTime()
    {
        // Ticks once a second until stopped. Trace with atkTimes 0 and surplusAtkTime 1: the first
        // tick brings the timer to 0 and shows "00:00:00". The next tick takes it to -1, atkTimes
        // becomes 1, the timer resets to 3600 because 1 is still below 2, and fresh data is
        // requested.
        while (true)
        {
            yield return new WaitForSeconds(1);
            //如果进攻次数小于2显示倒计时
            if (GuildManager.instance.oneselfData.atkTimes < MaxAtkTimes)
            {
                goRevert.SetActive(true);
                surplusAtkTime--;

                //计算小于2时获得剩余时间
                if (surplusAtkTime >= 0)
                {
                    _SetOffensiveTimes();
                    endDistance.text = "" + getFormatedTime(":", surplusAtkTime);
                }
                //如果小于2剩余的时间为0那么进攻次数加1
                else
                {
                    endDistance.text = string.Empty;
                    JZLog.Log("====================================  request oneself guild : " + GuildManager.instance.oneselfData.atkTimes);
                    _SetOffensiveTimes();
                    GuildManager.instance.oneselfData.atkTimes++;

                    //请求
                    if (GuildManager.instance.oneselfData.atkTimes < MaxAtkTimes)
                    {
                        JZLog.Log("reset surplusAtkTime");
                        surplusAtkTime = 3600;
                    }
                    // Requested on every refill, including the one that reaches the cap, where the
                    // timer is not reset.
                    Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
                }
            }
            else
            {
                // At full attacks the countdown block is hidden and the timer is left alone.
                goRevert.SetActive(false);
                _SetOffensiveTimes();
            }
        }
    }

    //构造本玩家信息
    void _UpdateSelfBaseInfo()
    {
        // Filled from the local player and GuildManager when _Init runs; later updates only touch
        // the countdown block's visibility.
        textPlayerName.text = PlayerManager.me.playerName;
        textAttackNum.text = GuildManager.instance.GetAttackPowerByID(PlayerManager.me.playerId).ToString();
        labelIcon.spriteName = PlayerManager.me.playerIcon.ToString();
        laralnoTro.text = PlayerManager.me.playerLevel.ToString();
        if (GuildManager.instance.oneselfData.atkTimes < MaxAtkTimes)
        {
            goRevert.SetActive(true);
        }
        else
        {
            goRevert.SetActive(false);
        }
    }

    /// <summary>
    /// 获得公会基本信息
    /// </summary>
    private void OnUpdateOneselfInfo(params object[] args)
    {
        // Reloads surplusAtkTime from oneselfData.atkTime each time the event fires, replacing
        // whatever value the coroutine had counted down to.
        JZLog.Log("进攻次数: " + GuildManager.instance.oneselfData.atkTimes);
        _SetOffensiveTimes();
        //数值
        surplusAtkTime = GuildManager.instance.oneselfData.atkTime;
        //转换成时间
        if (GuildManager.instance.oneselfData.atkTimes < 2)
        {
            endDistance.text = "" + getFormatedTime(":", surplusAtkTime);
        }
        else
        {
            endDistance.text = string.Empty;
        }

        //剩余资源
        plunder.text = GuildManager.instance.oneselfData.robPoint.ToString() + ("(" + OTManager.Get("guild_have_resource") +
            GuildManager.instance.oneselfData.point + ")");

        // Skipped while the statistics panel has the buff effects deactivated.
        if (_isEffectAble)
        {
            _UpdateBuff();
        }
    }

    //修改时间格式显示
    string getFormatedTime(string separator = ":", long currentTime = 0)
    {
        // Narrows the value to int and lets the int overload do the formatting.
        return getFormatedTime(separator, (int)currentTime);
    }

    string getFormatedTime(string separator = ":", int currentTime = 0)
    {
        // Splits seconds into hours, minutes and seconds, each padded to two digits. For example,
        // 3725 gives 5 s, 2 min and 1 h, so "01:02:05". Hours do not wrap at 24, so 90000 gives
        // "25:00:00".
        int second = currentTime % 60;
        int minute = (currentTime / 60) % 60;
        int hour = (currentTime / 60) / 60;
        string strs = second.ToString();
        string strm = minute.ToString();
        string strh = hour.ToString();
        strm = (minute < 10) ? "0" + strm : strm;
        strs = (second < 10) ? "0" + strs : strs;
        strh = (hour < 10) ? "0" + strh : strh;

        return strh + separator + strm + separator + strs;
    }

    void _UpdatePublicContent()
    {
        // Before the fight starts, the guild block is hidden, the enemy info button is disabled
        // and the plunder label shows 0 for both values.
        if (_isGuildFightStarted)
        {
            goGuild.SetActive(true);
            enemyGuildInfoBtn.isEnabled = true;
            vactorLabel.gameObject.SetActive(false);
        }
        else
        {
            goGuild.SetActive(false);
            enemyGuildInfoBtn.isEnabled = false;
            vactorLabel.gameObject.SetActive(true);
            plunder.text = 0 + "(" + OTManager.Get("guild_have_resource") +
                0 + ")";
        }
    }

    void _UpdateGuildFightTime(long startR, long overR)
    {
        // The fight counts as started only when startR is zero or negative.
        _isGuildFightStarted = startR > 0 ? false : true;
    }

    public void GuildFightInfo(bool isStarted, long seconds)
    {
        // Sets the state directly and refreshes the visible blocks without touching the enemy
        // list.
        _isGuildFightStarted = isStarted;
        _UpdatePublicContent();
    }

    /// <summary>
    /// DeActivateBuffEffects clears it and ActivateBuffEffects sets it; it gates _UpdateBuff in
    /// OnUpdateOneselfInfo.
    /// </summary>
    bool _isEffectAble = true;

    void _UpdateBuff()
    {
        // A buff of zero or less hides both the icon and the percentage; otherwise buffAdd is
        // shown as, for example, "30%".
        if (GuildManager.instance.oneselfData.buffAdd <= 0)
        {
            spriteBuff.gameObject.SetActive(false);
            labelBuff.gameObject.SetActive(false);
        }
        else
        {
            spriteBuff.gameObject.SetActive(true);
            labelBuff.gameObject.SetActive(true);
            labelBuff.text = GuildManager.instance.oneselfData.buffAdd.ToString() + "%";
        }

        _UpdateBuffEffects();
    }

    void _UpdateBuffEffects()
    {
        // Integer division by 15 picks a tier. buffAdd 0–14 gives no effect, 15–29 gives index 0,
        // 30–59 gives index 1, 60–104 gives index 2, and 105 and above gives index 3.
        int buffCount = GuildManager.instance.oneselfData.buffAdd / 15;
        int effectIndex;
        if (buffCount < 1)
        {
            effectIndex = -1;
        }
        else if (buffCount == 1)
        {
            effectIndex = 0;
        }
        else if (buffCount > 1 && buffCount <= 3)
        {
            effectIndex = 1;
        }
        else if (buffCount > 3 && buffCount <= 6)
        {
            effectIndex = 2;
        }
        else
        {
            effectIndex = 3;
        }

        _ActiveBuffEffects(effectIndex);
    }

    void _ActiveBuffEffects(int index)
    {
        // Turns on only the effect at index and hides all the others. If index is -1 or past the
        // end of the list, every effect is hidden and the remembered index stays -1.
        _ActivatedBuffEffectsIndex = -1;
        for (int i = 0; i < buffEffects.Count; i++)
        {
            if (i == index)
            {
                _ActivatedBuffEffectsIndex = i;
                _SetBuffEffectsStatus(i, true);
            }
            else
            {
                _SetBuffEffectsStatus(i, false);
            }
        }
    }

    public void GuildFightInfo(Guild_fight_infoDown data)
    {
        // Cached for the enemy info button.
        _enemyGuildData = data;

        //控制文本信息的显示
        _UpdateGuildFightTime(data.fightStartTime, data.endTime);
        _UpdatePublicContent();

        // _UpdatePublicContent has already toggled the main blocks; this branch fills in the enemy
        // roster.
        if (_isGuildFightStarted == true)
        {
            //对手的总人数
            _enemyGuildMemberNum = data.enemyPlayerInfo.Length;

            plunder.text = GuildManager.instance.oneselfData.robPoint.ToString() + ("(" + OTManager.Get("guild_have_resource")
                + GuildManager.instance.oneselfData.point + ")");

            //联盟排名
            rank.text = data.rank.ToString();

            //填充一次数据
            EnemyPlayerInfo[] datas_ = data.enemyPlayerInfo;
            if (datas_.Length <= 0)
            {
                vactorLabel.gameObject.SetActive(true);
                // A type of 5 selects a different empty-roster message from the default one.
                if (data.type == 5)
                    vactorLabel.text = OTManager.Get("guild_new_guild_tips");
                else
                    vactorLabel.text = OTManager.Get("guild_fight_no_opp_guild");
                content.gameObject.SetActive(false);
            }
            else
            {
                //按照 可掠夺资源数进行排序
                Array.Sort(datas_, new Comparison<EnemyPlayerInfo>((a, b) => { return (-a.point).CompareTo(-b.point); }));

                // datas_ has just been sorted by point from highest to lowest, because negating
                // both values reverses CompareTo. For example, points 5, 20, 10 become 20, 10, 5.
                content.gameObject.SetActive(true);
                vactorLabel.gameObject.SetActive(false);
                content.Reset(1, datas_.Length, datas_.Length + 1);
                // Power is summed from zero over the filled rows. The nickname of the member whose
                // office is 1 is kept as the owner name.
                _enemyGuildPower = 0;
                for (int i = 0; i < content.items.Count; i++)
                {
                    if (datas_[i].office == 1)
                    {
                        _enemyGuildOwnerName = datas_[i].nickname;
                    }
                    _enemyGuildPower += datas_[i].power;

                    // Each row gets its player record, the enemy guild name and this panel as
                    // parent.
                    GuildFightEnemyItem item = content.items[i].GetComponent<GuildFightEnemyItem>();
                    item.EnemyItemInfo(datas_[i], _enemyGuildData.enemyGuildName);
                    item.parent = this;
                }
            }
        }
        else
        {
            // Replaces the text on the label that _UpdatePublicContent has just shown.
            vactorLabel.gameObject.SetActive(true);
            vactorLabel.text = OTManager.Get("guild_fight_not_available");
        }
        // A one-shot flag: when it is set, it is cleared and the player's own data is requested
        // again.
        if (GuildProxy.isWatchingVideo)
        {
            GuildProxy.isWatchingVideo = false;
            Facade.Instance.SendNotification("GUILD_ONESELF_INFO");
        }
    }


    #region 敌方公会信息模板

    /// <summary>
    /// Enemy guild values gathered by GuildFightInfo and read only by the enemy info button.
    /// </summary>
    private Guild_fight_infoDown _enemyGuildData;
    private string _enemyGuildOwnerName;
    private int _enemyGuildMemberNum;
    private int _enemyGuildPower;

    /// <summary>
    /// _UpdatePublicContent enables this button only while the fight is marked started. The handler
    /// builds a GuildEnemyGuildInfo from the cached fields and passes it to a pooled info panel.
    /// </summary>
    void _OnClickEnemyGuildInfoBtn(GameObject go)
    {
        _PlayClickBtnSound();
        GuildEnemyGuildInfo guildData = new GuildEnemyGuildInfo()
        {
            guildId = _enemyGuildData.enemyGuildId,
            guildRank = _enemyGuildData.rank,
            guildPower = _enemyGuildPower,
            guildOwnerName = _enemyGuildOwnerName,
            guildName = _enemyGuildData.enemyGuildName,
            guildMemberNum = _enemyGuildMemberNum
        };

        var enemyGuildInfo = Pool.Get("GUI_EnemyGuildInfo", Scene.Instance.uiLayer2D);
        enemyGuildInfo.GetComponent<GuildEnemyGuildInfoPanel>().UpdateContent(guildData);
    }

    #endregion
}
