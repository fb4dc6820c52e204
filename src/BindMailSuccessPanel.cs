/*
 * Shows the mail, user id and password returned after a successful bind. The mediator fills them
 * through SetContent right after fetching the panel, and OK closes this panel and the bind form
 * together.
 */
using UnityEngine;

/// <summary>
/// 绑定邮件成功面板
/// </summary>
public class BindMailSuccessPanel : Panel
{
	/// <summary>
	/// 账号
	/// </summary>
	public UILabel txtAccount;
	/// <summary>
	/// 邮箱
	/// </summary>
	public UILabel txtMail;
	/// <summary>
	/// 密码
	/// </summary>
	public UILabel txtPsd;
	/// <summary>
	/// ok按钮
	/// </summary>
	public UIButton btnOK;

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener> (btnOK.gameObject).onClick += _OnClickBtnOK;
	}
	
	public void SetContent (string mail, string account, string psd)
	{
		txtMail.text = mail;
		txtAccount.text = account;
		txtPsd.text = psd;
	}

	private void _OnClickBtnOK (GameObject go)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification (SetupNotes.HIDE_BIND_MAIL_SUCCESS);
		// Both notes are sent so that closing this panel also closes whichever bind-mail panel the
		// mediator still holds.
		PureMVC.Patterns.Facade.Instance.SendNotification (SetupNotes.HIDE_BIND_MAIL);
	}
	
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener> (btnOK.gameObject).onClick -= _OnClickBtnOK;
	}
}
