/*
 * Chat window with a world channel and a guild channel, plus a guild-fight countdown banner.
 * Opening (_Init) restores the saved layout, slides the content in and blocks touch until
 * _OpenFinish has waited out the slide, fetched the current channel through ChatProxy and
 * re-enabled input. ChatProxy holds the channel type and the last speak time, so both the channel
 * and the send cooldown carry over when the panel is closed and reopened. Sending passes level,
 * free-send and cooldown checks before ChatProxy.SendNews. UpdateNews redraws the list when the
 * mediator relays new messages, and _Dispose removes every listener added in _Init and runs the
 * close callback.
 */
using System;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 对话面板
/// </summary>

public class ChatPanel : Panel
{
    #region EXPORT_UNITY_FIELD

    /// <summary>
    /// Seconds between messages; SpeakSpacing counts iCooldownTime up to this value before
    /// bCanSpeak is set back to true.
    /// </summary>
    private const int SPEAK_SPACING = 10;

    /// <summary>
    /// Free-send count assumed when the channel has no messages; otherwise iSendNum is taken from
    /// ChatManager.ChatTimes.
    /// </summary>
    private const int MAX_SEND_NUM = 10;
    /// <summary>
    /// Extra input width in the guild channel, where the show group is hidden. Example: a base
    /// width of 300 gives an input of 380 and a background of 400.
    /// </summary>
    private const int ADD_INPUT_WIDTH = 80;

    

    private const int MAX_CHAT_NUM = 30;


    public PhalanxTeam ph;
    public UIInput uiInput;
    public UISprite Bg;
    public UISprite inputbg;
    public UISprite spCloseBg;
    public UIButton send;
    public UIButton world;
    public UIButton guild;
    public UIButton close;
    public UILabel inputlable;
    public UILabel inputChat;
    public UILabel Num;
    public GameObject show;
    public GameObject buyshow;
    
    public GameObject obgMovePanel;
    public UIScrollView scroll;
    public Vector3 vec3MoveOffset;
    public BoxCollider inputBoxCollider;
    public UILabel topHintLabel;//联盟战提示文字label

    /// <summary>
    /// Added to each item's y in UpdateNews, so consecutive message bubbles overlap by this many
    /// units.
    /// </summary>
    public float fSpeakOffset = 4f;

    #endregion//End EXPORT_UNITY_FIELD

    #region G_S

    private ChatProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        }
    }

    public PlayerProxy playerProxy
    {
        get { return Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy; }
    }

    #endregion//End G_S

    private int type = 2;

    /// <summary>
    /// Remaining free world sends, refreshed in UpdateNews; at zero or below, sending first asks to
    /// spend 5 diamonds.
    /// </summary>
    private int iSendNum = MAX_SEND_NUM;
    private bool bCanSpeak = true;

    private Vector3 vec3InitPosition;
    private bool bResetPosition;
    /// <summary>
    /// Seconds already counted in the current cooldown.
    /// </summary>
    private int iCooldownTime = SPEAK_SPACING;
    /// <summary>
    /// Base input width, captured on the first _Init; both channel layouts are computed from it.
    /// </summary>
    private int _iInputlableWidth;
    /// <summary>
    /// Slide duration set by OnClickMove and waited out by _OpenFinish.
    /// </summary>
    private float _fOpenDelayTime;
    /// <summary>
    /// False while the panel is still opening; _Dispose uses it to re-enable touch if the panel
    /// closes early.
    /// </summary>
    private bool _bOpenFinish;

    /// <summary>
    /// The countdown coroutine runs only for guild members; _Dispose stops it.
    /// </summary>
    protected void OnEnable()
    {
        base.OnEnable();
        if (GuildManager.instance.IsHaveGuild)
        {
            StartCoroutine("_UpdateTime");
        }
    }

    protected override void _Init()
    {
        // If the player is removed from the guild, _OnBeRemoved switches the panel to the world
        // channel.
        EventManager.instance.AddEventListener<System.Action>(GuildManager.instance, GuildManager.GUILD_BE_REMOVED, _OnBeRemoved);
        ProtocolManager.instance.AddProtocolListent<PtAction<GuildFightStatusDown>>(30042,_OnGuildFightInfo);
        // The 30042 listener is added on the line above, before _ShowHint sends the request, so
        // the reply is not missed.
        _ShowHint();
        Pool.GetComponent<UIEventListener>(send).onClick += _OnClickSend;
        Pool.GetComponent<UIEventListener>(world).onClick += _OnClickWorld;
        Pool.GetComponent<UIEventListener>(guild).onClick += _OnClickGuild;      
        Pool.GetComponent<UIEventListener>(close).onClick += _OnClickClose;    
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;    
        

        // The first opening records the position and the base input width. Later openings put the
        // position back, so the layouts of both channels are computed from the original width and
        // never from a widened one.
        if (bResetPosition)
        {
            transform.localPosition = vec3InitPosition;
        }
        else
        {
            _iInputlableWidth = inputlable.width;
            vec3InitPosition = transform.localPosition;
            bResetPosition = true;
        }
        // The content starts at zero and tweens to vec3MoveOffset. This call also sets
        // _fOpenDelayTime, so it has to run before _OpenFinish starts; from zero the delay is |0 -
        // x| / x * 0.2 = 0.2 seconds.
        obgMovePanel.transform.localPosition = Vector3.zero;
        MovePanel(true);


        DisableTouch();
        _bOpenFinish = false;
        // Stopping first makes sure only one pending _OpenFinish is running.
        StopCoroutine("_OpenFinish");
        StartCoroutine("_OpenFinish");
        

        // The list stays empty until channel data arrives.
        ph.Reset(0, 1, 0);

        // The layout follows the channel stored on the proxy: 2 is the world channel, anything
        // else the guild channel.
        if (proxy.type == 2)
        {
            show.SetActive(true);
            inputlable.width = _iInputlableWidth;
            inputbg.width = _iInputlableWidth + 20;
            inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
            world.isEnabled = false;
            guild.isEnabled = true;
        }
        else
        {
            show.SetActive(false);
            inputlable.width = _iInputlableWidth + ADD_INPUT_WIDTH;
            inputbg.width = _iInputlableWidth + ADD_INPUT_WIDTH + 20;
            inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
            world.isEnabled = true;
            guild.isEnabled = false;
        }

        // The cooldown lives on the proxy, so reopening the panel keeps it running. For example, 3
        // seconds after sending, ResetSpeak(3) waits the remaining 7 seconds.
        int tmpSpeakInterval = (int)TimeManager.instance.GetTimeInterval(proxy.iLastSpeakTime);

        // Once SPEAK_SPACING seconds or more have passed, speaking is allowed at once.
        if (tmpSpeakInterval < SPEAK_SPACING)
        {
            ResetSpeak(tmpSpeakInterval);
        }
        else
        {
            bCanSpeak = true;
        }
    }

    private void _OnBeRemoved()
    {
        _OnClickWorld(gameObject);
    }



    /// <summary>
    /// Waits for the slide-in to end, then requests the proxy's current channel and re-enables
    /// touch.
    /// </summary>
    IEnumerator _OpenFinish()
    {
        yield return new WaitForSeconds(_fOpenDelayTime);
        if (proxy.type == 2)
        {
            proxy.GetWorldData();
        }
        else
        {
            proxy.GetGuildData();
        }
        EnableTouch();
        _bOpenFinish = true;
    }

    /// <summary>
    /// Ordinary text is sent only while the cooldown is off. Empty text sends nothing. The world
    /// channel also checks the player's level and the free sends left; the guild channel sends
    /// directly. Text starting with "gm" skips the cooldown check, and when serverMode is 0 it also
    /// skips the level check and does not start a cooldown.
    /// </summary>
    private void _OnClickSend(GameObject go)
    {
        if (inputlable.text != null && bCanSpeak && !inputlable.text.StartsWith("gm"))
        {
            if (string.IsNullOrEmpty(inputlable.text))
            {
                return;
            }
            if (proxy.type == 2) //世界聊天
            {
                if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel) //世界聊天开放等级不足
                {
                    Hint.Show(OTManager.Get("chat_level_no_enough",new string[]{PlayerManager.instance.worldChatLevel.ToString()}));
                    return;
                }
                // With the free sends used up, a confirm alert offers a send for 5 diamonds. The
                // balance is checked again inside the callback, and the return keeps the plain
                // send below from running.
                if (iSendNum <= 0)
                {
                    GameObject obj = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D);
                    obj.GetComponent<Alert>().SetAlertInfo(OTManager.Get("chat_whether_user_diamond", new string[] { "5" }), () =>
                    {
                        if (PlayerManager.me.playerDiamond < 5)
                        {
                            Alert alert = Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>();
                            alert.ShowDiamondNotEnough(string.Empty); 
                        }
                        else
                        {
                            proxy.SendNews(1, inputlable.text);
                            uiInput.value = string.Empty;
                            ResetSpeak();
                        }
                    });
                    return;
                }
            }

            // Reached by guild sends and by world sends with free sends left; each send restarts
            // the cooldown.
            proxy.SendNews(1, inputlable.text);
            uiInput.value = string.Empty;
            ResetSpeak();
        }
        else if (inputlable.text.StartsWith("gm")) //gm 命令以gm开头
        {
            if (playerProxy.serverMode == 0)
            {
                proxy.SendNews(1, inputlable.text);
                uiInput.value = string.Empty; 
            }
            else 
            {


                if (PlayerManager.me.playerLevel < PlayerManager.instance.worldChatLevel) //世界聊天开放等级不足
                {
                    Hint.Show(OTManager.Get("chat_level_no_enough", new string[] { PlayerManager.instance.worldChatLevel.ToString() }));
                    return;
                }

                proxy.SendNews(1, inputlable.text);
                uiInput.value = string.Empty;
                ResetSpeak();
            }
           
        }
        else
        {
            // Reached while the cooldown is still running.
            Hint.Show(OTManager.Get("chat_cooldown"));//冷却时间未到
        }
    }

    /// <summary>
    /// Counts one second per step. Example: started with iCooldownTime 3, it waits 7 seconds before
    /// bCanSpeak becomes true.
    /// </summary>
    IEnumerator SpeakSpacing()
    {
        while (iCooldownTime < SPEAK_SPACING)
        {
            iCooldownTime++;
            yield return new WaitForSeconds(1);
        }
        bCanSpeak = true;
    }

    /// <summary>
    /// iLastSpeakTime is set spacingTime earlier than the moment of the call, so the interval _Init
    /// computes on reopening continues from the original send. Stopping before starting keeps a
    /// single counter running.
    /// </summary>
    private void ResetSpeak(int spacingTime = 0)
    {
        bCanSpeak = false;
        proxy.iLastSpeakTime = (int)TimeManager.instance.GetTimeInterval(0) - spacingTime;
        iCooldownTime = spacingTime;
        StopCoroutine("SpeakSpacing");
        StartCoroutine("SpeakSpacing");
    }
    /// <summary>
    /// Non-members get a hint and stay on the current channel. GetGuildData also sets proxy.type to
    /// 1, so later sends and reopenings use the guild channel.
    /// </summary>
    private void _OnClickGuild(GameObject go)
    {

        if (!GuildManager.instance.isHaveGuild)
        {
            Hint.Show(OTManager.Get("chat_not_join_guild_notice"), 110);
            return;
        }
        show.SetActive(false);
        inputlable.width = _iInputlableWidth + ADD_INPUT_WIDTH;
        inputbg.width = _iInputlableWidth + ADD_INPUT_WIDTH + 20;
        inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
        world.isEnabled = true;
        guild.isEnabled = false;
        proxy.GetGuildData();
    }

    /// <summary>
    /// Has no membership check; _OnBeRemoved also uses it to leave the guild channel.
    /// </summary>
    private void _OnClickWorld(GameObject go)
    {
        show.SetActive(true);
        inputlable.width = _iInputlableWidth;
        inputbg.width = _iInputlableWidth + 20;
        inputBoxCollider.size = new Vector3(inputbg.width, inputBoxCollider.size.y);
        guild.isEnabled = true;
        world.isEnabled = false;
        proxy.GetWorldData();
    }

    private void _OnClickClose(GameObject go)
    {
       // Sends 28005 with no body, then asks the mediator to hide the panel.
       ProtocolManager.Send(28005,null);
        Facade.Instance.SendNotification(ChatNotes.HIDE_CHAT_PANEL);
    }


    /// <summary>
    /// Set by the mediator from the SHOW_CHAT_PANEL body and invoked at the end of _Dispose.
    /// </summary>
    private System.Action _onClose;

    public void RegistOnClose(System.Action onClose)
    {
        _onClose = onClose;
    }

    /// <summary>
    /// Called by the mediator on UPDATE_NEWS; reads whichever list matches proxy.type.
    /// </summary>
    public void UpdateNews()
    {
        scroll.ResetPosition();
        List<Get_msgDown> news;
        if (proxy.type == 1)
        {
            news = ChatManager.instance.newsGuild;
        }
        else
        {
           
                news = ChatManager.instance.newsWorld;
                // iSendNum mirrors ChatTimes in both branches; at zero or below, the counter is
                // hidden and the buy prompt shown.
                if (ChatManager.instance.ChatTimes <= 0)
                {
                    Num.gameObject.SetActive(false);
                    buyshow.SetActive(true);
                    iSendNum = ChatManager.instance.ChatTimes;
                }
                else
                {
                    buyshow.SetActive(false);
                    Num.text = OTManager.Get("chat_free_time", new string[] { ChatManager.instance.ChatTimes.ToString() });
                    iSendNum = ChatManager.instance.ChatTimes;
                }

        }

        if (news.Count > 0)
        {
            ph.Reset(MAX_CHAT_NUM, 1, news.Count);
            type = news[0].type;
            // Item i shows news[i], and each item after the first is placed below the one before.
            // Example: previous y -100, bubble height 60 and offset 4 give y = -156.
            for (int i = 0; i < ph.items.Count; i++)
            {
                ph.items[i].GetComponent<NewsItem>().UpdateNews(news[i]);
                if (i > 0)
                {
                    ph.items[i].transform.localPosition = new Vector3(ph.items[i].transform.localPosition.x, ph.items[i - 1].transform.localPosition.y
                        - ph.items[i - 1].GetComponent<NewsItem>().bg.height + fSpeakOffset, 0);
                }
            }
        }
        else
        {
            // An empty channel clears the list and resets iSendNum to MAX_SEND_NUM.
            ph.Reset(0, 1, 0);
            iSendNum = MAX_SEND_NUM;
        }
       
    }

    

    /// <summary>
    /// true slides the content to vec3MoveOffset, false slides it back to zero.
    /// </summary>
    public void MovePanel(bool isIn)
    {
        if (isIn)
        {
            OnClickMove(obgMovePanel, vec3MoveOffset);
        }
        else
        {
            OnClickMove(obgMovePanel, Vector3.zero);
        }
    }

    /// <summary>
    /// Duration grows with the x distance and is 0.2 seconds for the full offset. Example: halfway,
    /// with 200 of an x offset of 400 left, it is 0.1 seconds.
    /// </summary>
    private void OnClickMove(GameObject go, Vector3 v)
    {
        _fOpenDelayTime = Mathf.Abs(go.transform.localPosition.x - v.x) / vec3MoveOffset.x * 0.2f;
        TweenPosition.Begin(go, _fOpenDelayTime, v);
    }




    private void _OnSelect(GameObject go)
    {
        InputPanel.Show(inputChat);
    }

    /// <summary>
    /// Without this, closing before _OpenFinish ran would leave touch disabled.
    /// </summary>
    protected override void _Dispose()
    {
        StopCoroutine("_UpdateTime");
        if (!_bOpenFinish)
        {
            EnableTouch();
        }
        EventManager.instance.RemoveEventListener<System.Action>(GuildManager.instance, GuildManager.GUILD_BE_REMOVED, _OnBeRemoved);
        ProtocolManager.instance.RemoveProtocolListent<PtAction<GuildFightStatusDown>>(30042,_OnGuildFightInfo);
        Pool.GetComponent<UIEventListener>(send).onClick -= _OnClickSend;
        Pool.GetComponent<UIEventListener>(world).onClick -= _OnClickWorld;
        Pool.GetComponent<UIEventListener>(guild).onClick -= _OnClickGuild;
        Pool.GetComponent<UIEventListener>(close).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
       
        if (_onClose != null)
        {
            _onClose();
        }
        
    }
    #region 联盟战提示

    //联盟战是否开始
    private bool _isGuildFightStarted = false;

    //倒计时剩余时间
    private long surplusEndTime; 
    
    //距离活动结束前提示语
    private string _guildFightStr = string.Empty;
    /// <summary>
    /// Type 5 shows only the hint for joining tomorrow and leaves surplusEndTime unchanged.
    /// </summary>
    private void _OnGuildFightInfo(int errCode, GuildFightStatusDown down)
    {
        if (down.type == 5)//未加入联盟战
        {
            topHintLabel.text = OTManager.Get("chat_tomorrow_can_join_guild_fight", new string[] { });
            return;
        }

        _UpdateGuildFightTime(down.startRemain, down.endRemain, down.rewardsIndex, down.rewardsRemain);
    }

    /// <summary>
    /// 获取联盟战信息
    /// </summary>
    private void _UpdateGuildFightTime(long startR, long overR, byte index, int rewardsR)
    {
        // A positive startR means the fight has not started yet and the countdown runs to its
        // start.
        _isGuildFightStarted = startR > 0 ? false : true;
        if (_isGuildFightStarted)
        {

            // During the fight, a positive rewardsR counts down to reward round index; otherwise
            // the countdown runs to the fight's end.
            if (rewardsR > 0)
            {
                surplusEndTime = rewardsR;
                _guildFightStr = OTManager.Get("guild_rewards_distance", new string[] { index.ToString() });
                topHintLabel.text = OTManager.Get("chat_guild_fight_rewards_distance", new string[] { index.ToString(), getFormatedTime(":", rewardsR) });
            }
            else
            {
                surplusEndTime = overR;
                _guildFightStr = OTManager.Get("guild_fight_end", new string[] { });
                topHintLabel.text = OTManager.Get("chat_guild_fight_rewards_distance", new string[] { getFormatedTime(":", (int)surplusEndTime) });
            }
            
        }
        else
        {
            surplusEndTime = startR;
            _guildFightStr = OTManager.Get("guild_fight_start", new string[] { });
            topHintLabel.text = OTManager.Get("chat_guild_fight_start_distance", new string[] { getFormatedTime(":", (int)surplusEndTime) });
        }
        // The displayed text ends up as the chosen prefix plus the formatted remaining time,
        // replacing what the branches above wrote.
        topHintLabel.text = _guildFightStr + getFormatedTime(":", (int)surplusEndTime);
    }

    /// <summary>
    /// Each second it decrements a positive surplusEndTime and redraws the banner; at zero it stops
    /// changing and idles until _Dispose stops it.
    /// </summary>
    private System.Collections.IEnumerator _UpdateTime()//剩余时间倒计时
    {
        while (true)
        {
            yield return new WaitForSeconds(1);
            if (surplusEndTime > 0)
            {
                surplusEndTime--;
                if (surplusEndTime < 0)
                {
                    topHintLabel.text = string.Empty;
                }
                else
                {
                    topHintLabel.text = _guildFightStr + getFormatedTime(":",(int)surplusEndTime);
                }
            }
        }
    }


    /// <summary>
    /// Splits a seconds count for ChangeTimeToString. Example: 3725 gives hour 1, minute 2, second
    /// 5.
    /// </summary>
    private string getFormatedTime(string separator = ":",int currentTime = 0)
    {
        int second = currentTime % 60;
        int minute = (currentTime / 60) % 60;
        int hour = currentTime / 3600;
		string times_0 = second.ToString();
		string times_1 = minute.ToString();
		string times_2 = hour.ToString();
        string str = TimeManager.instance.ChangeTimeToString(hour, minute, second);
		return str;
    }
    

    /// <summary>
    /// Non-members get a join hint and no request is sent; members get an empty banner and a 30042
    /// request, which _OnGuildFightInfo handles.
    /// </summary>
    private void _ShowHint()
    {
        if (!GuildManager.instance.isHaveGuild)//未加入联盟
        {
            topHintLabel.text = OTManager.Get("chat_can_creat_or_join_guild_to_join_guild_fight_tomorrow", new string[] { });
            return;
        }
        topHintLabel.text = string.Empty;
        ProtocolManager.instance.SendMessage(30042, null);//联盟战
    }
    #endregion
}
