/*
 * One input dialog serves two kinds of code. Init sets the title, the placeholder text and a code
 * type. That type decides which protocol message Enter sends and which hide notification Close
 * raises. The typed value is trimmed before sending, and replies on the same message ids are
 * handled in SetupProxy.
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class ExchangCodePanel : Panel 
{
	/// <summary>
	/// 输入框
	/// </summary>
	public UIInput m_Input;
	
	/// <summary>
	/// 确定按钮
	/// </summary>
	public UIButton m_btnEnter;
	
	/// <summary>
	/// 关闭按钮
	/// </summary>
	public UIButton m_btnClose;
	
	/// <summary>
	/// 标题
	/// </summary>
	public UILabel m_labTitle;
	
	/// <summary>
	/// 类型
	/// </summary>
	private Global.CodeType m_CodeType;
	
	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(m_btnEnter.gameObject).onClick += _OnClickEnter;
		Pool.GetComponent<UIEventListener>(m_btnClose.gameObject).onClick += _OnClickClose;
	}
	
	/// <summary>
	/// SetupMediator calls this right after fetching the panel, and both button handlers switch on
	/// the stored type.
	/// </summary>
	public void Init(string title,string defaultValue,Global.CodeType codeType)
	{
		m_labTitle.text = title;
		m_Input.defaultText = defaultValue;
		m_CodeType = codeType;
	}
	
	private void _OnClickClose(GameObject go)
	{
		switch(m_CodeType)
		{
		// Close hides the panel only for the two known types; any other value leaves the dialog
		// open.
		case Global.CodeType.Invitation:
			Facade.Instance.SendNotification(SetupNotes.HIDE_INVITATION_CODE);
			break;
		case Global.CodeType.Exchange:
			Facade.Instance.SendNotification(SetupNotes.HIDE_EXCHANGE_CODE);
			break;
		default:
			break;
		}
		
	}
	
	private void _OnClickEnter(GameObject go)
	{
		switch(m_CodeType)
		{
		case Global.CodeType.Invitation:
			// The invitation code and the reward code go out under different message ids with
			// different body types.
			ProtocolManager.instance.SendMessage(25000, new NetProtocol.InvitationCodeUp(){code = m_Input.value.Trim()});
			break;
		case Global.CodeType.Exchange:
			ProtocolManager.instance.SendMessage(13106, new NetProtocol.SeedRewardCode(){rewardCode = m_Input.value.Trim()});
			break;
		default:
			break;
		}
	}
}
