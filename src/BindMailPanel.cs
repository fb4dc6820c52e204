/*
 * Collects an email address to bind to the current account. It shows the account's user id, checks
 * the typed address against a pattern when OK is pressed, then either sends a BIND_MAIL
 * notification carrying the address or reveals a hint label. Pressing the input hides that hint
 * again, and Cancel asks the mediator to hide the panel. Handlers hooked in _Init are removed in
 * _Dispose.
 */
using UnityEngine;
using System.Text.RegularExpressions;

/// <summary>
/// 绑定邮箱界面
/// </summary>
public class BindMailPanel : Panel
{
	/// <summary>
	/// 确认按钮
	/// </summary>
	public UIButton btnOK;
	/// <summary>
	/// 取消按钮
	/// </summary>
	public UIButton btnCancel;
	
	/// <summary>
	/// 用户账号
	/// </summary>
	public UILabel txtAccount;
	/// <summary>
	/// 邮箱输入
	/// </summary>
	public UIInput txtMail;
	/// <summary>
	/// 提示文本
	/// </summary>
	public UILabel txtHint;
	
	protected override void _Init ()
	{	
		Pool.GetComponent<UIEventListener> (btnOK.gameObject).onClick += _OnClickBtnOK;
		Pool.GetComponent<UIEventListener> (btnCancel.gameObject).onClick += _OnClickBtnCancel;
		
		// The account label is filled once here, so it does not follow later account changes while
		// the panel stays open.
		txtAccount.text = AccountManager.instance.account.userId.ToString ();
		Pool.GetComponent<UIEventListener> (txtMail.gameObject).onPress += _OnPressInputMail;
	}
	
	/// <summary>
	/// 按下输入
	/// </summary>
	private void _OnPressInputMail (GameObject go, bool state)
	{
		txtHint.enabled = false;
	}
	
	/// <summary>
	/// 邮箱地址是否正确
	/// </summary>
	private bool _IsMail ()
	{
		Regex re = new Regex (@"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$");
		return re.Match (txtMail.value).Success;
	}
	
	/// <summary>
	/// 点击OK
	/// </summary>
	private void _OnClickBtnOK (GameObject go)
	{
		if (_IsMail ()) {
			// The address is the notification body, which CmdBindMail reads as a string and passes
			// on to SetupProxy.BindMail.
			PureMVC.Patterns.Facade.Instance.SendNotification (SetupNotes.BIND_MAIL, txtMail.value);
		} else {
			txtHint.enabled = true;
		}
	}
	
	/// <summary>
	/// 点击取消按钮
	/// </summary>
	private void _OnClickBtnCancel (GameObject go)
	{
		PureMVC.Patterns.Facade.Instance.SendNotification (SetupNotes.HIDE_BIND_MAIL);
	}
	
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener> (txtMail.gameObject).onPress -= _OnPressInputMail;
		Pool.GetComponent<UIEventListener> (btnOK.gameObject).onClick -= _OnClickBtnOK;
		Pool.GetComponent<UIEventListener> (btnCancel.gameObject).onClick -= _OnClickBtnCancel;
	}
	
}
