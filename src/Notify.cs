// The game's Notify: the notice with one OK button on the GUI_Notify prefab,
// written from its callers.
using System;
using UnityEngine;

/// <summary>
/// 通知：一段文字和确定按钮。OK closes the notice and then runs the callback, if any.
/// </summary>
public class Notify : Panel
{
	#region 预设
	public UILabel txtContent;
	public GameObject btnOK;
	#endregion

	private Action _onOK;

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickOK;
	}

	protected override void _Dispose()
	{
		// The children are gone already when the panel is destroyed rather than closed.
		if (btnOK == null)
			return;
		Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickOK;
	}

	public void SetNotify(string text, Action onOK = null)
	{
		txtContent.text = text;
		_onOK = onOK;
	}

	private void _OnClickOK(GameObject go)
	{
		Audio.PlayClickOk();
		Action onOK = _onOK;
		_onOK = null;
		ToClosePanel();
		if (onOK != null)
			onOK();
	}
}
