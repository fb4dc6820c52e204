/*
 * Queues outgoing packages and sends them when the socket is connected; otherwise it reconnects
 * once and, after connecting, sends a relogin sequence before flushing the queue. Sent packages
 * outside the ignore list wait in _sendingPkgs until a package with the same code arrives, and
 * ReSend queues them again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JZWLEngine.Interfaces;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net.Sockets;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using UnityEngine;
using PureMVC.Core;
using ServerConsts;

public class OfflineSender : IOfflineSender
{
	List<PackageOut> _pkgOuts;
	List<PackageOut> _sendingPkgs;
	List<int> _ignorePackageType;
	bool _isConnecting;
	public OfflineSender(){
		_pkgOuts = new List<PackageOut>();
		_sendingPkgs = new List<PackageOut>();
		_ignorePackageType = new List<int>(){ ServerConstsEntry.HEAT, ServerConstsEntry.LOGIN_UP, ServerConstsEntry.RE_LOGIN_UP, ServerConstsEntry.RE_LOGIN_DOWN, ServerConstsEntry.RESPONSE_CODE_DOWN,ServerConstsEntry.OFFLINE_EVENT_END_DOWN};
		ProtocolManager.instance.RegistHandler(null, _OnReceive);
	}
	public void Send(int code, object data){
		// A code already waiting in the queue is not queued again, so repeated requests before a
		// flush collapse into the first one.
		if(!_pkgOuts.Exists(it=>it.code == code)){
			_pkgOuts.Add(_BuildPackageOut(code, data));
			_SendPackage();
		}
	}
	public void ReSend(){
		_pkgOuts.AddRange(_sendingPkgs);
		_sendingPkgs = new List<PackageOut>();
		_SendPackage();
	}
	void _SendPackage(){
		if(SocketManager.instance.socket.Connected){
			_Send();
		}
		else{
			if(_pkgOuts.Count > 0){
				// While offline, packages with ignored codes are dropped, and _isConnecting stops
				// a second reconnect from starting while one is pending.
				for(int i = _pkgOuts.Count - 1; i >=0; --i){
					if(_ignorePackageType.Contains(_pkgOuts[i].code))
						_pkgOuts.RemoveAt(i);
				}
				if(_pkgOuts.Count > 0 && !_isConnecting){
					_isConnecting = true;
					SocketWacher.instance.socketConnected += _instance_socketConnected;
					SocketWacher.instance.Reconnect();
				}
			}
		}
	}
	private PackageOut _BuildPackageOut(int code, object data){
		PackageOut po = new PackageOut(code);
		if(data != null)
			PackageConverter.ObjectToPackage(data, po);
		return po;
	}
	void _instance_socketConnected ()
	{
		SocketWacher.instance.socketConnected -= _instance_socketConnected;
		_isConnecting = false;
		_ReLogin();
	}
	void _ReLogin(){
		// On reconnect, a ReconnectUp package goes first, followed by three packages with no body,
		// before the queued ones.
		NetManager.sendFunction(_BuildPackageOut(10001,new ReconnectUp{
			sn = AccountManager.instance.gameServer.serverNo,
			playerId = PlayerManager.me.playerId,
			gameId = AccountManager.instance.mainPlatformId,
			loginWay = GameConfig.LOGINWAY,
			accName = AccountManager.instance.mainUserId,
			ticket=AccountManager.instance.gameTick,
			BindPlatform = GameConfig.PLATFORM_GAMEID, 
			BindUserId = GameConfig.PLATFORMACCOUNT, 
			UserName = SDKHelper.instance.socialUserName, 
			FromDevice = AccountManager.instance.devicesInfo
		}));
		
		NetManager.sendFunction(_BuildPackageOut(13001, null));
		NetManager.sendFunction(_BuildPackageOut(19004, null));
		NetManager.sendFunction(_BuildPackageOut(16000, null));
		_Send();
	}
	void _Send(){
		// The loop runs backwards so RemoveAt does not skip items, which also sends the queue
		// newest first. Every package is sent, but only non-ignored ones are tracked for a reply.
		for(int i = _pkgOuts.Count - 1; i >=0; --i){
			if(!_ignorePackageType.Contains(_pkgOuts[i].code)){
				_sendingPkgs.Add(_pkgOuts[i]);
				SenderWatcher.instance.OnSend();
			}
			NetManager.sendFunction(_pkgOuts[i]);
			_pkgOuts.RemoveAt(i);
		}
	}
	void _OnReceive(int code){
		// Each reply clears only the first waiting package with that code.
		PackageOut po = _sendingPkgs.Find(it=>it.code == code);
		if(po != null){
			_sendingPkgs.Remove(po);
			SenderWatcher.instance.OnReceive();
		}
	}
}
