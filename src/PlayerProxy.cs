/*
 * Holds player-side network state: it sends name and icon change requests on message 13102 and
 * listens for the replies. It listens for recharge order replies and passes them to the platform
 * SDK, and it stores the server mode from message 13107. It also turns PlayerManager's
 * UPDATE_PLAYER event into UPDATE_PLAYER_PANEL. Listeners are added in OnRegister and removed in
 * OnRemove, so the proxy only works while it is registered.
 */
using System;
using System.IO;
using System.Net;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using JZWLEngine;
using LitJson;

public class PlayerProxy : Proxy
{
    public static string NAME = "PlayerProxy";

    //服务器模式
    private byte _serverMode;

    #region 属性及字段

    //玩家新输入的名称
    public string playerInputNewName;

    /// <summary>
    /// 服务器模式，（0开启付费，1为关闭）
    /// </summary>
    public byte serverMode
    {
        get { return _serverMode; }
    }

    /// <summary>
    /// 将订单上传给游戏服务器的网络请求
    /// </summary>
    private WebRequest _wReq;

    /// <summary>
    /// 订单已成功保存订单的应答
    /// </summary>
    private WebResponse _wResp;

    /// <summary>
    /// 读取游戏服务器应答数据的流
    /// </summary>
    private Stream _streamData;

    /// <summary>
    /// 用于读取应答数据的内容
    /// </summary>
    private StreamReader _sr;

    private string _paymentId = string.Empty;
    private string _requestId = string.Empty;
    private string _status = string.Empty;

    private Action<string> _OnFacebookCharge;

    #endregion

    public PlayerProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        // Each listener added here is removed with the same key and handler in OnRemove.
        EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);

        ProtocolManager.AddListener<PtAction<Motify_Player_Info_Down>>(13102, _OnMotifyPlayerInfoDown);
        
        //充值订单
        ProtocolManager.AddListener<PtAction<Recharge_Order_Down>>(13103, _OnRechargeOrderDown);
        ProtocolManager.AddListener<PtAction<Recharge_Success_Down>>(13104, _OnRechargeSuccess);

        //获取服务器模式
        ProtocolManager.AddListener<PtAction<GetServerModeDown>>(13107, _OnGetServerDown);
    }

    public override void OnRemove()
    {
        EventManager.RemoveListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnUpdatePlayerDate);

        ProtocolManager.RemoveListener<PtAction<Motify_Player_Info_Down>>(13102, _OnMotifyPlayerInfoDown);

        //充值订单
        ProtocolManager.RemoveListener<PtAction<Recharge_Order_Down>>(13103, _OnRechargeOrderDown);
        ProtocolManager.RemoveListener<PtAction<Recharge_Success_Down>>(13104, _OnRechargeSuccess);

        //获取服务器模式
        ProtocolManager.RemoveListener<PtAction<GetServerModeDown>>(13107, _OnGetServerDown);


        playerInputNewName = string.Empty;
    }

    private void _OnGetServerDown(int errCode, GetServerModeDown down = null)
    {
        // Other error codes keep the previous mode, which starts at 0.
        if (errCode == ErrorCode.SUCCESS)
        {
            _serverMode = down.serverMode;
        }
    }

    private void _OnRechargeOrderDown(int errCode, Recharge_Order_Down down = null)
    {
        // On success, down is expected to be non-null and is used without a check.
        if(errCode == ErrorCode.SUCCESS)
        {
            JZLog.Log("-----------------------get recharge order------------------------ exinfo : " + down.exInfo);
            // Only lj, uc and ok start an SDK purchase; on any other platform a successful order
            // reply does nothing after logging.
            if (GameConfig.PLATFORM == Platform.lj || GameConfig.PLATFORM == Platform.uc || GameConfig.PLATFORM == Platform.ok)
            {
                switch (GameConfig.PLATFORM)
                {
                    case Platform.lj:
                        // For lj, exInfo is parsed as JSON and its productId looks up the
                        // commodity whose name is passed to the SDK together with the raw exInfo.
                        JsonData ex = JsonMapper.ToObject(down.exInfo);
                        SDKHelper.instance.Buy(down.exInfo, ShopGoodsManager.instance.GetCommodityById((int)ex["productId"]).commodity_name);
                        break;
                    case Platform.ok:
                        // ok and uc pass the serial number and order id as strings, plus the raw
                        // exInfo.
                        SDKHelper.instance.Buy(down.sn.ToString(), down.orderId.ToString(),down.exInfo);
                        break;
                    case Platform.uc:
                        SDKHelper.instance.Buy(down.sn.ToString(), down.orderId.ToString(),down.exInfo);
                        break;
                }
            }
        }else
        {
            JZLog.LogError("get recharge order error !!!!!!!");
        }
    }

    private void _OnRechargeSuccess(int errCode, Recharge_Success_Down down = null)
    {
        if(errCode == ErrorCode.SUCCESS)
        {
            
        }
    }

    private void _OnMotifyPlayerInfoDown(int errCode, Motify_Player_Info_Down down = null)
    {
        if (errCode == ErrorCode.SUCCESS)
        {
            JZLog.Log(down.type);
            // Type 0 is an icon change and type 1 a name change; other types show no hint, and
            // error replies show nothing.
            if (down.type == 0)
            {
                Hint.Show(OTManager.Get("motify_icon_success"));
            }else if (down.type == 1)
            {
                Hint.Show(OTManager.Get("motify_name_success"));
            }
        }
    }

    private void _OnUpdatePlayerDate()
    {
        // Converted into a notification so PlayerMediator can refresh the detail panel if it is
        // open.
        this.SendNotification(PlayerNote.UPDATE_PLAYER_PANEL);
    }

    public void MotifyPlayerInfo(Motify_Player_Info_Up up)
    {
        // Request and reply share message id 13102; the reply is handled in
        // _OnMotifyPlayerInfoDown.
        ProtocolManager.Send(13102, up);
    }

    #region 类

    #region OrderExInfo

    private class OrderExInfo
    {
        public int serverNo;
        public string platForm;
        public string playerId;
        public int productId;
        public string from_client;
    }

    #endregion

    #endregion

}
