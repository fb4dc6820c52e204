/*
 * Tracks outstanding protocol sends and blocks touch input while any are pending. It shows a
 * "connecting" alert after a short delay and a timeout alert with a retry button after a longer
 * one. OnSend raises the pending count and starts the watch coroutine when the count leaves zero,
 * and OnReceive lowers it and hides both alerts once it reaches zero. Retry zeroes the count,
 * closes the socket and asks the offline sender to resend. The singleton lives on its own
 * GameObject, created on first access and kept across scenes.
 */
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers;
using JZWLEngine.Interfaces;

public class SenderWatcher : MonoBehaviour {

    Alert _alertConnecting;  //连接中,请稍候...
    Alert _alertTimeOut;     //通信超时, 请返回"重试"

    float _alertDelay = 0.5f;   //时间过多少秒显示"连接中"
    float _timeOut = 10;   //通信超时

    IOfflineSender _sender;

    int _sendCount;
    public int sendCount { get { return _sendCount; } }

    static SenderWatcher _instance;
    public static SenderWatcher instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameObject("SenderWatcher").AddComponent<SenderWatcher>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        GameObject.DontDestroyOnLoad(this);
    }
    public void Init()
    {
        _sender=ProtocolManager.instance.offlineSender;        
    }

    /// <summary>
    /// 发送协议时
    /// </summary>
    public void OnSend()
    {   
        _sendCount++;
        // After the increment the count is 1 only for the first outstanding send, so later sends
        // join the running watch instead of starting another.
        if (_sendCount <= 1)      //只开一个定时器
        {            
            StartCoroutine(_WaitTimeOut());
        }
    }

    IEnumerator _WaitTimeOut()
    {   
        UICamera.disableTouch = true;
        float time = 0;
        // The loop runs until every send is answered or the timeout alert exists. The connecting
        // alert shows from 0.5 s, and after 10 s it is swapped for the timeout alert, which ends
        // the loop and re-enables touch.
        while (_sendCount > 0 && _alertTimeOut==null)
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
    /// 接收协议后
    /// </summary>
    public void OnReceive()
    {
        // Extra receives can push the count below zero, and any value at or below zero still hides
        // both alerts.
        _sendCount--;
        if (_sendCount <= 0)
        {
            _HideConnecting();
            _HideTimeOut();
        }
    }
	
    #region 超时提示
    void _ShowTimeOut()
    {
        if (_alertTimeOut == null)
        {
            _alertTimeOut = Pool.Get("GUI_Alert_BtnOK", Scene.Instance.uiLayer2D).GetComponent<Alert>();
            _alertTimeOut.content = OTManager.Get("alert_call_timeout");
            _alertTimeOut.RegisterOnOK(_TryAgain);
            _alertTimeOut.isMaskEnableTouch = false;            
        }
    }
    void _HideTimeOut()
    {
        if (_alertTimeOut != null)
        {
            Pool.Recycle(_alertTimeOut.gameObject);
            _alertTimeOut = null;
        }
    }
    #endregion

    public void ResetSendCount()
    {
        _sendCount = 0;
    }

    /// <summary>
    /// 点击重试时
    /// </summary>
    void _TryAgain()
    {
        // With the count at zero, the next OnSend starts a fresh watch coroutine.
        _sendCount = 0;   //恢复为0，确保"通信超时"可再次点击
        SocketManager.instance.Close();  //手动断开socket		
		ProtocolManager.instance.offlineSender.ReSend();
    }


    #region 连接提示
    void _ShowConnecting()
    {		
        if (_alertConnecting == null)
        {
            _alertConnecting = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D).GetComponent<Alert>();
            _alertConnecting.content = OTManager.Get("alert_wait_call");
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
}
