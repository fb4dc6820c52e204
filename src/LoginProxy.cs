/*
 * Runs the whole login sequence as a PureMVC proxy. PlatformLogin is called repeatedly and
 * advances one stage each time: version check, SDK login, then connecting to the chosen game
 * server. After SDK success, the socket goes to the central server, whose server list (65000)
 * fills AccountManager and sets _isCenterServerConnected. The next connect then sends platform
 * login 10000, which leads to role creation 10003 if needed and enter-game 10004.
 * _OnSocketConnected chooses between the two paths from that flag, so every Connect call
 * subscribes it first.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Xml;
using JZWLEngine;
using JZWLEngine.Loader;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class LoginProxy : Proxy {
    public static string NAME = "LoginProxy";
    /// <summary>
    /// Minimum gap between two server-list refreshes, in the units returned by
    /// TimeManager.GetTimeInterval(0).
    /// </summary>
    private const int UPDATE_SERVER_LIST_INTERVAL = 5;
    private static readonly RNGCryptoServiceProvider _rng = new RNGCryptoServiceProvider();
    private bool _isLogining;
    /// <summary>
    ///     中心服器连状态接
    /// </summary>
    private bool _isCenterServerConnected;
    /// <summary>
    ///     平台是否登陆
    /// </summary>
    private bool _isPlatformLogined;
    /// <summary>
    ///     客户端版本是否已经检查
    /// </summary>
    private bool _isVersionChecked;
    /// <summary>
    ///     上传轮询服器列表时间
    /// </summary>
    private int _lastUpdateServerListTime;
    /// <summary>
    ///     游戏服列表
    /// </summary>
    private ServerList[] _serverLists;
    /// <summary>
    ///     登陆公告
    /// </summary>
    private string _notice;

    #region 属性

    public bool isLogining {
        get {
            return _isLogining;
        }
        set {
            _isLogining = value;
        }
    }

    public ServerList[] serverLists {
        get {
            return _serverLists;
        }
    }

    public string notice {
        get {
            return _notice;
        }
    }

    #endregion

    public LoginProxy() :
        base(NAME) {

    }


    #region 管理生命周期

    /// <summary>
    /// Listens for the four replies the login flow waits on. OnRemove takes off the same codes with
    /// matching delegate types.
    /// </summary>
    public override void OnRegister() {

        ProtocolManager.AddListener<PtAction<PlayerBaseData[]>>(10000, _OnPlatformLoginComplete);
        ProtocolManager.AddListener<PtAction<CreatRoleResult>>(10003, _OnCreateRoleComplete);
        ProtocolManager.AddListener<PtAction<EnterGameDown>>(10004, _OnEnterGameComplete);
        ProtocolManager.AddListener<PtAction<Get_server_listDown>>(65000, _OnGetServerListComplete);

    }

    /// <summary>
    /// On success, broadcasts LOGIN_ENTER_GAME and takes the server time zone from the reply. A
    /// nonzero code is ignored.
    /// </summary>
    private void _OnEnterGameComplete(int errCode, EnterGameDown down = null) {
        if (errCode == 0) {
            JZLog.Log("_OnEnterGameComplete");
            SendNotification("LOGIN_ENTER_GAME");
            TimeManager.instance.CurTimeZone = down.curTimeZone;
        }
    }

    /// <summary>
    /// Touch input stays blocked from here until _OnVersionPrepareComplete. When assets come from
    /// bundles, the remote version config loads first and the OT text is re-added from the bundle
    /// before templates load.
    /// </summary>
    private void _CheckVersion() {
        UICamera.disableTouch = true;
        TouchWatcher.disableTouch = true;
        if (GameConfig.USE_RESOURCES) {
            _loadTPLandDotaBG();
        }
        else {
            VersionHelper.instance.LoadRemoteVersionConfig(delegate {
                Debug.Log("reload tpl after load assetbundle");
                // 重新加载OT文件
                OTManager.instance.AddOT(Resourcer.Get<TextAsset>("OTHER", "OT").text);

                _loadTPLandDotaBG();
            });
        }
    }

    private void _ReLoadTpl() {
        Debug.Log("AssetsLoader.GetAllAssetsLoader().Count" + AssetsLoader.GetAllAssetsLoader().Count);
    }

    /// <summary>
    /// Waits five seconds before each unload, so three keys finish after about fifteen seconds. It
    /// only takes effect when driven as a coroutine.
    /// </summary>
    private IEnumerator _UnloadAssets(string[] keys) {
        for (var i = 0; i < keys.Length; i++) {
            yield return new WaitForSeconds(5);

            AssetsLoader.Unload(keys[i]);
        }
    }

    /// <summary>
    /// In Resources mode nothing extra loads and the step finishes at once.
    /// </summary>
    private void _loadTPLandDotaBG() {
        if (!GameConfig.USE_RESOURCES) {
            VersionHelper.instance.loadTPLandDotaBG(_OnVersionPrepareComplete);
        }
        else {
            _OnVersionPrepareComplete();
        }
    }

    private void _OnVersionPrepareComplete() {
        // The tutorial flight and the remaining bundles load in the background; login continues
        // without waiting for them.
        if (!GameConfig.USE_RESOURCES) {
            VersionHelper.instance.LoadToturialLearnFlight(delegate {
                                                               VersionHelper.instance.loadAllBundle();
                                                           });
        }
        
        UICamera.disableTouch = false;
        TouchWatcher.disableTouch = false;
        JZLog.Log("_OnVersionPrepareComplete is running ");

        // Set before the XML check, so the next PlatformLogin goes on to SDK login instead of
        // checking the version again.
        _isVersionChecked = true;
        var version = AssetsLoader.Get(JZWLBaseEngine.VERSION_PATH);
        // The local config file is the fallback; a fully loaded version asset replaces it.
        var content = VersionManager.instance.ReadLocalConfigFile();
        if (version != null && version.isLoadComplete) {
            content = version.GetText();
        }
        var xd = new XmlDocument();
        xd.LoadXml(content);
        XmlNode node = xd.SelectSingleNode("root").SelectSingleNode("notice");
        string version1 = GameConfig.VERSION;
        // The update alert appears only in release builds that have a notice node and where
        // ShouldUpdate(GameConfig.VERSION, VersionManager.instance.version) is true. Its OK opens
        // the given url if there is one and always quits. Otherwise login goes straight on to the
        // SDK.
        if (node != null && VersionManager.instance.ShouldUpdate(version1, VersionManager.instance.version)
            && GameConfig.isRelease) {
            var title = node.SelectSingleNode("title");
            var content1 = node.SelectSingleNode("content");
            var url = node.SelectSingleNode("url");
            var gbj = Pool.Get("GUI_Alert_BtnOK", Scene.Instance.uiLayer2D);
            var alert = gbj.GetComponent<Alert>();
            alert.content = content1.InnerText;
            alert.RegisterOnOK(delegate {
                                   if (url != null && !string.IsNullOrEmpty(url.InnerText)) {
                                       Application.OpenURL(url.InnerText);
                                       Application.Quit();
                                   }
                                   else {
                                       Application.Quit();
                                   }
                               });
        }
        else {
            _LoginPlatform();
        }

        // A failure to unload the config asset is only logged and does not stop login.
        try {
            AssetsLoader.Unload(JZWLBaseEngine.CFG_PATH);
        }
        catch (Exception e) {
            JZLog.Log(" unload config.xml error " + e);
        }
    }

    /// <summary>
    /// Registers both callbacks before AutoLogin so the SDK result reaches _msgLoginSuccess or
    /// _msgLoginFail. 4001 is logged as a player action.
    /// </summary>
    private void _LoginPlatform() {
        JZLog.Log("_LoginPlatform");

        // 存储登陆回调
        SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, _msgLoginFail);

        HttpHelper.HttpRequest(4001, "log_player_action");
        SDKHelper.instance.AutoLogin();
    }

    private void _msgLoginSuccess() {
        JZLog.Log("--------------- _msgLoginSuccess");

        // 去掉登陆回调的处理
        SDKHelper.instance.SetLoginHandler(null, null);

        // When the overseas panel is open, it is recycled and the enter button and logo that
        // EnterView hid for such platforms are shown again.
        if (UIUtil.GetPanel<LoginForeignPanel>() != null) {
            UIUtil.GetPanel<LoginForeignPanel>();
            Pool.Recycle(UIUtil.GetPanel<LoginForeignPanel>().gameObject);
            UIUtil.GetPanel<EnterView>().btnEnter.gameObject.SetActive(true);
            UIUtil.GetPanel<EnterView>().GoLogo.SetActive(true);
        }

        _isPlatformLogined = true;
        // While _isCenterServerConnected is false, this connect leads _OnSocketConnected to
        // request the server list from the central server.
        SocketWacher.instance.socketConnected += _OnSocketConnected;
        SocketWacher.instance.Connect(GameConfig.IP, GameConfig.PORT);

        LoadPanel loadPanel = Scene.Instance.uiLayer2D.GetComponentInChildren<LoadPanel>();
        if (loadPanel != null) {
            loadPanel.SetDepth(50);
        }
    }

    /// <summary>
    /// Only the success handler is set again before the login view reopens.
    /// </summary>
    private void _msgLoginFail() {
        JZLog.Log("--------------- log fail");

        // 给登陆监听回调补上新的回调方法
        SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, null);
        SDKHelper.instance.ShowLoginView();
    }

    private void _OnGetServerListComplete(
        int errCode, Get_server_listDown down = null) {
        if (errCode == 0) {
            // The central-server socket is closed once the list arrives. The flag set next makes
            // the following connect send platform login instead.
            SocketManager.instance.Close();

            _isCenterServerConnected = true;
            Debug.Log("gameTick received");
            AccountManager.instance.mainUserId = down.userId;
            JZLog.Log("the down id------------------->" + down.userId);
            AccountManager.instance.mainPlatformId = down.platformId;
            JZLog.Log("the platform id ----------------->" + down.platformId);
            AccountManager.instance.gameTick = down.gameTick;
            AccountManager.instance.serverTimeSinceLogin = down.serverTime;
            AccountManager.instance.fbBinded = down.isBinded;
            _serverLists = down.serverList;
            _notice = down.notice;

            // Sorts by serverNo in descending order, so numbers 3, 1, 2 become 3, 2, 1.
            Array.Sort(_serverLists, (s1, s2) => {
                                         if (s1.serverNo < s2.serverNo) {
                                             return 1;
                                         }
                                         return s1.serverNo > s2.serverNo ? -1 : 0;
                                     });

            // Keeps the saved server number if that server is still listed.
            foreach (ServerList s in _serverLists) {
                if (s.serverNo == AccountManager.instance.gameServerNo) {
                    AccountManager.instance.gameServer = s;
                    break;
                }
            }

            // Only an unset gameServer falls back to the last entry, which after sorting has the
            // lowest serverNo (1 for 3, 2, 1). A server picked earlier that did not match stays
            // chosen.
            if (AccountManager.instance.gameServer == null) {
                AccountManager.instance.gameServer = _serverLists[_serverLists.Length - 1];
            }

            // UPDATE_SERVER is sent every time; SHOW_LOGIN_NOTICE is sent only when the reply
            // carries notice text.
            SendNotification("UPDATE_SERVER");

            if (!string.IsNullOrEmpty(_notice)) {
                SendNotification("SHOW_LOGIN_NOTICE");
            }
        }
        else {
            // A failed list request shows the localized text for the error code and quits on OK.
            var gbj = Pool.Get("GUI_Alert_BtnOK", Scene.Instance.uiLayer2D);
            var alert = gbj.GetComponent<Alert>();
            alert.content = OTManager.Get(errCode.ToString());
            alert.RegisterOnOK(Application.Quit);
        }
    }

    private void _OnSocketConnected() {
        // Unsubscribes itself first, so each Connect gets one callback and callers must subscribe
        // again before connecting.
        SocketWacher.instance.socketConnected -= _OnSocketConnected;
        if (_isCenterServerConnected) {
            // Platform login carries the server number plus the platform id, server time, user id
            // and ticket taken from the list reply.
            var pt = new PlatformLoginUp();
            pt.sn = AccountManager.instance.gameServer.serverNo;
            pt.gameId = AccountManager.instance.mainPlatformId;
            pt.time = AccountManager.instance.serverTimeSinceLogin;
            pt.platformAccount = AccountManager.instance.mainUserId;
            pt.ticket = AccountManager.instance.gameTick;
            pt.loginWay = GameConfig.LOGINWAY;

            ProtocolManager.instance.SendMessage(10000, pt);
        }
        else {
            _GetServerList();
        }
    }

    #endregion

    /// <summary>
    /// Reads four random bytes as an int with the sign bit masked off, so the value lies in
    /// 0..int.MaxValue. Bytes that read as -5 give 2147483643.
    /// </summary>
    private static int _NextNonce() {
        var bytes = new byte[4];
        _rng.GetBytes(bytes);
        return BitConverter.ToInt32(bytes, 0) & int.MaxValue;
    }

    private void _GetServerList() {
        JZLog.Log("----------------------------------------------------------------------- _GetServetList");
        var pt = new Get_server_listUp();
        pt.platform = GameConfig.PLATFORM.ToString();
        pt.accId = GameConfig.PLATFORM_GAMEID;
        // An empty platform account falls back to the device UDID.
        string platAccount = string.IsNullOrEmpty(GameConfig.PLATFORMACCOUNT)
                                 ? AccountManager.instance.UDID
                                 : GameConfig.PLATFORMACCOUNT;
        pt.accName = platAccount;
        pt.curTime = _NextNonce();

        // md5Tick hashes account id, account name and nonce in this order, followed by a fixed
        // suffix.
        string signstr = pt.accId + pt.accName + pt.curTime + "SIGN_SALT_PLACEHOLDER";

        UnityEngine.Debug.Log("------------------------------------GameConfig Platform : " + pt.platform);
        pt.md5Tick = MD5Util.Encrypt(signstr);
        // Token and channel id become empty strings when unset, and the token is masked in the
        // log.
        pt.token = string.IsNullOrEmpty(GameConfig.TOKEN) ? string.Empty : GameConfig.TOKEN;
        pt.versionType = GameConfig.VERSION_TYPE;

        JZLog.Log("------------------------------------GameConfig platform game id: " + GameConfig.PLATFORM_GAMEID);
        JZLog.Log("------------------------------------GameConfig platform game id: " + pt.accId);
        JZLog.Log("------------------------------------accName : " + pt.accName);
        JZLog.Log("------------------------------------curTime : " + pt.curTime); 
        JZLog.Log("------------------------------------token : " + (string.IsNullOrEmpty(pt.token) ? string.Empty : "******"));
        JZLog.Log("------------------------------------ChannelID: " + pt.channelId);
        pt.clientVersion = GameConfig.VERSION;
        pt.channelId = string.IsNullOrEmpty(GameConfig.CHANELID) ? string.Empty : GameConfig.CHANELID;
        pt.loginWay = GameConfig.LOGINWAY;
        
        ProtocolManager.Send(65000, pt);
    }

    /// <summary>
    /// Changes the platform accout.
    /// </summary>
    public void ChangePlatformAccout() {
        // Clearing the flag means the next successful SDK login fetches a fresh server list before
        // platform login. Only the success handler is registered.
        _isCenterServerConnected = false;
        if (!_isCenterServerConnected) {
            SDKHelper.instance.SetLoginHandler(_msgLoginSuccess, null);
        }
        SDKHelper.instance.ShowLoginView();
    }

    /// <summary>
    ///     开始登陆
    /// </summary>
    public void PlatformLogin() {
        // Each call handles the first unfinished stage. Without a version check it runs
        // _CheckVersion; without SDK login it runs _LoginPlatform; without a server list it only
        // logs an error. Status 0 or 4 shows the maintenance hint and status 1 the waiting hint,
        // both with a throttled list refresh. Any other status connects to the server's resolved
        // IP and port, after which _OnSocketConnected sends platform login.
        if (!_isVersionChecked) {
            _CheckVersion();
        }
        else if (!_isPlatformLogined) {
            _LoginPlatform();
        }
        else if (!_isCenterServerConnected) {
            JZLog.LogError("does not connect center server!");
        }
        else if (AccountManager.instance.gameServer.status == 0 || AccountManager.instance.gameServer.status == 4) {
            Hint.Show(OTManager.Get("hint_server_is_in_maintaining"));
            ReflushServerList();
        }
        else if (AccountManager.instance.gameServer.status == 1) {
            Hint.Show(OTManager.Get("hint_server_is_in_waiting"));
            ReflushServerList();
        }
        else {
            SocketWacher.instance.socketConnected += _OnSocketConnected;
            SocketWacher.instance.Connect(
                NetUtil.GetIPByDns(AccountManager.instance.gameServer.serverIp), AccountManager.instance.gameServer.serverPort);
        }
    }

    /// <summary>
    ///     刷新游戏服列表
    /// </summary>
    public void ReflushServerList() {
        // Throttles refreshes: with the last one at 100, a call at 104 does nothing and a call at
        // 106 reconnects to the central server. The flag is cleared so _OnSocketConnected fetches
        // the list again.
        if (TimeManager.instance.GetTimeInterval(0) - _lastUpdateServerListTime > UPDATE_SERVER_LIST_INTERVAL) {
            _lastUpdateServerListTime = (int)TimeManager.instance.GetTimeInterval(0);
            _isCenterServerConnected = false;
            SocketWacher.instance.socketConnected += _OnSocketConnected;
            SocketWacher.instance.Connect(GameConfig.IP, GameConfig.PORT);
        }
    }

    #region 协议处理回调

    /// <summary>
    /// isLogining is cleared on any reply. An existing role enters the game with the first returned
    /// player id; an empty or missing list creates a role first.
    /// </summary>
    private void _OnPlatformLoginComplete(int errCode, PlayerBaseData[] data = null) {
        isLogining = false;
        if (errCode == 0) {
            if (data != null && data.Length > 0) {
                _EnterGame(data[0].id);
            }
            else {
                _CreateRole();
            }
        }
        else {
            JZLog.Log("LoginProxy::_OnLoginComplete errCode:" + errCode);
        }
    }

    #endregion

    #region 创建角色
    /// <summary>
    /// The role is created on the selected server, and its reply goes through _OnCreateRoleComplete
    /// to _EnterGame.
    /// </summary>
    private void _CreateRole() {
        var pt = new CreatRole();
        pt.sn = AccountManager.instance.gameServer.serverNo;
        ProtocolManager.instance.SendMessage(10003, pt);
    }

    private void _OnCreateRoleComplete(int errCode, CreatRoleResult down = null) {
        if (errCode == 0) {
            _EnterGame(down.id);
        }
    }

    private void _EnterGame(long playerId) {
        // With JPush enabled, the player id becomes the push alias before the enter-game request.
        if (SDKHelper.instance.sdkParent.useJPush) {
            JPush.JPushBinding.setAlias(playerId.ToString());
        }
        var pt = new EnterGameEntity();
        pt.sn = AccountManager.instance.gameServer.serverNo;
        pt.playerId = playerId;
        pt.BindPlatform = GameConfig.PLATFORM_GAMEID;
        pt.BindUserId = GameConfig.PLATFORMACCOUNT;
        pt.UserName = SDKHelper.instance.socialUserName;
        pt.FromDevice = AccountManager.instance.devicesInfo;
        ProtocolManager.instance.SendMessage(10004, pt);
    }
    #endregion

    #region 反注册生命周期

    /// <summary>
    /// Each method is cast to the delegate type it was added with, so the listener removed matches
    /// the one registered.
    /// </summary>
    public override void OnRemove() {
        ProtocolManager.RemoveListener(10000, (PtAction<PlayerBaseData[]>)_OnPlatformLoginComplete);
        ProtocolManager.RemoveListener(10003, (PtAction<CreatRoleResult>)_OnCreateRoleComplete);
        ProtocolManager.RemoveListener(10004, (PtAction<EnterGameDown>)_OnEnterGameComplete);
        ProtocolManager.RemoveListener(65000, (PtAction<Get_server_listDown>)_OnGetServerListComplete);
    }

    #endregion
}
