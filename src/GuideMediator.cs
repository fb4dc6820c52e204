/*
 * Tracks which guide types the player has completed and drives the guide panel. On registration it
 * asks the server for progress. The reply fills _overToturials once, marks some closing types
 * complete for players who stopped partway, and then either goes to the town or starts the
 * scripted first fight. SHOW, HIDE and OVER notifications open a step, hide the panel, or record
 * completion. Each new completion is sent to the server, and a reply with code 0 writes the list
 * to PlayerPrefs; skipping all guides marks every type complete at once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JZWLEngine;
using JZWLEngine.Managers;
using JZWLEngine.Net;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;

public class GuideMediator : Mediator
{
    public new static string NAME = "GuideMediator";

    /// <summary>
    /// Name of the replay asset loaded for the scripted first fight.
    /// </summary>
    public const string LEARN_FIGHT_DATA = "learn_fight_toturial";

    // toturial的存档KEY(使用玩家id来解决一个人登录多个账号的问题)
    public const string KEY_PREFIX = "ZSZB_TOTURIAL_";
    private string key { get { return KEY_PREFIX + AccountManager.instance.gameServer.serverNo + "_" + PlayerManager.me.playerId; } }

    private Alert _alert;    
    private Toturial _toturial;
    /// <summary>
    /// Step counter for the scripted fight guide. It is -1 before progress loads and reset to 0
    /// when the fight starts, then incremented on each qualifying SHOW notification, so the first
    /// such notification shows step 1.
    /// </summary>
    private int _learnFightStep = -1;

    // 已经过向导类型
    private List<ToturialType> _overToturials;
    // 可以重复执行的向导类型
    private List<ToturialType> _canRepeatToturials;
    /// <summary>
    /// Comma-separated list built by the skip-all path; the cover reply handler saves it locally
    /// again.
    /// </summary>
    private string _over = string.Empty;

    public GuideMediator() : base(NAME) { }

    /// <summary>监听网络发来的剧情数据以更新本地</summary>
    public override void OnRegister()
    {
        // Progress is written to PlayerPrefs only after the server answers with error code 0, in
        // these two reply handlers.
        ProtocolManager.AddListener<PtAction>(33002, _OnUpdateToturialProcessComplete);
        ProtocolManager.AddListener<PtAction>(33003, _OnUpdateToturialProcessCover);
        ProtocolManager.AddListener<PtAction<Get_toturial_processDown>>(33001, _OnUpdateGuild);
        // 设置那些每次都可以重新开启的剧情
        _canRepeatToturials = new List<ToturialType>()
        {
            ToturialType.Lottery_1,
            ToturialType.Lottery_2,
            ToturialType.Copy_fight_entry,
            ToturialType.Copy_fight_entry_0,
            ToturialType.Copy_fight_entry_1,
            ToturialType.Copy_fight_entry_2,
            ToturialType.Copy_fight_entry_3
        };

        // 请求可玩之后再说向导的事
        ProtocolManager.Send(33001);
    }

    private void _OnUpdateToturialProcessCover(int errCode)
    {
        if (errCode == 0)
        {
            PlayerPrefs.SetString(key, _over);
            PlayerPrefs.Save();
        }
    }

    private void _OnUpdateToturialProcessComplete(int errCode)
    {
        if (errCode == 0)
        {
            // Saves the completed types as their integer values joined by commas; types with
            // values 1, 3 and 7 give "1,3,7".
            var over = string.Join(",", _overToturials.ConvertAll(t => ((int)t).ToString()).ToArray());
            PlayerPrefs.SetString(key, over);
            PlayerPrefs.Save();
        }
    }

    /// <summary>根据向导更新本地数据，然后按需打开向导</summary>
    private void _OnUpdateGuild(int errCode, Get_toturial_processDown down = null)
    {
        if (errCode == 0)
        {
            // 单独响应一次
            if (_overToturials == null || _overToturials.Count < 1)
            {
                // Only runs while the list is empty, so a later reply is ignored once progress has
                // entries.
                _overToturials = new List<ToturialType>(Array.ConvertAll(down.process, id => (ToturialType)id));
                // GuideModule.IsToturialPassed reaches this mediator through the facade, so these
                // checks see the list just built. Each check records the closing types (and sends
                // them to the server) when an opening type is recorded but its closing type is
                // not.
                if (GuideModule.IsToturialPassed(ToturialType.Learn_fight) && !GuideModule.IsToturialPassed(ToturialType.Lottery_1))    // 这里是为了兼容学完战斗但是又没完成学习抽奖向导而设置的
                {
                    _UpdateToturialProgress(ToturialType.Fight_End);
                }
                if (GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry) && !GuideModule.IsToturialPassed(ToturialType.Lottery_2))
                {
                    _UpdateToturialProgress(ToturialType.Copy_fight_entry_end);
                    _UpdateToturialProgress(ToturialType.Copy_fight_enery_exit);
                }
                if (GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_0) && !GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_0_end)) {
                    _UpdateToturialProgress(ToturialType.Copy_fight_entry_0_end);
                }
                if (GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_1) && !GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_1_end)) {
                    _UpdateToturialProgress(ToturialType.Copy_fight_entry_1_end);
                }
                if (GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_2) && !GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_2_end)) {
                    _UpdateToturialProgress(ToturialType.Copy_fight_entry_2_end);
                }
                if (GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_3) && !GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_3_end)) {
                    _UpdateToturialProgress(ToturialType.Copy_fight_entry_3_end);
                }
                if (GuideModule.IsToturialPassed(ToturialType.First_Hero_Advance) && !GuideModule.IsToturialPassed(ToturialType.First_Advance_Complete)) {
                    _UpdateToturialProgress(ToturialType.First_Advance_Complete);
                    _UpdateToturialProgress(ToturialType.Learn_Equip_1_End);
                }

                // The next screen is chosen only after the additions above, so they count toward
                // the all-done check.
                _ShowToturial();
            }
        }
    }

    public override void OnRemove()
    {
        // Returns the panel to the pool and drops the reference, so a later show takes a new one
        // from the pool.
        if (_toturial != null)
        {
            Pool.Recycle(_toturial.gameObject);
            _toturial = null;
        }
        ProtocolManager.RemoveListener<PtAction<Get_toturial_processDown>>(33001, _OnUpdateGuild);
        ProtocolManager.RemoveListener<PtAction>(33002, _OnUpdateToturialProcessComplete);
        ProtocolManager.RemoveListener<PtAction>(33003, _OnUpdateToturialProcessCover);
    }

    public override IList<string> ListNotificationInterests()
    {
        return new List<string>
        {
            GuideNotes.SHOW_TOTURIAL,
            GuideNotes.HIDE_TOTURIAL,
            GuideNotes.OVER_TOTURIAL
        };
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            // Body：toturialType 或 object[2] = { [0] = toturialType, [1] = step }
            case GuideNotes.SHOW_TOTURIAL:
                if (notification.Body is ToturialType)
                {
                    // For this type value the sender gives no step: the mediator's own counter is
                    // advanced and used. Nothing happens once Learn_fight is passed.
                    if ((int)notification.Body == 1001)
                    {
                        if (!_IsToturialPassed(ToturialType.Learn_fight))
                        {
                            _learnFightStep++;
                            _ShowToturial((ToturialType)notification.Body, _learnFightStep);
                        }
                    }
                    else
                    {
                        _ShowToturial((ToturialType)notification.Body);
                    }
                }
                else if (notification.Body is object[])
                {
                    var args = notification.Body as object[];
                    // Array bodies carry the type at index 0 and the step at index 1, and bypass
                    // the counter.
                    _ShowToturial((ToturialType)args[0], (int)args[1]);
                }
                break;
            case GuideNotes.HIDE_TOTURIAL:
                if (_toturial != null)
                {
                    if (_toturial.gameObject.activeSelf)
                    {
                        _toturial.gameObject.SetActive(false);
                    }
                }
                break;
            // Body: toturialType
            case GuideNotes.OVER_TOTURIAL:
                // With a type in the body, only that type is recorded. With a null body, a
                // confirmation alert opens, and confirming it skips every guide through the
                // parameterless _UpdateToturialProgress.
                if (notification.Body != null)
                {
                    _UpdateToturialProgress((ToturialType)notification.Body);
                }
                else
                {
                    // The _alert check keeps a second skip request from opening another alert; the
                    // close callback clears the field.
                    if (_alert == null)
                    {
                        _alert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>();
                        _alert.SetAlertInfo(OTManager.Get("toturial_pass"), this._UpdateToturialProgress, () => _alert = null);
                    }
                }
                break;
        }
    }

    /// <summary>打开向导</summary>
    /// <param name="type">向导类型</param>
    /// <param name="step">大于0则从给定的步骤开始</param>
    private void _ShowToturial(ToturialType type, int step = 0)
    {
        // Passed types return early unless they are listed as repeatable; the panel is hidden but
        // kept.
        if (_IsToturialPassed(type) && !_canRepeatToturials.Contains(type))
        {
            if (_toturial != null) _toturial.gameObject.SetActive(false);
            return;
        }

        if (_toturial == null)
        {
            var obj = Pool.Get("GUI_Toturial", Scene.Instance.uiLayer2D);
            _toturial = obj.GetComponent<Toturial>();
        }

        // The adjustments below write new mask and hand positions into this entry object, computed
        // from the current positions of controls on other panels.
        var data = _toturial.GetToturialData(type, step);
        if (type == ToturialType.Learn_Equip ||
            type == ToturialType.Learn_Skill_LevelUp ||
            type == ToturialType.Learn_Equip_0 ||
            type == ToturialType.Learn_Equip_1 ||
            type == ToturialType.Get_New_Hero ||
            type == ToturialType.First_Hero_Advance)
        // 微调更多剧情的显示
        {
            if (step == 1)
            {
                _AdjustPositionUp(data);
            }

            if (step == 2)
            {
                _AdjustPositionDown(data);
            }
        }

        if (type == ToturialType.Learn_Exchange_Coin)
        {
            if (step == 1)
            {
                _AdjustPositionUp(data);
            }
            if (step == 2)
            {
                _AdjustPositionExchangeCoin(data);
            }
        }

        if (type == ToturialType.Copy_fight_enery_exit && step == 1)
        {
            _AdjustPositionUpBattlePanel(data);
        }

        if (type == ToturialType.Lottery_1 && step == 4)
        {
            _AdjustPositionUp0(data);
        }

        if (type == ToturialType.Lottery_2 && step == 4)
        {
            _AdjustPositionUp0(data);
        }

        // A missing entry for the step hides the panel instead of showing it.
        if (data != null)
        {
            if (!_toturial.gameObject.activeSelf)
            {
                _toturial.gameObject.SetActive(true);
            }

            _toturial.Show(type, step);
        }
        else if (_toturial.gameObject.activeSelf)
        {
            _toturial.gameObject.SetActive(false);
        }
    }
    private void _AdjustPositionExchangeCoin(ToturialData toturialData)
    {
        UIUtil.GetPanel<TownUI>().goRight.GetComponent<UIAnchor>().UIAnchorStart();
        Vector3 anchorPos = UIUtil.GetPanel<TownUI>().goRight.gameObject.transform.localPosition;
        // With goRight at (300, 200, 0), the mask goes to (241.11, -117.2, 0), and the hand, 12.1
        // right and 41.3 down from it, goes to (253.21, -158.5, 0).
        toturialData.maskPosition = new Vector3(anchorPos.x - 58.89f, anchorPos.y - 317.20f, anchorPos.z);
        toturialData.handPosition = new Vector3(toturialData.maskPosition.x + 12.1f, toturialData.maskPosition.y - 41.3f, toturialData.maskPosition.z);
    }

    private void _AdjustPositionUpBattlePanel(ToturialData toturialData)
    {
        // The mask sits 3 right and 2 up from the battle panel's close button; the hand keeps the
        // same offset from the mask as in _AdjustPositionUp.
        Vector3 anchorPos = UIUtil.GetPanel<BattlePanel>().btnClose.gameObject.transform.localPosition;
        toturialData.maskPosition = new Vector3(anchorPos.x + 3, anchorPos.y + 2, anchorPos.z);
        toturialData.handPosition = new Vector3(toturialData.maskPosition.x + 12.1f, toturialData.maskPosition.y - 41.3f, toturialData.maskPosition.z);
    }

    private void _AdjustPositionUp(ToturialData toturialData)
    {
        UIUtil.GetPanel<TownUI>().goRight.GetComponent<UIAnchor>().UIAnchorStart();
        Vector3 anchorPos = UIUtil.GetPanel<TownUI>().goRight.gameObject.transform.localPosition;
        toturialData.maskPosition = new Vector3(anchorPos.x - 54.1343f, anchorPos.y - 50.5f, anchorPos.z);
        toturialData.handPosition = new Vector3(toturialData.maskPosition.x + 12.1f, toturialData.maskPosition.y - 41.3f, toturialData.maskPosition.z);
    }

    private void _AdjustPositionDown(ToturialData toturialData)
    {
        UIUtil.GetPanel<TownUI>().goRight.GetComponent<UIAnchor>().UIAnchorStart();
        Vector3 anchorPos = UIUtil.GetPanel<TownUI>().goRight.gameObject.transform.localPosition;
        toturialData.maskPosition = new Vector3(anchorPos.x - 56.35f, anchorPos.y - 143.8f, anchorPos.z);
        toturialData.handPosition = new Vector3(toturialData.maskPosition.x + 6.8f, toturialData.maskPosition.y - 34.9f, toturialData.maskPosition.z);
    }

    private void _AdjustPositionUp0(ToturialData toturialData)
    {
        Vector3 anchorPos = UIUtil.GetPanel<LotteryPanel>().btnClose.gameObject.transform.localPosition;
        toturialData.maskPosition = new Vector3(anchorPos.x + 5.44f, anchorPos.y - 43.5f, anchorPos.z);
        toturialData.handPosition = new Vector3(toturialData.maskPosition.x + 28.9f, toturialData.maskPosition.y - 32f, toturialData.maskPosition.z);
    }

    private void _ShowToturial()
    {
        // Compares the enum name count minus one with the completed count. With 40 names, 39
        // completed types count as everything done, which goes to town and removes the guide
        // module.
        if (Enum.GetNames(typeof(ToturialType)).GetLength(0) - 1 <= _overToturials.Count)
        {
            ModuleManager.instance.GotoModule(typeof(TownModule));
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        }
        else
        {
            // Otherwise the player goes to town if the scripted fight is passed. If not, the fight
            // replay starts and the step counter is set to 0.
            if (_IsToturialPassed(ToturialType.Learn_fight))
            {
                ModuleManager.instance.GotoModule(typeof(TownModule));
            }
            else
            {
                _EnterLearnFight();
                _learnFightStep = 0;
            }
        }
    }

    public bool IsToturialPassed(ToturialType type)
    {
        return _IsToturialPassed(type);
    }

    private bool _IsToturialPassed(ToturialType type)
    {
        return _overToturials.Contains(type);
    }

    private void _UpdateToturialProgress(ToturialType type)
    {
        // Duplicates are neither added nor re-sent to the server, but the all-done check still
        // runs every time.
        if (!_overToturials.Contains(type))
        {
            _overToturials.Add(type);
            ProtocolManager.Send(33002, new Complete_toturialUp { process = (int)type });
        }
        if (Enum.GetNames(typeof(ToturialType)).GetLength(0) - 1 <= _overToturials.Count)
        {
            ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
        }
    }

    private void _UpdateToturialProgress()
    {
        // Skip-all path: collects every enum value as an int and drops 9999. It saves that list
        // locally, sends it to the server as a cover message, then hides the panel, resumes time
        // and removes the guide module.
        var all = Enum.GetValues(typeof(ToturialType));
        var values = new List<int>();
        foreach (var at in all)
        {
            values.Add(Convert.ToInt32(Enum.Parse(typeof(ToturialType), at.ToString())));
        }
        values.Remove(9999);

        // Stored here at once, and again by the cover reply handler when the server returns 0.
        _over = string.Join(",", values.ConvertAll(t => t.ToString()).ToArray());
        PlayerPrefs.SetString(key, _over);
        PlayerPrefs.Save();

        var msg = new Cover_toturialUp { process = values.ToArray() };
        ProtocolManager.Send(33003, msg);

        if (_toturial != null)
        {
            _toturial.justHide = false;
            if (_toturial.gameObject.activeSelf)
            {
                _toturial.gameObject.SetActive(false);
            }
            _toturial.SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION98);
        }
        // Restores normal time, which battle steps set to zero while they are shown.
        Time.timeScale = 1;
        ModuleManager.instance.RemoveAdditionalModule(typeof(GuideModule));
    }

    private void _EnterLearnFight()
    {
        var replayFile = Resourcer.Get<TextAsset>("OTHER", LEARN_FIGHT_DATA);
        var replayData = DotaProxy.BuildReplayMutualDotaData(replayFile.bytes, false);
        // The module switch waits until LoadFlightHero invokes the callback, and passes the same
        // replay data to the fight module.
        VersionHelper.instance.LoadFlightHero(replayData, () => ModuleManager.instance.GotoModule(typeof(DotaModule), replayData));       
    }
}
