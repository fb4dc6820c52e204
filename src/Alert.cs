// The game's Alert: the confirm dialog on the GUI_Alert, GUI_Alert_BtnOK and
// GUI_Alert_NoBtn prefabs, written from its callers.
using System;
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/// <summary>
/// 提示框：一段文字，确定/取消按钮。
/// A button runs its callback and then closes the alert; closing runs the close callbacks. The
/// callbacks are cleared on close, so a pooled alert starts clean.
/// </summary>
public class Alert : Panel
{
	#region 预设
	public UILabel txtContent;
	public GameObject btnOK;
	public GameObject btnCancel;
	#endregion

	/// <summary>A click on the Mask around the box cancels; false keeps the alert open.</summary>
	public bool isMaskEnableTouch = true;

	private Action _onOK;
	private Action _onCancel;
	private Action _onClose;

	public string content
	{
		get { return txtContent.text; }
		set { txtContent.text = value; }
	}

	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickOK;
		Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickCancel;
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
	}

	protected override void _Dispose()
	{
		// The children are gone already when the panel is destroyed rather than closed.
		if (btnOK == null)
			return;
		Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickOK;
		Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickCancel;
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
	}

	#region 业务逻辑
	public void SetAlertInfo(string text, Action onOK = null, Action onCancel = null)
	{
		content = text;
		_onOK = onOK;
		_onCancel = onCancel;
	}

	public void RegisterOnOK(Action onOK)
	{
		_onOK += onOK;
	}

	public void RegisterOnClose(Action onClose)
	{
		_onClose += onClose;
	}

	/// <summary>Empty text shows "diamond_not_enough"; OK opens the diamond shop.</summary>
	public void ShowDiamondNotEnough(string text = "")
	{
		SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("diamond_not_enough") : text, () =>
		{
			Facade.Instance.SendNotification(ShopNotes.SHOW_DIAMONDSHOP);
		});
	}

	/// <summary>Empty text shows "gold_not_enough"; OK opens the coin exchange.</summary>
	public void ShowMoneyNotEnough(string text = "")
	{
		SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("gold_not_enough") : text, () =>
		{
			Pool.Get(ResConfig.GUI_COIN_EXCHANGE_PANEL, Scene.Instance.uiLayer2D);
		});
	}

	/// <summary>Empty text shows "copy_lack_of_physical_power_and_buy"; OK opens the strength exchange.</summary>
	public void ShowPsNotEnough(string text = "")
	{
		SetAlertInfo(string.IsNullOrEmpty(text) ? OTManager.Get("copy_lack_of_physical_power_and_buy") : text, () =>
		{
			Pool.Get(ResConfig.GUI_PHY_STRENGTH_EXCHANGE_PANEL, Scene.Instance.uiLayer2D);
		});
	}
	#endregion

	#region 事件
	private void _OnClickOK(GameObject go)
	{
		Audio.PlayClickOk();
		Action onOK = _onOK;
		_Close();
		if (onOK != null)
			onOK();
	}

	private void _OnClickCancel(GameObject go)
	{
		Audio.PlayClickCancle();
		Action onCancel = _onCancel;
		_Close();
		if (onCancel != null)
			onCancel();
	}

	private void _OnClickMask(GameObject go)
	{
		if (isMaskEnableTouch)
			_OnClickCancel(go);
	}

	private void _Close()
	{
		Action onClose = _onClose;
		_onOK = null;
		_onCancel = null;
		_onClose = null;
		isMaskEnableTouch = true;
		ToClosePanel();
		if (onClose != null)
			onClose();
	}
	#endregion
}
