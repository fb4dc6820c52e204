/*
 * Bridges the game and the platform SDKs through one persistent component. Native code sends
 * string messages to OnMessage, and game requests go to an SDKParent chosen for
 * GameConfig.PLATFORM. Start builds that SDKParent and then registers this GameObject's name and
 * OnMessage as the Android callback. The first '::'-separated part of each message selects login,
 * payment, bind, device-info or logout handling. A successful login copies the platform user into
 * GameConfig and then calls the handler set by SetLoginHandler, and it falls back to the failure
 * handler when no user is returned.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;



using LitJson;


public class SDKHelper : MonoBehaviour
{
    #region 内部接口

    public class UserData
    {
        public string type;  //账号类型 游客 facebook 平台
        public string id;   //每个账号类型的各自account_id
        public string name;   //账号类型对应的昵称
        public string password; //账号类型对应的密码
        public string token;   //平台账户的校验信息
        public string chanelId; //渠道ID
    }

    public const string MSG_LOGIN_SUCCESS = "loginSuccess";  //下发的登录成功接口
    public const string MSG_LOGIN_FAIL = "loginFail";    //登录失败的接口協議
    public const string MSG_LOGIN_OUT = "loginOut";//注销接口
    public const string MSG_PAY_SUCCESS = "paySuccess"; //充值成功消息码
    public const string MSG_PAY_FAIL = "payFail";//充值失败消息码
    public const string MSG_BIND_SUCCESS = "bindSuccess"; //绑定成功消息码，当绑定成功的时候，android再调用loginsuccess
    /// <summary>
    /// The member name becomes the type field of _GetUserDataStr, for example type=levelUp.
    /// </summary>
    public enum MessageType
    {
        enterServer = 0,
        levelUp = 1,
        createRole = 2


    }

    #endregion

    public const string MSG_GET_DEVEICES_INFO_FINISH = "MSG_GET_DEVEICES_INFO_FINISH";

    private System.Action _msgLoginSuccess;
    private System.Action _msgLoginFail;

    
    /// <summary>
    /// Replaces both handlers. Either may be null, because each is checked before it is called.
    /// </summary>
    public void SetLoginHandler(System.Action loginSuccess, System.Action loginFail)
    {
        _msgLoginSuccess = loginSuccess;
        _msgLoginFail = loginFail;
    }


    private static SDKHelper _instance;
    public static SDKHelper instance { get { return _instance; } }
    /// <summary>
    /// The first instance is kept across scene loads. A later duplicate destroys only its SDKHelper
    /// component, not its GameObject.
    /// </summary>
    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            Destroy(this);
        }
    }

    System.Action _AndroidBindCallBack;


    public void init(string callBackObjectName)
    {
        if(Application.platform != RuntimePlatform.OSXEditor){
        }
    }

    public void UpdateApp(string url)
    {
    }

    /// <summary>
    /// Outside the OSX editor this makes a synchronous Java call and then feeds the finish code
    /// straight into OnMessage, which copies the result into AccountManager.
    /// </summary>
    public void StartGetDevicesInfo()
    {
        if (Application.platform != RuntimePlatform.OSXEditor)
        {
            _devicesInfo = javaObject.Call<string>(@"getDevicesInfo");
            JZLog.Log("------------------------------- Devices Info : " + _devicesInfo);
            OnMessage(MSG_GET_DEVEICES_INFO_FINISH);
        }
    }

    private string _devicesInfo = string.Empty;
    public string GetDevicesInfo()
    {
        return _devicesInfo;
    }
    public void SetDevicesInfo(string info)
    {
        _devicesInfo = info;
    }

    #region ios

    public void ResetPayCallBackUrl(string callbackUrl)
    {
    }

    #endregion

    #region android

    AndroidJavaObject _javaObject;
    /// <summary>
    /// Fetches the current Unity activity once and caches it. If that fails it logs and returns
    /// null, and the next read tries again.
    /// </summary>
    public AndroidJavaObject javaObject
    {
        get
        {
            if (_javaObject == null)
            {
                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                _javaObject = jc.GetStatic<AndroidJavaObject>("currentActivity");
            }
            if (_javaObject == null)
            {
                Debug.Log("get static object fail ***");
            }
            return _javaObject;
        }
    }
    public string buy_exInfo { set { _buy_exInfo = value; } }

    public string socialUserName { get { return _socialUserName; } set { _socialUserName = value; } }
    string _socialUserName = string.Empty;

    #endregion

    void Start()
    {
        // _sdkParent is created before the native callback is registered, so login messages
        // arriving afterwards can query it for user info.
        _sdkParent = SDKFactory.CreateSDKHelp(GameConfig.PLATFORM, this.gameObject);

        javaObject.Call("cgInitDelegate", gameObject.name, @"OnMessage");
    }

    void _InitPlatform()
    {        
    }

    //[CU3TU-26]前端调用平台3第三方的方法
    public void ShowLoginView()
    {
        _sdkParent.ShowLoginView();
    }

    public void ShowFBLoginView()
    {
        FaceBookHelper.instance.ShowFBLoginView();
    }

    //现在只有android打出的遊戲 具有绑定功能
    public void ShowBindFBView()
    {
        FaceBookHelper.instance.ShowBindFBView();
    }

    /// <summary>
    /// Uses the cached _javaObject directly, so it depends on javaObject having been read at least
    /// once, as Start does.
    /// </summary>
    public void LogOut()
    {
        _javaObject.Call("doLogout");        
    }

    //检查是否可以进入游戏完
    public void AutoLogin()
    {
        _sdkParent.AutoLogin();
    }

    //[CU3TU-27] 前端调用平台3第三方的方法
    public SDKHelper.UserData GetUserInfo()
    {
        return _sdkParent.GetUserInfo();
    }

    //[CU3TU-28] 前端调用平台3第三方的方法,android、ios需要前端调用该方法的时候 需同时传递字符串到平台3这边来
    public void Buy(params string[] info)
    {
        _sdkParent.Buy(info);
    }



    public void goUpdating()
    {
         _javaObject.Call("goUpdating");
    }

    /// <summary>
    /// Null or empty messages are dropped. Otherwise, for example, "paySuccess::abc" splits into
    /// "paySuccess" and "abc", and only the first part selects the case. Unknown codes are just
    /// logged.
    /// </summary>
    public void OnMessage(string message)
    {
        if (string.IsNullOrEmpty(message))
        {
            return;
        }
        string[] str = Regex.Split(message, "::");
        if (str.Length > 0)
        {
            switch (str[0])
            {
                case MSG_LOGIN_SUCCESS:
                    _LoginSuccess();
                    break;
                case MSG_LOGIN_FAIL:
                    _LoginFail();
                    break;
                case MSG_PAY_SUCCESS:
                    _PaySuccess();
                    break;
                case MSG_BIND_SUCCESS:
                    _BindSuccess();
                    break;
                case MSG_PAY_FAIL:
                    break;
                case MSG_GET_DEVEICES_INFO_FINISH://设置设备信息
                    JZLog.Log("--------- devices info : " + _devicesInfo);
                    AccountManager.instance.devicesInfo = _devicesInfo;
                    break;
                case MSG_LOGIN_OUT:  //平台登出的接口
                    JZLog.Log("---------------- login out ---------------");
                    LoginProxy login = (PureMVC.Patterns.Facade.Instance.RetrieveProxy(LoginProxy.NAME) as LoginProxy);
                    login.ChangePlatformAccout();
                    break;
                default:
                    JZLog.Log(str[0]);
                    break;
            }
        }
    }

    /// <summary>
    /// Reads productId from the JSON stored through buy_exInfo and reports an in_app purchase. Any
    /// exception, such as null or invalid JSON or a missing key, is swallowed, so a payment message
    /// never throws here.
    /// </summary>
    public void _PaySuccess()
    {
        try
        {
            JsonData jData;
            jData = JsonMapper.ToObject(_buy_exInfo);
            GameAnalytics.OnPurchase(jData["productId"].ToString(), ShopProductIdManager.ProductType.in_app);
        }
        catch (Exception)
        {

        }
    }

    static Dictionary<string, int> sr;


    /// <summary>
    /// The statistics request is sent before the user is checked, so it goes out even when the
    /// login then fails for lack of user info.
    /// </summary>
    void _LoginSuccess()
    {
        HttpHelper.HttpRequest(4002, "log_player_action");  //登录时就进行发送统计协议

        

        UserData user = GetUserInfo();
        if (user != null)
        {
            GameConfig.PLATFORMACCOUNT = user.id;
            GameConfig.TOKEN = user.token;
            GameConfig.CHANELID = user.chanelId;

            if (_msgLoginSuccess != null)
            {
                _msgLoginSuccess();
            }

            GameAnalytics.OnLogin(user);
        }
        else
        {
            _LoginFail();
        }
    }

    public void RegistOnBindSuccess(System.Action onClose)
    {
        FaceBookHelper.instance.RegistOnBindSuccess(onClose);
    }
    void _BindSuccess()
    {
        FaceBookHelper.instance.BindSuccess();
    }

    public void LoginFail()
    {
        _LoginFail();
    }
    void _LoginFail()
    {
        if (_msgLoginFail != null)
        {
            _msgLoginFail();
        }
    }


    /// <summary>
    /// Sends only when the platform matches. This method and SendUserInfoToUc build the same
    /// string.
    /// </summary>
    public void SendUserInfoToLJ(MessageType type)
    {
        if (GameConfig.PLATFORM == Platform.lj)
        {
            _sdkParent.SendUserInfoTo(_GetUserDataStr(type));
        }
    }


    public void SendUserInfoToUc(MessageType type)
    {
        if (GameConfig.PLATFORM == Platform.uc)
        {
            _sdkParent.SendUserInfoTo(_GetUserDataStr(type));
        }
    }

    /// <summary>
    /// Produces, for example,
    /// type=enterServer&amp;roleId=…&amp;roleName=…&amp;roleLevel=…&amp;zoneId=…&amp;zoneName=…&amp;balance=…&amp;vip=…&amp;
    /// and always ends with a trailing '&amp;'.
    /// </summary>
    string _GetUserDataStr(MessageType type)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("type=" + type.ToString());
        sb.Append('&');
        sb.Append("roleId=" + PlayerManager.me.playerId);
        sb.Append('&');
        sb.Append("roleName=" + PlayerManager.me.playerName);
        sb.Append('&');
        sb.Append("roleLevel=" + PlayerManager.me.playerLevel);
        sb.Append('&');
        sb.Append("zoneId=" + AccountManager.instance.gameServerNo);
        sb.Append('&');
        sb.Append("zoneName=" + AccountManager.instance.gameServer.serverName);
        sb.Append('&');
        sb.Append("balance=" + PlayerManager.me.playerCoin);
        sb.Append('&');
        sb.Append("vip=" + PlayerManager.me.playerVipLevel);
        sb.Append('&');
        return sb.ToString();
    }

    public void LoginOut()
    {
        _sdkParent.LoginOut();
    }

    public void BeforeDestory()
    {
        _sdkParent.BeforeDestory();
    }

    public void DoExit()
    {
        _sdkParent.DoExit();
    }

    /// <summary>
    /// Set only through buy_exInfo and read only by _PaySuccess, which expects a JSON object with a
    /// productId key.
    /// </summary>
    string _buy_exInfo;

    private SDKParent _sdkParent;
    public SDKParent sdkParent
    {
        get
        {
            return _sdkParent;
        }
    }
}
