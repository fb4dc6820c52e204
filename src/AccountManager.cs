/*
 * Tracks the logged-in account, the chosen game server and whether the client is online. The
 * chosen server number is saved through PlayerPrefs, so it can be read back before any server
 * object is assigned. Init must run once to register the socket-close and protocol listeners.
 * Those callbacks are the only code here that changes the online flag: a successful enter-game or
 * reconnect reply sets it, and a closed socket clears it.
 */
using UnityEngine;
using NetProtocol;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;


public class AccountManager
{
    private Account _account;


    public long mainPlatformId = 0;              //主平台ID

    public string mainUserId = string.Empty;

    public string gameTick = string.Empty;

    public string devicesInfo = string.Empty;
    public int serverTimeSinceLogin = 0;          //登陆游戏服务器后，服务器计算的剩余时间


    private ServerList _gameServer;

    public string SERVER_KEY = "server_key";

    public string UDID { get { return SystemInfo.deviceUniqueIdentifier; } }

    public Account account { get { return _account; } }

    /// <summary>
    /// Null assignments are ignored, so a chosen server cannot be cleared through this setter. Each
    /// accepted value is written and saved at once, which keeps gameServerNo consistent across
    /// restarts.
    /// </summary>
    public ServerList gameServer { get { return _gameServer; } set
    {
        if (value == null) return;
        _gameServer = value;

        PlayerPrefs.SetInt(SERVER_KEY, _gameServer.serverNo);
        PlayerPrefs.Save();
    } }

    /// <summary>
    /// With no server object set, this falls back to the saved number. PlayerPrefs returns 0 for a
    /// missing key, and any exception also yields 0.
    /// </summary>
    public short gameServerNo { get
    {
        if (_gameServer == null)
        {
            try
            {
                return (short)PlayerPrefs.GetInt(SERVER_KEY);
            }
            catch { return 0; }
        }

        return _gameServer.serverNo;
    } }
    private bool _isOnline = false;
    public bool isOnline { get { return _isOnline; } }

    //服务器验证标示加入，
    private string FB_BINDED = "fb_BINDED";
    public byte fbBinded { get{ return (byte)PlayerPrefs.GetInt(FB_BINDED); } set{ PlayerPrefs.SetInt(FB_BINDED,(int)value); } }

    private static AccountManager _instance;
    /// <summary>
    /// The instance is created on first access. The constructor throws if an instance already
    /// exists, so other code must go through this property.
    /// </summary>
    public static AccountManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AccountManager();
            }
            return _instance;
        }
    }

    public AccountManager()
    {
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get PlayerManager.");
        }
    }

    public void Init()
    {
        JZWLEngine.Managers.EventManager.instance.AddEventListener(
            JZWLEngine.Managers.SocketManager.instance, "SOCKET_CLOSE", _OnSocketClosed, false, false);

        ProtocolManager.AddListener<PtAction<EnterGameDown>>(10004, _OnEnterGameComplete);
        ProtocolManager.AddListener(10001, _OnReConnect);
    }

    //服务器主动断开模式下的的重连
    private void _OnReConnect(params object[] args)
    {
        if ((int)args[0] == 0)
        {
            _isOnline = true;
        }
    }


    /// <summary>
    /// down is only read on success, where it carries the server time zone that is passed to
    /// TimeManager.
    /// </summary>
    private void _OnEnterGameComplete(int errCode, EnterGameDown down = null)
    {
        if (errCode == 0)
        {
            //服务器时间
            TimeManager.instance.CurTimeZone = down.curTimeZone;
            _isOnline = true;
        }
    }

    private void _OnSocketClosed(params object[] args)
    {
        _isOnline = false;
    }

    public void Update(Account account)
    {
        _account = account;
    }
}
