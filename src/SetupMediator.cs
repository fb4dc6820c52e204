/*
 * Owns the setup-area panels and opens or closes them in response to SetupNotes notifications.
 * Each show case fetches a prefab from Pool onto the 2D UI layer and keeps its component in a
 * field, and each hide case recycles the object through that field. Bind-mail opens one of two
 * panels depending on whether the account already has a mail, and the success panel is filled from
 * a three-string body. The invitation and exchange dialogs share one prefab and differ only in the
 * title, placeholder and code type passed to Init.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;


public class SetupMediator : Mediator
{
	/// <summary>
	/// This hides the base NAME, so SetupModule can register and remove the mediator under this
	/// key.
	/// </summary>
	public static new string NAME = "SetupMediator";

	/// <summary>
	/// 设置界面
	/// </summary>
	private SetupPanel _setupPanel;
	
	/// <summary>
	/// 绑定邮箱面板
	/// </summary>
	private BindMailPanel _bindMailPanel;
	
	/// <summary>
	/// 邮箱已绑定
	/// </summary>
	private MailBindedPanel _mailBindedPanel;
	
	/// <summary>
	/// 绑定邮箱成功面板
	/// </summary>
	private BindMailSuccessPanel _bindMailSuccessPanel;
	
	/// <summary>
	/// 发送密码界面
	/// </summary>
	private PsdSendPanel _psdSendPanel;
	
	/// <summary>
	/// 系统设置
	/// </summary>
	private SystemSetingPanel m_SystemSetingPanel;
	
	/// <summary>
	/// 兑换码输入界面
	/// </summary>
	private ExchangCodePanel m_ExchangeCodePanel;
	
	/// <summary>
	/// 奖励码输入界面
	/// </summary>
	private ExchangCodePanel m_RewardCodePanel;
	
	public SetupMediator () : base (NAME)
	{
		
	}
	
	/// <summary>
	/// Only the names listed here reach HandleNotification, so any new case there also needs an
	/// entry here.
	/// </summary>
	public override IList<string> ListNotificationInterests ()
	{
		List<string> result = new List<string> ();
		result.Add (SetupNotes.SETUP_SHOW);
		result.Add (SetupNotes.SETUP_HIDE);
		result.Add (SetupNotes.SHOW_BIND_MAIL);
		result.Add (SetupNotes.HIDE_BIND_MAIL);
		result.Add (SetupNotes.BIND_MAIL_ERROR);
		result.Add (SetupNotes.SHOW_BIND_MAIL_SUCCESS);
		result.Add (SetupNotes.HIDE_BIND_MAIL_SUCCESS);
		result.Add (SetupNotes.SHOW_SYSTEM_SETING);
		result.Add (SetupNotes.HIDE_SYSTEM_SETING);
		result.Add (SetupNotes.SHOW_INVITATION_CODE);
		result.Add (SetupNotes.HIDE_INVITATION_CODE);
		result.Add (SetupNotes.SHOW_EXCHANGE_CODE);
		result.Add (SetupNotes.HIDE_EXCHANGE_CODE);
		
		return result;
	}
	
	public override void HandleNotification (INotification notification)
	{
		switch (notification.Name){
		case SetupNotes.SETUP_SHOW:
			GameObject setupPanle = Pool.Get ("GUI_SetupPanel", Scene.Instance.uiLayer2D);
			_setupPanel = setupPanle.GetComponent<SetupPanel> ();
			break;
		case SetupNotes.SETUP_HIDE:
			// This relies on SETUP_SHOW having stored the panel first.
			Pool.Recycle (_setupPanel.gameObject);
			_setupPanel = null;
			break;
		case SetupNotes.SHOW_BIND_MAIL:
			JZLog.Log (AccountManager.instance.account.mail);
			// A null or empty mail opens the bind form. An existing mail opens the already-bound
			// panel instead.
			if (string.IsNullOrEmpty (AccountManager.instance.account.mail)) {
				GameObject bindMailPanel = Pool.Get ("GUI_BindMail", Scene.Instance.uiLayer2D);
				_bindMailPanel = bindMailPanel.GetComponent<BindMailPanel> ();
			} else {
				GameObject mailBindedPanel = Pool.Get ("GUI_MailBindedPanel", Scene.Instance.uiLayer2D);
				_mailBindedPanel = mailBindedPanel.GetComponent<MailBindedPanel> ();
			}
			break;
		case SetupNotes.BIND_MAIL_ERROR:
			Hint.Show (JZWLEngine.Managers.OTManager.Get("please_input_correct_mail"));
			break;
		case SetupNotes.HIDE_BIND_MAIL:
			// Both fields are checked because either panel may be the one open. Each is cleared
			// after recycling, so a repeated hide does nothing.
			if (_bindMailPanel != null) {
				Pool.Recycle (_bindMailPanel.gameObject);
				_bindMailPanel = null;
			}
			if (_mailBindedPanel != null) {
				Pool.Recycle (_mailBindedPanel.gameObject);
				_mailBindedPanel = null;
			}
			break;
		case SetupNotes.SHOW_BIND_MAIL_SUCCESS:
			GameObject bindMailSuccessPanel = Pool.Get ("GUI_BindMailSuccess", Scene.Instance.uiLayer2D);
			_bindMailSuccessPanel = bindMailSuccessPanel.GetComponent<BindMailSuccessPanel> ();
			// The body must be a string array of mail, user id and password in that order, as
			// SetupProxy._OnBindMailComplete builds it.
			string[] content = notification.Body as string[];
			_bindMailSuccessPanel.SetContent (content [0], content [1], content [2]);
			break;
		case SetupNotes.HIDE_BIND_MAIL_SUCCESS:
			Pool.Recycle (_bindMailSuccessPanel.gameObject);
			_bindMailSuccessPanel = null;
			break;
		case SetupNotes.SHOW_SYSTEM_SETING:
			GameObject systemSetingPanel = Pool.Get ("GUI_SystemSetingPanel", Scene.Instance.uiLayer2D);
			m_SystemSetingPanel = systemSetingPanel.GetComponent<SystemSetingPanel> ();
			break;
		case SetupNotes.HIDE_SYSTEM_SETING:
			// The null check lets a hide arrive before any show without failing.
			if(m_SystemSetingPanel != null){
				Pool.Recycle(m_SystemSetingPanel.gameObject);
			}
			break;
		case SetupNotes.SHOW_INVITATION_CODE:
			// A panel is fetched only while the field is null, so repeated show notifications do
			// not stack dialogs.
			if(m_ExchangeCodePanel == null)
			{
				GameObject exchangeCodePanel = Pool.Get("GUI_ExchangeCodeInputPanel", Scene.Instance.uiLayer2D);
				m_ExchangeCodePanel = exchangeCodePanel.GetComponent<ExchangCodePanel>();
				m_ExchangeCodePanel.Init(JZWLEngine.Managers.OTManager.Get("setup_invitation_title"),JZWLEngine.Managers.OTManager.Get("setup_invitation_default_value"),Global.CodeType.Invitation);
			}
			break;
		case SetupNotes.HIDE_INVITATION_CODE:
			if(m_ExchangeCodePanel != null)
			{
				Pool.Recycle(m_ExchangeCodePanel.gameObject);
			}
			break;
		case SetupNotes.SHOW_EXCHANGE_CODE:
			// Uses the same prefab as the invitation dialog but keeps it in its own field, so the
			// two dialogs are tracked separately.
			if(m_RewardCodePanel == null)
			{
				GameObject exchangeCodePanel = Pool.Get("GUI_ExchangeCodeInputPanel", Scene.Instance.uiLayer2D);
				m_RewardCodePanel = exchangeCodePanel.GetComponent<ExchangCodePanel>();
				m_RewardCodePanel.Init(JZWLEngine.Managers.OTManager.Get("setup_exchange_title"),JZWLEngine.Managers.OTManager.Get("setup_exchange_default_value"),Global.CodeType.Exchange);
			}
			break;
		case SetupNotes.HIDE_EXCHANGE_CODE:
			if(m_RewardCodePanel != null)
			{
				Pool.Recycle(m_RewardCodePanel.gameObject);
			}
			break;
		default:
			break;
		}
	}
}
