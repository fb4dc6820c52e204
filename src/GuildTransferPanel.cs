/*
 * Lists guild members for an ownership transfer: _Init listens for GuildManager's
 * GUILD_UPDATE_MEMBERS event and requests the list with the guild id, and each update rebuilds one
 * GuildOwnerTransferItem per member.
 */
using System;
using System.Linq;
using JZWLEngine;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using UnityEngine;

public class GuildTransferPanel : Panel {
	public UILabel title;
	public UIButton closeBtn;
	public Phalanx content;
	protected override void _Init ()
	{
		// The listener is added before the request is sent, so a reply raised during the request
		// is not missed.
		EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);
		this._AddButtonEvents();
		this._RequestMemberList();
		
	}
	protected override void _Dispose ()
	{
		EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_MEMBERS", OnUpdateMember);
		this._RemoveButtonEvents();
	}
	void _OnClosePanel(GameObject go){
		Audio.PlayClickClose();
				this.ToClosePanel();
	}
	void OnUpdateMember(params object[] args){
		JZLog.Log("Update member");
		content.Reset(GuildManager.instance.MemberData.Count, 1, GuildManager.instance.MemberData.Count + 1);
		JZLog.Log("Member Count: " + GuildManager.instance.MemberData.Count);
		// The loop is bounded by content.items and indexes MemberData with the same i, so item i
		// shows member i.
		for(int i = 0; i < content.items.Count; ++i){
			GuildOwnerTransferItem item = content.Get(i).GetComponent<GuildOwnerTransferItem>();
			object[] data = GuildManager.instance.MemberData[i];
			item.MemberInfo(data, 2);
		}
	}
	void _RequestMemberList(){
		Facade.Instance.SendNotification("GUILD_MEMEBERS", GuildManager.instance.GuildData.guild_id);
	}
	private void _AddButtonEvents(){
		Pool.GetComponent<UIEventListener>(closeBtn).onClick += _OnClosePanel;
	}
	private void _RemoveButtonEvents(){
		Pool.GetComponent<UIEventListener>(closeBtn).onClick -= _OnClosePanel;
	}

}
