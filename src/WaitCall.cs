/*
 * Blocks touch while requests await replies. _send records each non-ignored code sent over a
 * connected socket and enables Update, and _receiver removes it, restoring touch and hiding the
 * alerts when none remain. Update shows a waiting alert after hintDelay and a timeout alert after
 * timeOut. Init registers both handlers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JZWLEngine.Interfaces;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net.Sockets;
using JZWLEngine.Managers;
using ServerConsts;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using UnityEngine;
using PureMVC.Core;

/// <summary>
/// Pairs a protocol code with its payload object.
/// </summary>
public class CommandData{
	public int code;
	public object data;
	public CommandData(int code, object data){
		this.code = code;
		this.data = data;
	}
}

public class WaitCall : MonoBehaviour
{
	static WaitCall _instance;
	
	const int timeOutLimit = 3;
	
	public float hintDelay = 0.5f;
	
	public float timeOut = 10f;

	float _passedTime;

	GameObject _alertConnecting;
	GameObject _alertTimeOut;

	List<int> _ignorePkg;
	
	List<int> _sendList;

	int _timeOutCount;
	
	public static WaitCall instance{
		get{
			return _instance;
		}
	}
	/// <summary>
	/// When not online, this hands out a fresh empty list, so callers see nothing pending and any
	/// changes to it are lost.
	/// </summary>
	public List<int> sendList{
		get{
			if(AccountManager.instance.isOnline){
				return _sendList;
			}else{
				return new List<int>();
			}
		}
	}
	public WaitCall(){
		_ignorePkg = new List<int>{ 
			ServerConstsEntry.HEAT, 
			ServerConstsEntry.LOGIN_UP, 
			ServerConstsEntry.RE_LOGIN_UP, 
			ServerConstsEntry.RE_LOGIN_DOWN, 
			ServerConstsEntry.RESPONSE_CODE_DOWN
		};
		_sendList = new List<int>();
	}
	/// <summary>
	/// A second instance destroys only this component. The first persists across scenes and starts
	/// disabled, so Update runs only while replies are pending.
	/// </summary>
	void Awake(){
		if(_instance != null){
			Destroy(this);
		}else{
			_instance = this;
			DontDestroyOnLoad(this);
			enabled = false;
		}
	}
	public void Init(){
		ProtocolManager.instance.RegistHandler(_send, _receiver);
	}
	void _send(int code){
		if(!SocketManager.instance.socket.Connected)
			return;
		if(_ignorePkg.Contains(code))
			return;
		_sendList.Add(code);
		// Only the first pending code resets the timer and blocks touch; later sends keep the
		// timer that is already running.
		if(!this.enabled){
			_passedTime = 0;
			UICamera.disableTouch = true;
			TouchWatcher.disableTouch = true;
			enabled = true;
		}
	}
	void _receiver(int code){
		if(_ignorePkg.Contains(code))
			return;
		if(_sendList.Count > 0){
			// Removes one occurrence of the code; touch is reset on every non-ignored reply,
			// whether or not it was pending.
			_sendList.Remove(code);
			if(_sendList.Count <= 0){
				UICamera.disableTouch = false;
				TouchWatcher.disableTouch = false;
				_passedTime = 0;
				_HideConnecting();
				_HideTimeOut();
				enabled = false;
			}
		}
		UICamera.ResetDisableTouch();
		TouchWatcher.ResetDisableTouch();
	}
	void Update(){
		_passedTime+=Time.deltaTime;
		if(_passedTime > timeOut)
		{
			_ShowTimeOut();
			_HideConnecting();
		}else if(_passedTime > hintDelay){
			_ShowConnecting();
		}
	}
	void _ShowTimeOut(){
		if(_alertTimeOut == null){
			UICamera.disableTouch = false;
			TouchWatcher.disableTouch = false;
			UICamera.ResetDisableTouch();
			TouchWatcher.ResetDisableTouch();
			_alertTimeOut = Pool.Get("GUI_Alert_BtnOK", Scene.Instance.uiLayer2D);
			_alertTimeOut.GetComponent<Alert>().content = OTManager.Get("alert_call_timeout");
			_alertTimeOut.GetComponent<Alert>().RegisterOnOK(_ContinueWait);
		}
	}
	void _HideTimeOut(){
		if(_alertTimeOut != null){
			UICamera.disableTouch = true;
			TouchWatcher.disableTouch = true;
			Pool.Recycle(_alertTimeOut);
			_alertTimeOut = null;
		}
	}
	void _ContinueWait(){
		_timeOutCount++;
		// The third OK press (timeOutLimit 3) resets the count, closes the socket and drops every
		// pending code.
		if(_timeOutCount >= timeOutLimit){
			_timeOutCount = 0;
			SocketManager.instance.socket.Close(true);
			_sendList.Clear();
		}
		if(!SocketManager.instance.socket.Connected)
		{
			SocketWacher.instance.Reconnect();
		}else if(_sendList.Count > 0){
			UICamera.disableTouch = true;
			TouchWatcher.disableTouch = true;
			// Restarting at hintDelay shows the waiting alert at once and, with the default 10 s
			// timeOut, leaves 9.5 s before timeOut is passed again.
			_passedTime = hintDelay;
			_ShowConnecting();
		}else if(_sendList.Count <= 0){
			UICamera.ResetDisableTouch();
			TouchWatcher.ResetDisableTouch();
		}
	}
	void _ShowConnecting(){
		if(_alertConnecting == null){
			_alertConnecting = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D);
			_alertConnecting.GetComponent<Alert>().content = OTManager.Get("alert_wait_call");
		}
	}
	void _HideConnecting(){
		if(_alertConnecting != null){
			Pool.Recycle(_alertConnecting);
			_alertConnecting = null;
		}
	}
}
