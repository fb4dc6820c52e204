/*
 * Handles the server side of the setup area. It sends bind-mail, password-recovery and
 * invitation-code requests, and turns the replies into notifications and hints. Listeners for
 * messages 11000, 11001, 25000 and 13106 are attached in OnRegister and detached in OnRemove, so
 * replies are handled only while the proxy is registered. A bind reply of 0 updates the stored
 * account and opens the success panel, and any other result raises BIND_MAIL_ERROR.
 */
using PureMVC.Patterns;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using NetProtocol;

/// <summary>
/// 设置模块数据
/// </summary>
public class SetupProxy : Proxy
{
	
	/// <summary>
	/// 名称
	/// </summary>
	public new static string NAME = "SetupProxy";
	
	public SetupProxy () : base (NAME)
	{
		
	}
	
	public override void OnRegister ()
	{
		ProtocolManager.AddListener<PtAction> (11001, _OnBackPsdComplete);
		ProtocolManager.AddListener<PtAction<BindMailDown>> (11000, _OnBindMailComplete);
		ProtocolManager.AddListener<PtAction> (25000, _OnInvitationCodeDown);
		ProtocolManager.AddListener<PtAction> (13106, _OnRewardCodeDown);
	}
	
	void _OnRewardCodeDown(int errCode)
	{
		// Only a zero result shows the success hint. The reward code dialog stays open either way.
		if(errCode == 0)
		{
			Hint.Show(JZWLEngine.Managers.OTManager.Get("setup_exchange_success"));
		}
	}
	
	void _OnInvitationCodeDown(int errCode)
	{
		UnityEngine.Debug.Log(errCode);
		if(errCode == 0)
		{
			// Unlike the reward reply, a successful invitation reply also closes its input dialog
			// before showing the hint.
			this.SendNotification(SetupNotes.HIDE_INVITATION_CODE);
			Hint.Show(JZWLEngine.Managers.OTManager.Get("invitation_code_suc"));
		}
	}
	
	/// <summary>
	/// 找回密码响应
	/// </summary>
	private void _OnBackPsdComplete (int obj)
	{
		// Only a zero result raises SHOW_PSD_SEND; other results get no reaction.
		if (obj == 0) {
			SendNotification("SHOW_PSD_SEND");
		}
	}

	public override void OnRemove ()
	{
		ProtocolManager.RemoveListener<PtAction> (11001, _OnBackPsdComplete);
		ProtocolManager.RemoveListener<PtAction<BindMailDown>> (11000, _OnBindMailComplete);
		ProtocolManager.RemoveListener<PtAction>(25000, _OnInvitationCodeDown);
		ProtocolManager.RemoveListener<PtAction>(13106, _OnRewardCodeDown);
	}
	
	/// <summary>
	/// 绑定邮箱响应
	/// </summary>
	private void _OnBindMailComplete (int obj, BindMailDown down = null)
	{
		if (obj == 0) {
			// The reply body is read only on success. The account is rebuilt from the stored UDID
			// plus the reply's user id and mail.
			AccountManager.instance.Update (new Account(){udid = AccountManager.instance.UDID, userId = down.userId, mail = down.mail});
			// SetupMediator reads this array by position: mail, user id as text, then password.
			SendNotification (SetupNotes.SHOW_BIND_MAIL_SUCCESS, new string[]{ down.mail, down.userId.ToString (), down.psd });
		} else {
			SendNotification (SetupNotes.BIND_MAIL_ERROR);
		}
	}
	
	/// <summary>
	/// 绑定邮箱
	/// </summary>
	public void BindMail (string mail)
	{
		// The reply arrives through _OnBindMailComplete on the same message id.
		ProtocolManager.instance.SendMessage (11000, new BindMailUp (){sn = AccountManager.instance.gameServer.serverNo, mail = mail});
	}
	
	/// <summary>
	/// 通过邮箱找回密码
	/// </summary>
	public void BackPsd ()
	{
		// Sends the mail already stored on the account rather than a typed address.
		ProtocolManager.instance.SendMessage (11001, new InGameBackPsdByMailUp (){sn = AccountManager.instance.gameServer.serverNo, mail = AccountManager.instance.account.mail});
	}

	/// <summary>
	/// 发送玩家邀请码
	/// </summary>
	public void SendInvitationCode(string invitationCode)
	{
		// The reply on this id is handled by _OnInvitationCodeDown.
		ProtocolManager.instance.SendMessage(25000,new InvitationCodeUp(){code = invitationCode});
	}
	
	
}
