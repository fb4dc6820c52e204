/*
 * Runs the battle scene's presentation inside the PureMVC facade. OnRegister switches the camera,
 * hides open panels, loads tutorial progress from PlayerPrefs and subscribes to the hero pause
 * events, and OnRemove undoes these steps. Notifications then drive the battle. DOTA_INIT builds
 * the Match, the UI, the heroes and the background, and DOTA_NEXT_OPP replaces the background and
 * spawns the next opponents behind a fade. OnRegister must run before any notification, because
 * every handler relies on _scene, and _match must exist before heroes are spawned, because
 * _AddPropertyEffects reads its properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Debug = UnityEngine.Debug;

public class DotaMediator : Mediator
{
    public static string NAME = "DotaMediator";

    public const string KEY_PREFIX = "ZSZB_BATTLE_TOTURIAL_";
    private string key
    {
        get
        {
            // The PlayerPrefs key is per server and per player: serverNo 3 and playerId 42 give
            // KEY_PREFIX followed by "3_42".
            return KEY_PREFIX + AccountManager.instance.gameServer.serverNo + "_" + PlayerManager.me.playerId;
        }
    }

    /// <summary>
    /// Each entry is a tutorial's turnID followed directly by its AppearTime as an int, so turn 12
    /// with AppearTime value 1 gives "121"; OVER_DOTA_TOTURIAL adds entries and _IsToturialPassed
    /// looks them up.
    /// </summary>
    private List<string> _battleToturilRecord;// 教学系统记录
    /// <summary>
    /// Panels hidden by _HideEnterPanels on register and shown again by _ShowEnterPanels on remove.
    /// </summary>
    private List<Panel> _enterShownPanels;

    private DotaScene _scene;
    private DotaUI _dotaUI;
    private Match _match;

    private BattleToturial _battleToturialPanel;

    public DotaMediator() : base(NAME) { }

    /// <summary>
    /// The proxy is looked up again on every access, so it may be registered after this mediator,
    /// as long as that happens before a handler uses it.
    /// </summary>
    public DotaProxy proxy
    {
        get { return Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy; }
    }

    public DotaScene scene
    {
        get { return _scene; }
    }

    public DotaUI dotaUI
    {
        get { return _dotaUI; }
    }

    public Match match
    {
        get { return _match; }
    }

    public override void OnRegister()
    {
        // 初始化数据
        _battleToturilRecord = new List<string>();

        CameraControl.instance.Change(CameraData.Type.Dota);

        _HideEnterPanels();

        _scene = GameScene.instance.dotaScene.GetComponent<DotaScene>();
        _scene.mask.gameObject.SetActive(false);

        // In the simulator no record is loaded and no panel is made ahead of time;
        // SHOW_DOTA_TOTURIAL then creates the panel when first needed.
        if (!GameConfig.ISSIMULATOR)
        {// 获取本地的战斗提示记录
            string record = PlayerPrefs.GetString(key);
            if (!string.IsNullOrEmpty(record))
            {
                // "121,32" becomes ["121","32"]; an empty or missing record leaves the empty list
                // set above.
                string[] battleToturilRecords = record.Split(new char[] { ',' });
                _battleToturilRecord = new List<string>(Array.ConvertAll(battleToturilRecords, s => s));
            }

            if (_battleToturialPanel == null)
            {
                // Fetched from the pool and deactivated so it is ready but unseen until a tutorial
                // is shown.
                _battleToturialPanel = Pool.Get("GUI_BattleToturial", Scene.Instance.uiLayer2D).GetComponent<BattleToturial>();
                _battleToturialPanel.gameObject.SetActive(false);
            }
        }

        // The events are static, so OnRemove must unsubscribe; otherwise the handlers would still
        // run after _scene is set to null and would throw.
        HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause += HeroAction_afterAnyPause;
    }

    /// <summary>
    /// Resumes the background only once no pause is active, so with overlapping pauses the effects
    /// restart after the last one ends.
    /// </summary>
    void HeroAction_afterAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (HeroAction.isAnyPausing)
            return;

        if (_scene.bg != null)
        {
            var pSs = _scene.bg.GetComponentsInChildren<ParticleSystem>();
            foreach (var pS in pSs)
            {
                // Only paused systems are resumed; systems that were stopped stay stopped.
                if (pS.isPaused)
                    pS.Play();
            }

            var anms = _scene.bg.GetComponentsInChildren<Animation>();
            foreach (var anm in anms)
            {
                anm.enabled = true;
            }

            // The true argument also gathers controllers on inactive children, so those are
            // enabled as well.
            var uVCtrls = _scene.bg.GetComponentsInChildren<UVAnimCtrl>(true);
            foreach (var uVCtrl in uVCtrls)
            {
                uVCtrl.isEnable = true;
            }
        }
    }

    /// <summary>
    /// Freezes the background's particles, legacy animations and UV controllers while a hero action
    /// pauses play.
    /// </summary>
    void HeroAction_beforeAnyPause(Hero attacker, List<Hero> targets, HeroAction action)
    {
        if (_scene.bg != null)
        {
            var pSs = _scene.bg.GetComponentsInChildren<ParticleSystem>();
            foreach (var pS in pSs)
            {
                if (pS.isPlaying)
                    pS.Pause();
            }

            var anms = _scene.bg.GetComponentsInChildren<Animation>();
            foreach (var anm in anms)
            {
                anm.enabled = false;
            }

            var uVCtrls = _scene.bg.GetComponentsInChildren<UVAnimCtrl>();
            foreach (var uVCtrl in uVCtrls)
            {
                uVCtrl.isEnable = false;
            }
        }
    }

    private void _HideEnterPanels()
    {
        // Snapshots every active fixed-depth panel except the tutorial panel, which this mediator
        // handles on its own.
        _enterShownPanels = Panel.allPanelsWithFixDepth.FindAll((p) => { return p.gameObject.activeSelf && !(p is BattleToturial); });
        // justHide is set on every panel before any of them is deactivated.
        _enterShownPanels.ForEach((p) => { p.justHide = true; });
        _enterShownPanels.ForEach((p) => { p.gameObject.SetActive(false); });
    }

    private void _ShowEnterPanels()
    {
        // Skips entries that have become null in the meantime, reactivates the rest, and then
        // clears justHide, which reverses the hide order.
        _enterShownPanels.ForEach((p) => { if (p != null) p.gameObject.SetActive(true); });
        _enterShownPanels.ForEach((p) => { if (p != null) p.justHide = false; });
        _enterShownPanels = null;
    }

    /// <summary>
    /// Unsubscribes first, then releases the match, the background and the tutorial panel, and
    /// restores the hidden panels last.
    /// </summary>
    public override void OnRemove()
    {
        _battleToturilRecord = null;

        HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
        HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
        if (_match != null)
        {
            // Match is a component on the scene object, so this removes only the component and not
            // the object.
            UnityEngine.Object.Destroy(_match);
            _match = null;
        }

        Pool.Recycle(_scene.bg);
        _scene.bg = null;
        _scene = null;

        // 如果该面板未被回收则回收
        if (_battleToturialPanel != null)
        {
            // justHide is cleared before the panel goes back to the pool.
            _battleToturialPanel.justHide = false;
            Pool.Recycle(_battleToturialPanel.gameObject);// 精灵字体问题自动消失
            _battleToturialPanel = null;
        }

        _ShowEnterPanels();
    }

    /// <summary>
    /// 清理战斗场景UI
    /// </summary>
    private void _ClearDotaSenceUI()
    {
        // Heroes are cleared in two passes, so every hero is deactivated before any of them is
        // recycled.
        ItemRewardDroper.RemoveAll();

        for (int i = Hero.allHeros.Count - 1; i >= 0; --i)
        {
            Hero.allHeros[i].gameObject.SetActive(false);
        }
        for (int i = Hero.allHeros.Count - 1; i >= 0; --i)
        {
            // The slot is set to null right after recycling, and the loop runs backwards over
            // indices.
            Pool.Recycle(Hero.allHeros[i].gameObject);
            Hero.allHeros[i] = null;
        }

        Hero.allHeros.RemoveAll(item => item == null);

        // Static list is replaced, so later lookups start with no heroes.
        Hero.allHeros = new List<Hero>();

        if (_dotaUI != null)
        {
            Pool.Recycle(_dotaUI.gameObject);
            _dotaUI = null;
        }

        if (_battleToturialPanel != null)
        {
            _battleToturialPanel.justHide = false;
            Pool.Recycle(_battleToturialPanel.gameObject);// 精灵字体问题自动消失
            _battleToturialPanel = null;
        }

        Audio.StopThree();
    }

    // 初始化英雄
    private void _InitHeroes()
    {
        // Hero i is placed at position i, so myPositions must have at least myHeroes.Count entries
        // and oppPositions at least currentOppHeroes.Count entries.
        DotaProxy dotaProxy = proxy;

        int i = 0;
        for (; i < dotaProxy.myHeroes.Count; ++i)
        {
            HeroData heroData = dotaProxy.myHeroes[i];
            GameObject heroObj = Pool.Get(heroData.tplID.ToString(), _scene.myPositions[i].position, Quaternion.identity, "HERO");

            // _CheckHero replaces a pool miss with the fallback template before GetComponent is
            // called.
            Hero hero = _CheckHero(heroObj, heroData.tplID, _scene.myPositions[i].position).GetComponent<Hero>();
            hero.baseData = heroData;
            hero.isTurnStart = true;

            _AddPropertyEffects(hero);
        }

        i = 0;
        for (; i < dotaProxy.currentOppHeroes.Count; ++i)
        {
            HeroData heroData = dotaProxy.currentOppHeroes[i];
            GameObject heroObj = Pool.Get(heroData.tplID.ToString(), _scene.oppPositions[i].position, Quaternion.identity, "HERO");
            Hero hero = _CheckHero(heroObj, heroData.tplID, _scene.oppPositions[i].position).GetComponent<Hero>();
            hero.baseData = heroData;
            hero.isTurnStart = true;
            _AddPropertyEffects(hero);
            // Opponents are turned to face the other way.
            hero.TurnFace(false);
        }
        JZLog.Log("====2======>" + Time.realtimeSinceStartup);
    }

    /// <summary>
    /// When the template is missing, logs the error and fetches template "10001"; if that also
    /// fails it logs again and returns null.
    /// </summary>
    private GameObject _CheckHero(GameObject go, int tplID, Vector3 pos)
    {
        if (go == null)
        {
            JZLog.LogError("未找到英雄 : " + tplID + ", 使用临时英雄");
            go = Pool.Get("10001", pos, Quaternion.identity, "HERO");
            if (go == null) JZLog.LogError("未找到英雄 : 10001, 无法启动游戏");
        }
        return go;
    }
    /// <summary>
    /// 添加属性效果
    /// </summary>
    /// <param name="hero"></param>
    private void _AddPropertyEffects(Hero hero)
    {
        // A hero with dynamicData.id 5 gets owner 1, so properties with owner 1 or 0 apply and
        // properties with owner 2 are skipped. Each match adds another HeroPropertyEffect
        // component.
        _match.properties.ForEach((property) =>
        {
            byte owner = hero.baseData.dynamicData.id > 0 ? (byte)1 : (byte)2;
            if (owner == property.owner || property.owner == 0)
            {
                HeroPropertyEffect effect = hero.gameObject.AddComponent<HeroPropertyEffect>();
                effect.property = (HeroProperty)property.type;
                effect.value = property.value;
            }
        });
    }

    /// <summary>
    /// Runs between opponents: surviving heroes return to their slots, opponents are spawned and
    /// isTurning is cleared.
    /// </summary>
    private void _NextOpp()
    {
        DotaProxy dotaProxy = proxy;
        int i = 0;
        for (; i < Hero.allHeros.Count; ++i)
        {
            if (Hero.allHeros[i].state != Hero.State.Dead)
            {
                // Index i is shared across Hero.allHeros, myPositions and orderEnergy, so those
                // arrays must line up with the hero list.
                Hero.allHeros[i].transform.position = _scene.myPositions[i].position;
                Hero.allHeros[i].isTurnStart = true;
                // A zero entry keeps the current energy: if orderEnergy[1] is 0, hero 1 is left
                // unchanged.
                if (dotaProxy.orderEnergy[i] != 0)
                {
                    Hero.allHeros[i].energy = dotaProxy.orderEnergy[i];
                }
            }
        }

        i = 0;
        for (; i < dotaProxy.currentOppHeroes.Count; ++i)
        {
            HeroData heroData = dotaProxy.currentOppHeroes[i];
            GameObject heroObj = Pool.Get(heroData.tplID.ToString(), _scene.oppPositions[i].position, Quaternion.identity, "HERO");

            Hero hero = _CheckHero(heroObj, heroData.tplID, _scene.oppPositions[i].position).GetComponent<Hero>();
            hero.baseData = dotaProxy.currentOppHeroes[i];

            _AddPropertyEffects(hero);

            hero.TurnFace(false);
        }

        proxy.isTurning = false;//轮数数据更新完全
    }

    private void _ChangeScene()
    {
        // A leading '-' asks for a mirrored background: "-bg" loads "bg" and then flips x to -1.
        GameObject go = Pool.Get(proxy.currentBg.TrimStart('-'), _scene.bgContainer);
        if (proxy.currentBg.Contains("-") == true)
        {
            go.transform.localScale = new Vector3(-1f, 1f, 1f);
        }

        if (proxy.currentMusic != null)
        {
            Audio.PlaySpeakerThree(proxy.currentMusic, true);
        }


        // The old background is recycled only after the new one has been fetched.
        if (_scene.bg != null)
        {
            UVAnimCtrl[] curUvs = _scene.bg.GetComponentsInChildren<UVAnimCtrl>(true);
            foreach (UVAnimCtrl uv in curUvs)
            {
                uv.isEnable = true;//防止粒子回收到对象池以后 没有关掉控制器 造成下次从对象池拿出来后 无法播放粒子效果
            }

            Pool.Recycle(_scene.bg);
        }

        // _scene.bg is replaced only when the pool returned an object.
        if (go != null)
        {
            _scene.bg = go;
        }

        // Needs _dotaUI, which is why DOTA_INIT creates the UI before calling this.
        _dotaUI.ShowHeroBar();
        _dotaUI.SetTurnCount();
    }

    public override IList<string> ListNotificationInterests()
    {
        List<string> list = new List<string>();
        list.Add(DotaNotes.DOTA_INIT);
        list.Add(DotaNotes.DOTA_NEXT_OPP);
        list.Add(DotaNotes.DOTA_REPLAY_OVER);
        list.Add(DotaNotes.DOTA_GOON_TIP);
        list.Add(DotaNotes.DOTA_UPDATE_PICKUP);
        list.Add(DotaNotes.DOTA_CLEAR_UI);
        list.Add(DotaNotes.DOTA_SET_ENERGY_AND_BLOOD_DISABLE);
        list.Add(DotaNotes.DOTA_HIDE_NO_NEED_COMPONENT);
        list.Add(DotaNotes.DOTA_PICK_ALL);

        list.Add(DotaNotes.SHOW_DOTA_TOTURIAL);
        list.Add(DotaNotes.HIDE_DOTA_TOTURIAL);
        list.Add(DotaNotes.OVER_DOTA_TOTURIAL);

        list.Add(DotaNotes.DOTA_HIDE_HERO_PHOTO);
        list.Add(DotaNotes.DOTA_SHOW_HERO_PHOTO);

        return list;
    }

    public override void HandleNotification(INotification notification)
    {
        GameObject go;
        MutualDotaData data;
        switch (notification.Name)
        {
            // Match is created before _InitHeroes because _AddPropertyEffects reads
            // _match.properties, and the UI is created before _ChangeScene, which uses it.
            case DotaNotes.DOTA_INIT:
                _match = _scene.gameObject.AddComponent<Match>();
                _match.Init();
                go = Pool.Get("GUI_DotaUI", Scene.Instance.uiLayer2D);
                _dotaUI = go.GetComponent<DotaUI>();
                _InitHeroes();
                _dotaUI.InitHeroes();
                _dotaUI.ResetCountdown();
                _dotaUI.SetTurnCount();
                _ChangeScene();
                if (proxy.data.type == DotaType.Replay && proxy.data.replayData.type == 99)//教学战斗
                {
                    // Body is {ToturialType.Learn_fight, 0}.
                    SendNotification(GuideNotes.SHOW_TOTURIAL, new object[] { ToturialType.Learn_fight, 0 });
                }
                break;
            // The fade takes 0.2 s in and 0.2 s out. At the 0.2 s mark the background, energy and
            // countdown change; _NextOpp runs at 0.4 s.
            case DotaNotes.DOTA_NEXT_OPP:// 切换场景结构最好是先渐变遮罩 然后删除为之前的场景 在加载下一场景
                AutoFade.FadeInOut(0.2f, 0.2f, Color.black);
                JZWLEngine.JZWLBaseEngine.instance.DoAfter(0.2f, _ChangeScene);
                JZWLEngine.JZWLBaseEngine.instance.DoAfter(0.2f, _dotaUI.TurnOverEnergyAndEnergyChange);
                JZWLEngine.JZWLBaseEngine.instance.DoAfter(0.4f, _NextOpp);
                JZWLEngine.JZWLBaseEngine.instance.DoAfter(0.2f, _dotaUI.ResetCountdown);
                break;
            case DotaNotes.DOTA_REPLAY_OVER:
                // Ordinary replays show the summary page. Type 99 clears the UI and leaves the
                // battle.
                if (proxy.data.replayData.type != 99)
                {
                    SendNotification(ChatNotes.SHOW_REPLAY_END, proxy.data);	// 显示战斗总结页面
                }
                else
                {
                    _ClearDotaSenceUI();
                    // If battle is the main module the game moves to the town. Otherwise battle
                    // was an added module, so it is removed and EXTERNAL_EXIT_DOTA is sent with
                    // {data, false}.
                    if (ModuleManager.instance.currentModule is DotaModule)
                        ModuleManager.instance.GotoModule(typeof(TownModule));
                    else
                    {
                        // proxy.data is copied to a local before the module is removed.
                        data = proxy.data;
                        ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
                        SendNotification(DotaNotes.EXTERNAL_EXIT_DOTA, new object[] { data, false });
                    }
                }
                break;
            case DotaNotes.DOTA_GOON_TIP:
                AppearTime appearTime;
                // Order 0 gives FirstTurnEnd, order 1 gives SecondTurnEnd, and any other order
                // gives FirstTurnStart. The result goes to SHOW_DOTA_TOTURIAL, which this mediator
                // handles itself.
                switch (proxy.order)
                {
                    case 0:
                        appearTime = AppearTime.FirstTurnEnd;
                        break;
                    case 1:
                        appearTime = AppearTime.SecondTurnEnd;
                        break;
                    default:
                        appearTime = AppearTime.FirstTurnStart;
                        break;
                }
                object[] paras = new object[] { appearTime, 1 };
                SendNotification(DotaNotes.SHOW_DOTA_TOTURIAL, paras);
                _dotaUI.PickAll();
                break;
            case DotaNotes.DOTA_UPDATE_PICKUP:
                // Body must be a PickUpType; only Goods and Gold add a light circle, but every
                // type refreshes the pickup count.
                switch ((PickUpType)notification.Body)
                {
                    case PickUpType.Goods:
                        Pool.Get("GUI_LightCircle", dotaUI.itemCountPos);
                        break;
                    case PickUpType.Gold:
                        Pool.Get("GUI_LightCircle", dotaUI.coinCountPos);
                        break;
                }
                _dotaUI.UpdatePickup();
                break;
            case DotaNotes.DOTA_CLEAR_UI:
                _ClearDotaSenceUI();
                break;
            case DotaNotes.DOTA_SET_ENERGY_AND_BLOOD_DISABLE:
                _dotaUI.HideHeroBar();
                break;
            case DotaNotes.DOTA_PICK_ALL:
                ItemRewardDroper.PickUpAll();
                break;
            case DotaNotes.DOTA_HIDE_NO_NEED_COMPONENT:
                _dotaUI.ShowNoNeedComponent(false);
                break;
            case DotaNotes.DOTA_HIDE_HERO_PHOTO:
                if (_dotaUI != null) _dotaUI.SetHeroPhoto(false);
                break;
            case DotaNotes.DOTA_SHOW_HERO_PHOTO:
                if (_dotaUI != null) _dotaUI.SetHeroPhoto(true);
                break;
            case DotaNotes.SHOW_DOTA_TOTURIAL:
                // Created here when missing, as in the simulator or after OVER_DOTA_TOTURIAL has
                // recycled it.
                if (_battleToturialPanel == null)
                {
                    _battleToturialPanel = Pool.Get("GUI_BattleToturial", Scene.Instance.uiLayer2D).GetComponent<BattleToturial>();
                }

                // Body is {AppearTime, int}. The panel is shown only when GetToturialData finds
                // data for this battle id, and is hidden otherwise.
                object[] paraCs = notification.Body as object[];
                if (_battleToturialPanel.GetToturialData(proxy.data.id, (AppearTime)paraCs[0], (int)paraCs[1]) != null)//且ID满足
                {
                    _battleToturialPanel.gameObject.SetActive(true);
                    _battleToturialPanel.Show(proxy.data.id, (AppearTime)paraCs[0], (int)paraCs[1]);
                }
                else
                {
                    _battleToturialPanel.gameObject.SetActive(false);
                }
                break;
            case DotaNotes.HIDE_DOTA_TOTURIAL:
                if (_battleToturialPanel != null && _battleToturialPanel.gameObject.activeSelf)
                {
                    _battleToturialPanel.gameObject.SetActive(false);
                }
                break;
            case DotaNotes.OVER_DOTA_TOTURIAL:
                // Needs the panel and its CurrentData. The key uses the same concatenation as
                // _IsToturialPassed.
                _battleToturilRecord.Add(_battleToturialPanel.CurrentData.turnID.ToString() + ((int)_battleToturialPanel.CurrentData.appearTime).ToString());

                // The record is joined with commas, the reverse of the split in OnRegister, so
                // ["121","32"] gives "121,32". This code hands the string and key to the proxy
                // instead of writing PlayerPrefs itself.
                StringBuilder records = new StringBuilder();
                for (int i = 0; i < _battleToturilRecord.Count; ++i)
                {
                    records.Append(_battleToturilRecord[i]);
                    if (i != _battleToturilRecord.Count - 1)
                    {
                        records.Append(",");
                    }
                }
                proxy.battleRecord = records.ToString();
                proxy.battleRecordKey = key;

                // After the panel is recycled, the next SHOW_DOTA_TOTURIAL fetches a fresh one.
                Pool.Recycle(_battleToturialPanel.gameObject);
                _battleToturialPanel = null;
                break;
            default:
                break;
        }
    }
    private bool _IsToturialPassed(int turnId, AppearTime appearTime)
    {
        return _battleToturilRecord.Contains(turnId.ToString() + ((int)appearTime).ToString());
    }

    /// <summary>
    /// Public entry point used by DotaModule.IsToturialPassed.
    /// </summary>
    public bool IsToturialPassed(int turnId, AppearTime appearTime)
    {
        return _IsToturialPassed(turnId, appearTime);
    }
}
