/*
 * Base SDK component, also used as is for platforms without a native helper. Awake attaches the
 * optional components chosen by the _use flags and keeps the object across scene loads. Start
 * inits JPush, then calls _InitPlatform and StartGetDevicesInfo. Subclasses override the flags and
 * the virtual hooks, and results return to the game as message strings that _OnMessage forwards to
 * SDKHelper.instance.
 */
using UnityEngine;
using System.Collections.Generic;
using ChartboostSDK;
using JPush;
using System.Text;
using System;


public class SDKParent:MonoBehaviour
{
    public const string MSG_LOGIN_SUCCESS = "loginSuccess";
    public const string MSG_LOGIN_FAIL = "loginFail";
    public const string MSG_PAY_SUCCESS = "paySuccess";
    public const string MSG_PAY_FAIL = "payFail";
    public const string MSG_BIND_SUCCESS = "bindSuccess";
    public const string MSG_GET_DEVEICES_INFO_FINISH = "MSG_GET_DEVEICES_INFO_FINISH";

    private System.Action _AndroidBindCallBack;
    private string _devicesInfo = string.Empty;
    private string _socialUserName = string.Empty;
    public string socialUserName {
        get {
            return _socialUserName;
        }
        set {
            _socialUserName = value;
        }
    }
    private string BindFacebookID;

    /// <summary>
    /// Awake and Start read these underscored flags directly, so overriding only useJPush and the
    /// like does not change which components are added.
    /// </summary>
    protected virtual bool _useJPush
    {
        get { return false; }
    }
    protected virtual bool _useChartboost
    {
        get { return false; }
    }
    protected virtual bool _useFacebookHelp
    {
        get { return false; }
    }

    public virtual bool useJPush
    {
        get { return _useJPush; }
    }
    protected virtual bool useChartboost
    {
        get { return _useChartboost; }
    }
    protected virtual bool useFacebookHelp
    {
        get { return _useFacebookHelp; }
    }

    protected virtual void Awake()
    {
        if (_useJPush)
        {
            this.gameObject.AddComponent<JPushBinding>();
        }
        if (_useChartboost)
        {
            this.gameObject.AddComponent<Chartboost>();
        }
        if (_useFacebookHelp)
        {
            this.gameObject.AddComponent<FaceBookAndriodHelper>();
        }
        // Unity applies this to the whole root GameObject, so the added SDK components also
        // survive scene loads.
        DontDestroyOnLoad(this);
    }

    static Dictionary<string, int> ta;

    /// <summary>
    /// 不重写要调用父类的Start（）方法
    /// </summary>
    protected virtual  void Start()
    {
        // JPush is given this GameObject's name and "OnMessage" as its callback target, before
        // _InitPlatform runs.
        if (_useJPush)
        {
            JPushBinding.initJPush(this.gameObject.name, "OnMessage");
        }

        _InitPlatform();
        StartGetDevicesInfo();

    }

    public virtual void StartGetDevicesInfo()
    {
    }

    public SDKHelper.UserData GetUserInfo()
    {
        string userInfoResult = null;
        userInfoResult = _GetUserInfo();
        // Parses "&"-separated key=value pairs; for example, "id=42&token=abc" sets id to "42" and
        // token to "abc". Unknown keys and empty segments are skipped, and a repeated key keeps
        // its last value.
        if (!string.IsNullOrEmpty(userInfoResult))
        {
            SDKHelper.UserData userData = new SDKHelper.UserData();
            string[] result = userInfoResult.Split('&');
            foreach (string r in result)
            {
                string[] t = r.Split('=');
                // A known key with no "=" has no t[1] and throws. For "token=a=b", only "a" is
                // kept.
                switch (t[0])
                {
                    case "userName":
                        userData.name = t[1];
                        break;
                    case "password":
                        userData.password = t[1];
                        break;
                    case "type":
                        userData.type = t[1];
                        break;
                    case "id":
                        userData.id = t[1];
                        break;
                    case "token":
                        userData.token = t[1];
                        break;
                    case "channelId":
                        userData.chanelId = t[1];
                        break;
                    default:
                        break;
                }
            }
            Debug.Log("userData.id = " + userData.id);
            return userData;
        }
        return null;
    }

    protected virtual string _GetUserInfo()
    {
        // The default string holds only the configured platform account, so GetUserInfo yields
        // data with just id set.
        string userInfoResult = "id=" + GameConfig.PLATFORMACCOUNT;
        return userInfoResult;
    }

    public virtual void _InitPlatform()
    {
    }

    public virtual void ShowLoginView()
    {
        // Reports MSG_LOGIN_SUCCESS through SDKHelper when the pooled login panel closes.
        GameObject g = Pool.Get("GUI_LoginPanel", Scene.Instance.uiLayer2D);
        g.GetComponent<LoginPanel>().RegistOnClose(() =>
        {
            _OnMessage(MSG_LOGIN_SUCCESS);
        });
    }

    public virtual void AutoLogin()
    {
        SDKHelper.instance.LoginFail();
    }

    public virtual void SendUserInfoTo(string message)
    {

    }

    public virtual void DoExit()
    {

    }


    public virtual void LoginOut()
    {

    }

    public virtual void BeforeDestory()
    {

    }

    /// <summary>
    /// Builds key=value pairs for the current role, zone, balance and VIP level, joined by "&amp;",
    /// with a trailing "&amp;" after the last pair.
    /// </summary>
    private string _GetUserDataStr(SDKHelper.MessageType type)
    {
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append("type=" + type.ToString());
        strBuilder.Append("&");
        strBuilder.Append("roleId=" + PlayerManager.me.playerId);
        strBuilder.Append("&");
        strBuilder.Append("roleName=" + PlayerManager.me.playerName);
        strBuilder.Append("&");
        strBuilder.Append("roleLevel=" + PlayerManager.me.playerLevel);
        strBuilder.Append("&");
        strBuilder.Append("zoneId=" + AccountManager.instance.gameServerNo);
        strBuilder.Append("&");
        strBuilder.Append("zoneName=" + AccountManager.instance.gameServer.serverName);
        strBuilder.Append("&");
        strBuilder.Append("balance=" + PlayerManager.me.playerCoin);
        strBuilder.Append("&");
        strBuilder.Append("vip=" + PlayerManager.me.playerVipLevel);
        strBuilder.Append("&");

        return strBuilder.ToString();

    }

    protected void _OnMessage(String message)
    {
        SDKHelper.instance.OnMessage(message);
    }

    public virtual void ResetPayCallBackUrl(String callbackUrl)
    {
        
    }
    public virtual void Buy(params string[] info)
    {

    }

    public virtual void UpdateApp(string url)
    {

    }



}
