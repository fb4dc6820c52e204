/*
 * Wraps socket connection attempts with a touch-blocking wait, a delayed "connecting" alert and a
 * timeout alert that offers to reconnect. Connect and _Reconnect each start the watch coroutine,
 * subscribe to SocketManager's connect, close and error events, and then start the attempt.
 * Whichever of those events fires first removes all three subscriptions. On success it registers
 * the protocol error handler, hides the connecting alert, ends the wait and raises
 * socketConnected. On timeout it closes the socket and shows an alert whose OK runs another
 * reconnect.
 */
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;

public class SocketWacher : MonoBehaviour {

    public event System.Action socketConnected;

    Alert _alertConnecting;  //连接中,请稍候...
    Alert _alertTimeOut;     //连接超时,是否重连?是/否

    float _alertDelay = 0.5f;   //时间过多少秒显示"连接中"
    float _timeOut = 10;   //连接超时

    /// <summary>
    /// Reset to false at the start of every wait and set to true only in _OnSocketConnect. It is
    /// the wait loop's success exit.
    /// </summary>
    bool _isConnectSuccess;

    static SocketWacher _instance;
    public static SocketWacher instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("SocketWacher").AddComponent<SocketWacher>();                
            }
            return _instance;
        }
    }

    void Awake()
    {
        GameObject.DontDestroyOnLoad(this);
    }

    public void Connect(string ip, int port)
    {
        // The coroutine runs synchronously up to its first yield, so the success flag is cleared
        // before Connect can raise a connect event that sets it.
        StartCoroutine(_WaitTimeOut(false));

        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnSocketConnect);
        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketError);
        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);
        SocketManager.instance.Connect(ip, port);
    }

    /// <summary>
    /// 启协程倒计时，超出显示timeout窗口
    /// </summary>
    IEnumerator _WaitTimeOut(bool isAgain)
    {
        _isConnectSuccess=false;
        UICamera.disableTouch = true;
        // A reconnect starts the clock at _alertDelay, so the connecting alert appears on the
        // first frame and the timeout comes after 9.5 s of real time instead of 10.
        float time = isAgain ? _alertDelay : 0 ;   //主动重连时不该再延迟
        while (!_isConnectSuccess && _alertTimeOut==null)
        {
            time += Time.deltaTime;
            if (time > _timeOut)
            {
                _ShowTimeOut();
                _HideConnecting();
            }
            else if (time >= _alertDelay)
            {
                _ShowConnecting();
            }
            yield return null;
        }
        UICamera.disableTouch = false;
    }

    /// <summary>
    /// 点击panel的超时按钮
    /// </summary>
    public void Reconnect()
    {
        _Reconnect();
    }

    /// <summary>
    /// 内部重连方法
    /// </summary>
    private void _Reconnect()
    {   
        StartCoroutine(_WaitTimeOut(true));  //第二次连接再显示连接中...

        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnSocketConnect);
        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketError);
        EventManager.AddListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);
        SocketManager.instance.Reconnect();
    }

    #region socket回调事件
    /// <summary>
    /// close/socket事件移除监听
    /// </summary>
    void _OnSocketError()
    {
        // Only unsubscribes. The wait keeps running, so a closed or failed attempt ends in the
        // timeout alert and its reconnect offer.
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnSocketConnect);
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketError);
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);
    }

    void _OnSocketConnect()
    {   
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CONNECT, _OnSocketConnect);
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_CLOSE, _OnSocketError);
        EventManager.RemoveListener<System.Action>(SocketManager.instance, SocketManager.SOCKET_ERROR, _OnSocketError);        

        ProtocolManager.instance.RegistErrorHandler(_ShowErrorCode);

        _isConnectSuccess = true;
        _HideConnecting();  

        if (socketConnected != null)
        {
            socketConnected();
        }
    }
    /// <summary>
    /// 通信超时报错
    /// </summary>
    void _ShowErrorCode(int code)
    {
        // The error code's decimal text is the lookup key for the hint message.
        Hint.Show(OTManager.Get(code.ToString()));
    }
    #endregion

    #region 连接中...
    void _ShowConnecting()
    {		
        if (_alertConnecting == null)
        {
            _alertConnecting = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D).GetComponent<Alert>();
            _alertConnecting.content = OTManager.Get("alert_connecting");
            _alertConnecting.isMaskEnableTouch = false;
        }
    }
    void _HideConnecting()
    {
        if (_alertConnecting != null)
        {
            Pool.Recycle(_alertConnecting.gameObject);			
            _alertConnecting = null;
        }
    }
    #endregion

    #region 连接超时
    void _ShowTimeOut()
    {   
        if (_alertTimeOut == null)
        {
            SocketManager.instance.Close();  //断开连接不能在回调里调

            _alertTimeOut = Pool.Get("GUI_Alert_BtnOK", Scene.Instance.uiLayer2D).GetComponent<Alert>();
            _alertTimeOut.content = OTManager.Get("alert_socket_reconnect");
            _alertTimeOut.RegisterOnOK(_ContinueConnect);
            _alertTimeOut.isMaskEnableTouch = false;
        }
    }
    /// <summary>
    /// The field is cleared before _Reconnect because the new wait loop exits at once while
    /// _alertTimeOut is set.
    /// </summary>
    void _ContinueConnect()
    {
        _alertTimeOut = null;
        _Reconnect();        
    }
    #endregion
}
