/*
 * Asks the user to confirm an expedition reset. Confirming sends RESET_EXPEDITION_DATA and then
 * hides this dialog, while closing only hides it. Handlers are attached in _Init and detached in
 * _Dispose.
 */
using UnityEngine;
using PureMVC.Patterns;

public class ExpeditionResetPanel : Panel {
	#region member
	public UIButton btnOk;
	public UIButton btnClose;
	
	#endregion
	
	#region implements
	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(btnOk).onClick += _OnBtnOkClick;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
	}
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnOk).onClick -= _OnBtnOkClick;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
	}
	#endregion
	
	#region click handle
	void _OnBtnOkClick (GameObject go)
	{
		Facade.Instance.SendNotification("RESET_EXPEDITION_DATA");
		Facade.Instance.SendNotification("HIDE_RESET_EXPEDITION_AFFIRM_PANEL");
	}

	void _OnBtnCloseClick (GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_RESET_EXPEDITION_AFFIRM_PANEL");
	}
	#endregion

}
