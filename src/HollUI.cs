/*
 * Drives the town screen's building buttons and their badge indicators. OnEnable decides whether
 * the mystery shop button shows, registers touch, protocol and event listeners, asks the server
 * for guild fight info when the player has a guild, and starts a once-per-second loop in _Start;
 * _Dispose removes those listeners when the component is disabled or destroyed. The loop counts
 * down two shared fields that handlers set: _activityRemainTime from _OnUpdateActivityChapter and
 * _guildSeconds from _OnGuildFightInfo, which also schedules the next guild fight poll. Clicks are
 * matched against each BtnSet, level-gated, and turned into PureMVC notifications that open the
 * matching panel.
 */
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using System;
using PureMVC.Patterns;
using System.Collections.Generic;
using NetProtocol;
using UnityEngine.SceneManagement;
using PureMVC.Interfaces;
using Config;

public class HollUI : MonoBehaviour {
    /// <summary>
    /// Window compared against the value TimeManager.GetTimeInterval returns for the mystery shop
    /// time; within it the hidden shop button is shown even to players below the VIP threshold.
    /// </summary>
    public const int MAXSHOWMYSTREYTIME = 3600;

	/// <summary>
	/// Each BtnSet pairs the clickable building object with an optional highlight image; the click
	/// handler identifies a building by comparing the touched object with its goBtn.
	/// </summary>
	public BtnSet btnPVP;
	public BtnSet btnshop;
	public BtnSet btnGuild;
	public BtnSet btnBattle;
	public BtnSet btnLottery;
	public BtnSet btnExpedition;
    public BtnSet btnHideShop;
    public BtnSet btnActivityBattle;
    public BtnSet btnEnchant;
    public BtnSet btnNoticeWar;
    /// <summary>
    /// Shown only while the player has a guild and the last guild fight reply was type 3; _Start
    /// toggles it.
    /// </summary>
    public GameObject goGuildFightFlag;

    /// <summary>
    /// Badge objects that _Start and the event handlers switch on and off.
    /// </summary>
    public GameObject goPvpShow;
	public GameObject goRewardShow;
    public GameObject goActivityShow;
    public GameObject goGuildAppliersShow;
    /// <summary>
    /// Camera positions applied on the first player update: the after position once the player's
    /// level reaches showGuildLevel, the before position otherwise.
    /// </summary>
    public Vector3 afterOpenGuildCameraPos;
    public Vector3 beforeOpenGuildCameraPos;

    /// <summary>
    /// Activity badge state: _canEnterActivity shows the badge, _canCountDown lets _Start tick
    /// _activityRemainTime down by one per second, and _timeEnd counts activity entries that cannot
    /// be played today.
    /// </summary>
    private bool _canEnterActivity = false;
    private int _activityRemainTime = MAX_ACTIVITY_INTERVAL;
    private int _timeEnd;
    /// <summary>
    /// Chapters of type DotaType.Activity, looked up by id for each activity level entry.
    /// </summary>
    private List<BookChapter> _book;
    private bool _canCountDown = false;

    /// <summary>
    /// Lottery slots passed to IsFree to decide whether the reward badge lights.
    /// </summary>
    const int LotteryCoinIndex = 0;
    const int LotteryDiamondIndex = 2;
    const int ACTIVITY_CHAPTERS_COUNT = 5;
    /// <summary>
    /// Sentinel for "no playable activity found"; any real remain_time at or below it replaces it.
    /// </summary>
    const int MAX_ACTIVITY_INTERVAL = 1000000;
    /// <summary>
    /// Makes _UpdateCameraPos act only on the first UPDATE_PLAYER event this component receives; it
    /// is not reset on re-enable.
    /// </summary>
    private bool _isFirstLogin = true;
    private List<BtnSet> _allBuilding;
    /// <summary>
    /// Set from the last GUILD_FIGHT_INFO reply; _guildSeconds counts down once per second and
    /// triggers the next request when it reaches zero.
    /// </summary>
    private bool _isGuildFightStarted;
    private long _guildSeconds;

    void OnEnable() {
        // In the simulator nothing is registered and no loop starts, so the screen stays static.
        if (GameConfig.ISSIMULATOR) return;
        int ShowMysteryTime = MysteryShopTimeManager.Instance.ShowTime;
        // The hidden shop button shows when the player reaches showShopLevel and either has the
        // VIP level or the interval for the mystery shop show time is within 3600; the two
        // protocol handlers below repeat the same rule.
        int times = (int)TimeManager.instance.GetTimeInterval(ShowMysteryTime);
        // Rebuilt on every enable because _Dispose clears and nulls it.
        _allBuilding = new List<BtnSet>();
        if (PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel || times <= MAXSHOWMYSTREYTIME)
        {
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
            {
                btnHideShop.goBtn.SetActive(true);
            }
            else
            {
                btnHideShop.goBtn.SetActive(false);
            }
        }
        else
        {
            btnHideShop.goBtn.SetActive(false);
        }
        _allBuilding.Add(btnPVP);
        _allBuilding.Add(btnshop);
        _allBuilding.Add(btnGuild);
        _allBuilding.Add(btnBattle);
        _allBuilding.Add(btnLottery);
        _allBuilding.Add(btnExpedition);
        _allBuilding.Add(btnHideShop);
        _allBuilding.Add(btnActivityBattle);
        _allBuilding.Add(btnEnchant);
        _allBuilding.Add(btnNoticeWar);

        // Each subscription here has a matching removal in _Dispose; adding one here without
        // removing it there would leave a handler bound to a hidden screen.
        TouchWatcher.onClickTargetHandler += TouchWatcher_onTouchTargetHandler;
		TouchWatcher.onMouseDownTargetHandler += TouchWatcher_onMouseDownTargetHandler;
        TouchWatcher.onMouseUp += TouchWatcher_onMouseUpHandler;
        ProtocolManager.AddListener<PtAction<NetProtocol.UpdatePlayerDate_L>>((int)PackageType.UPDATE_PLAYER_INFO_LONG, _OnUpdatePlayerLongDate);
        ProtocolManager.AddListener<PtAction<RequestMysteryShopTime>>((int)PackageType.GET_MYSTERY_SHOP_TIME, _OnGetMysteryShopTime);
        ProtocolManager.AddListener<PtAction<Guild_fight_infoDown>>((int)PackageType.GUILD_FIGHT_INFO, _OnGuildFightInfo);
		EventManager.instance.AddEventListener<Action> (MailManager.instance, MailManager.UPDATE_MAILS, _OnMailUpdate,false,false);
        EventManager.instance.AddEventListener<Action>(BookManager.instance, BookManager.EVNET_UPDATE_ACTIVITY_TIME_DATA, _OnUpdateActivityChapter, false, false);
        EventManager.instance.AddEventListener<Action>(GuildManager.instance, GuildManager.GUILD_APPLIER_NUM_UPDATED, _OnGuildAppliersNumUpdated, false, false);
        EventManager.instance.AddEventListener<Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _UpdateCameraPos, false, false);

        // Only guild members poll guild fight status; the reply arrives in _OnGuildFightInfo.
        if (GuildManager.instance.isHaveGuild)
        {
            ProtocolManager.instance.SendMessage((int)PackageType.GUILD_FIGHT_INFO, null);
        }

        // The three refresh calls after starting the loop set badge state immediately instead of
        // waiting for the next event.
        StartCoroutine(_Start());
		_OnMailUpdate ();
        _OnUpdateActivityChapter();
        _OnGuildAppliersNumUpdated();
    }

    void OnDestroy() {
        _Dispose();
    }

    void OnDisable() {
        _Dispose();
        // Frees assets no longer referenced once the town screen is hidden.
        Resources.UnloadUnusedAssets();
    }

    void _Dispose() {
        TouchWatcher.onClickTargetHandler -= TouchWatcher_onTouchTargetHandler;
        TouchWatcher.onMouseDownTargetHandler -= TouchWatcher_onMouseDownTargetHandler;
        TouchWatcher.onMouseUp -= TouchWatcher_onMouseUpHandler;
        ProtocolManager.RemoveListener<PtAction<NetProtocol.UpdatePlayerDate_L>>((int)PackageType.UPDATE_PLAYER_INFO_LONG, _OnUpdatePlayerLongDate);
        ProtocolManager.RemoveListener<PtAction<RequestMysteryShopTime>>((int)PackageType.GET_MYSTERY_SHOP_TIME, _OnGetMysteryShopTime);
        EventManager.instance.RemoveEventListener<Action>(MailManager.instance, MailManager.UPDATE_MAILS, _OnMailUpdate);
        EventManager.instance.RemoveEventListener<Action>(BookManager.instance, BookManager.EVNET_UPDATE_ACTIVITY_TIME_DATA, _OnUpdateActivityChapter);
        EventManager.instance.RemoveEventListener<Action>(GuildManager.instance, GuildManager.GUILD_APPLIER_NUM_UPDATED, _OnGuildAppliersNumUpdated);
        EventManager.instance.RemoveEventListener<Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _UpdateCameraPos);
        ProtocolManager.RemoveListener<PtAction<Guild_fight_infoDown>>((int) PackageType.GUILD_FIGHT_INFO, _OnGuildFightInfo);
        // The null check matters because _Dispose runs from both OnDisable and OnDestroy, and on
        // the simulator path the list is never created.
        if (_allBuilding != null)
        {
            _allBuilding.Clear();
            _allBuilding = null;
        }
    }

    private void _UpdateCameraPos()
    {
        // Runs once; later UPDATE_PLAYER events leave the camera untouched.
        if (_isFirstLogin)
        {
            _isFirstLogin = false;
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showGuildLevel)
            {
                Camera.main.transform.position = afterOpenGuildCameraPos;
                // The Town entry in CameraControl's data is set too so it matches the position
                // given to the main camera.
                CameraControl.instance.cameraData.Find(item => item.type == CameraData.Type.Town).position = afterOpenGuildCameraPos;
            }
            else
            {
                Camera.main.transform.position = beforeOpenGuildCameraPos;
                CameraControl.instance.cameraData.Find(item => item.type == CameraData.Type.Town).position = beforeOpenGuildCameraPos;
            }
        }
    }

    IEnumerator _Start()
    {
        // Ticks once per second while the coroutine runs; each pass advances the activity
        // countdown, refreshes the reward and PVP badges, and drives the guild fight poll.
        while (true)
        {
            if (!_canEnterActivity)
            {
                // When the countdown reaches zero the badge turns on and counting stops; e.g. a
                // remain time of 3 drops to 0 over three ticks and the badge shows on the fourth.
                if (_activityRemainTime == 0)
                {
                    _canEnterActivity = true;
                    _canCountDown = false;
                }
                else if (_activityRemainTime > 0 && _canCountDown)
                {
                    _activityRemainTime--;
                }
            }
            goActivityShow.SetActive(_canEnterActivity);
            // The reward badge is lit while either the coin or the diamond lottery slot is free.
            goRewardShow.SetActive(LotteryGoodsManager.Instance.IsFree(LotteryCoinIndex) || LotteryGoodsManager.Instance.IsFree(LotteryDiamondIndex));
            goPvpShow.SetActive(PVPManager.instance.isOperate);
            if (GuildManager.instance.isHaveGuild)
            {
                // _guildSeconds doubles as a poll timer: after a reply sets it to, say, 120, the
                // next GUILD_FIGHT_INFO request goes out about 120 ticks later; if no reply resets
                // it, requests repeat every 30 ticks.
                _guildSeconds--;
                if (_guildSeconds <= 0)
                {
                    _guildSeconds = 30;
                    ProtocolManager.instance.SendMessage((int)PackageType.GUILD_FIGHT_INFO, null);
                }
                // The flag is only touched on a change, so SetActive is not called every second.
                if (_isGuildFightStarted && !goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(true);
                }
                else if (!_isGuildFightStarted && goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(false);
                }
            }
            else
            {
                if (goGuildFightFlag.activeSelf)
                {
                    goGuildFightFlag.SetActive(false);
                }
                // Zeroing here makes the first tick after joining a guild decrement to -1 and poll
                // at once.
                if (_guildSeconds != 0)
                {
                    _guildSeconds = 0;
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    private void _OnGuildFightInfo(int errCode, Guild_fight_infoDown down)
    {
        // Type 3 marks the fight as running and counts down to endTime; types 1 and 4 count down
        // to fightStartTime and types 2 and 5 to endTime, all as not started. Any other type
        // leaves both fields unchanged.
        switch (down.type)
        {
            case 1:
                {
                    _isGuildFightStarted = false;
                    _guildSeconds = down.fightStartTime;
                }
                break;
            case 2:
                {
                    _isGuildFightStarted = false;
                    _guildSeconds = down.endTime;
                }
                break;
            case 3:
                {
                    _isGuildFightStarted = true;
                    _guildSeconds = down.endTime;
                }
                break;
            case 4:
                {
                    _isGuildFightStarted = false;
                    _guildSeconds = down.fightStartTime;
                }
                break;
            case 5:
                {
                    _isGuildFightStarted = false;
                    _guildSeconds = down.endTime;
                }
                break;
            default:
                break;
        }
    }

    void _OnUpdateActivityChapter()
    {
        // Recomputed from scratch on each BookManager update, so the countdown restarts from the
        // server's remaining times.
        _timeEnd = 0;
        _activityRemainTime = MAX_ACTIVITY_INTERVAL;
        _book = BookManager.instance.chapter.FindAll(item => item.type == DotaType.Activity);
        // Below showActivityBattleLevel the badge stays off whatever the data says.
        if (PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel)
        {
            _canEnterActivity = false;
            _canCountDown = false;
        }
        else
        {
            if (BookManager.instance.activityLevelData.Count != 0)
            {
                foreach (var item in BookManager.instance.activityLevelData.Values)
                {
                    // An entry counts as finished when its chapter is not open on
                    // BookManager.today or its play count has reached the first turn's maxTimes;
                    // otherwise its remain_time competes for the smallest wait.
                    if (!_book.Find(data => data.id == item.type_id).chapter.openDay.Contains((Week)BookManager.instance.today))
                    {
                        _timeEnd += 1;
                    }
                    else if (item.times >= _book.Find(data => data.id == item.type_id).chapter.turns[0].maxTimes)
                    {
                        _timeEnd += 1;
                    }
                    else if (item.remain_time <= _activityRemainTime)
                    {
                        _activityRemainTime = item.remain_time;
                    }
                }
            }
            // All five activity chapters finished means there is nothing to wait for.
            if (_timeEnd == ACTIVITY_CHAPTERS_COUNT)
            {
                _canEnterActivity = false;
                _canCountDown = false;
            }
            else
            {
                // Still at the sentinel means no entry was playable, e.g. activityLevelData is
                // empty or fewer than five entries exist and all are finished.
                if (_activityRemainTime == MAX_ACTIVITY_INTERVAL)
                {
                    _canEnterActivity = false;
                    _canCountDown = false;
                }
                else
                {
                    // Example: playable entries with remain_time 300 and 0 give 0, so the badge
                    // shows now; with 300 and 120 the loop counts 120 down first.
                    if (_activityRemainTime == 0)
                    {
                        _canEnterActivity = true;
                        _canCountDown = false;
                    }
                    else
                    {
                        _canEnterActivity = false;
                        _canCountDown = true;
                    }
                }
            }
        }
    }

    private void _OnGuildAppliersNumUpdated()
    {
        if (GuildManager.instance.appliersNum > 0)
        {
            goGuildAppliersShow.SetActive(true);
        }
        else
        {
            goGuildAppliersShow.SetActive(false);
        }
    }

    private void _OnMailUpdate()
	{
	}

    /// <summary>
    /// 获取神秘商店开启时间差值
    /// </summary>
    private void _OnGetMysteryShopTime(int errCode, RequestMysteryShopTime down = null)
    {
        // Uses the start time carried by the reply instead of MysteryShopTimeManager.ShowTime;
        // otherwise the same visibility rule as OnEnable.
        int times = (int)TimeManager.instance.GetTimeInterval(down.mysteryShopStartTime);
        if (PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel || times <= MAXSHOWMYSTREYTIME)
        {
            if (PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
            {
                btnHideShop.goBtn.SetActive(true);
                // Only this path also sends HIDE_MYSTERY_SHOP when the button becomes visible.
                Facade.Instance.SendNotification(ShopNotes.HIDE_MYSTERY_SHOP);
            }
            else
            {
                btnHideShop.goBtn.SetActive(false);
            }
        }
        else
        {
            btnHideShop.goBtn.SetActive(false);
        }
    }

    /// <summary>
    /// 更新玩家数据
    /// </summary>
    private void _OnUpdatePlayerLongDate(int errCode, UpdatePlayerDate_L down = null)
    {
        // Non-zero error codes leave the button as it was.
        if (errCode == 0)
        {
            int ShowMysteryTime = MysteryShopTimeManager.Instance.ShowTime;
            int times = (int)TimeManager.instance.GetTimeInterval(ShowMysteryTime);
            if (PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel || times <= MAXSHOWMYSTREYTIME)
            {
                if (PlayerManager.me.playerLevel >= PlayerManager.instance.showShopLevel)
                {
                    btnHideShop.goBtn.SetActive(true);
                }
                else
                {
                    btnHideShop.goBtn.SetActive(false);
                }
            }
            else
            {
                btnHideShop.goBtn.SetActive(false);
            }
        }
    }

    void TouchWatcher_onMouseDownTargetHandler(GameObject go)
    {
        var openGuide = true;
        if (openGuide)
        {
            return;
        }
        if (_allBuilding != null && _allBuilding.Find(item => item.goBtn == go).goImg != null)
        {
            _allBuilding.Find(item => item.goBtn == go).goImg.SetActive(true);
        }
    }

    private void TouchWatcher_onMouseUpHandler()
    {
        var openGuide = true;
        if (openGuide)
        {
            return;
        }
        if (_allBuilding != null)
        {
            _allBuilding.ForEach(item =>
            {
                if (item.goImg != null && item.goImg.activeSelf)
                {
                    item.goImg.SetActive(false);
                }
            });
        }
    }

    void TouchWatcher_onTouchTargetHandler(GameObject go)
	{
		// Buildings are matched by reference to goBtn; gated ones show the town_open_limit hint
		// with the required level and stop there. Battle, lottery, hidden shop and notice war have
		// no level check here.
		if (go == btnPVP.goBtn) {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showPvPLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] {PlayerManager.instance.showPvPLevel.ToString()}));
                return;
            }
            _OnClickPVP();
        } else if (go == btnshop.goBtn) {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showShopLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showShopLevel.ToString() }));
                return;
            }
            _OnClickShop();
        } else if (go == btnGuild.goBtn) {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showGuildLevel.ToString() }));
                return;
            }
            _OnClickGuild();
        } else if (go == btnBattle.goBtn) {
			_OnClickBattleMap ();
		} else if (go == btnLottery.goBtn) 
		{
			_OnClickLottery ();
		} else if (go == btnExpedition.goBtn) {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showExpeditionLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showExpeditionLevel.ToString() }));
                return;
            }
            _OnClickExpedition ();
		} else if (go == btnHideShop.goBtn) {
            _OnClickHideShop();
        }
        else if (go == btnActivityBattle.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showActivityBattleLevel.ToString() }));
                return;
            }
            _OnClickActivityBattle();
        }
        else if (go == btnEnchant.goBtn)
        {
            if (PlayerManager.me.playerLevel < PlayerManager.instance.showEnchantingLevel)
            {
                Hint.Show(OTManager.Get("town_open_limit", new string[] { PlayerManager.instance.showEnchantingLevel.ToString() }));
                return;
            }
            _OnClickEnchant();
        }
        else if (go == btnNoticeWar.goBtn)
        {
            _OnClickNoticeWar();
        }
    }

    void _OnClickEnchant()
    {
        Audio.PlayClickOk();
        // Each click handler plays the confirm sound, hides the town right bar, then sends the
        // notification that opens its panel.
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(EnchantingNote.SHOW_ENCHANTING_PANEL);
    }

    void _OnClickActivityBattle()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(ActivityNotes.SHOW_ACTIVITY_BATTLE_PANEL);
    }

    void _OnClickHideShop()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        // Mystery opens the hidden shop, while _OnClickShop passes ShopType.None for the regular
        // one.
        Facade.Instance.SendNotification(ShopNotes.SHOW_SHOP, ShopCommodity.ShopType.Mystery);
    }

    void _OnClickPVP(){
		Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(PVPNote.SHOW_PVP_PANEL);
	}

	void _OnClickNoticeWar(){
		Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(AnnouncementNotes.SHOW_ANNOUNCEMENT_PANEL);
	}

	void _OnClickShop(){
		Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(ShopNotes.SHOW_SHOP, ShopCommodity.ShopType.None);
	}

	void _OnClickGuild(){
		Audio.PlayClickOk();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        // The guild opens by adding GuildModule through ModuleManager rather than by a
        // notification.
        ModuleManager.instance.AddAdditionalModule(typeof(GuildModule), null);
    }

	void _OnClickBattleMap(){
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
		Audio.PlayClickOk();
		// BookModule.EnterIn(false) runs before the notification that opens the battle panel in
		// DotaType.Normal mode.
		BookModule.EnterIn (false);
        Facade.Instance.SendNotification(BookNotes.SHOW_BATTLE_PANEL, DotaType.Normal);
	}

	void _OnClickLottery(){
		Audio.PlayClickOk ();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(LotteryNotes.SHOW_LOTTERY);
    }

    void _OnClickExpedition(){
		Audio.PlayClickOk ();
        Facade.Instance.SendNotification(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
        Facade.Instance.SendNotification(ExpeditionNote.SHOW_EXPEDITION_PANEL);
    }

	[Serializable]
	public class BtnSet
	{
		public GameObject goBtn;
		public GameObject goImg;
	}
}
