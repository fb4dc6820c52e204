/*
 * Lets the player pick a new name, either typed or built by joining one random part from each of
 * three lists loaded from the PlayerNameTpl template. OK rejects empty input and any length
 * outside 4 to 12 as measured by TextUtil.StrLength, then stores the name on PlayerProxy. When
 * hadMotifyName is 0, a confirm alert sends MOTIFY_PLAYERNAME with type 1 and the current icon.
 * Otherwise the charge panel is requested instead.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProtocol;

/// <summary>
/// 玩家修改姓名界面
/// </summary>
public class PlayerMotifyNamePanel : Panel
{
	const int NAMEMINLENGTH = 4;
	const int NAMEMAXLENGTH = 12;
	public UIButton btnCancle;
	public UIButton btnOk;
	public UIButton btnRand;
	public UIInput inputName;
	private PlayerNameTpl nameTpl;
	private List<string> nameA;
	private List<string> nameB;
	private List<string> nameC;
	private string _pleaseInputName;
	private string _nameLimit;
	
	public PlayerProxy proxy
	{
		get
		{
			// The proxy is looked up from the facade on every access rather than cached.
			return PureMVC.Patterns.Facade.Instance.RetrieveProxy (PlayerProxy.NAME) as PlayerProxy;
		}
	}
	
	protected override void _Init ()
	{
		_pleaseInputName = JZWLEngine.Managers.OTManager.Get("please_input_name");
		_nameLimit = JZWLEngine.Managers.OTManager.Get("name_limit");
		Pool.GetComponent<UIEventListener> (btnCancle.gameObject).onClick += _OnCancleBtnClick;
		Pool.GetComponent<UIEventListener> (btnOk.gameObject).onClick += _OnOKBtnClick;
		Pool.GetComponent<UIEventListener> (btnRand.gameObject).onClick += _OnRandBtnClick;
		// Only the first template entry is used, and each of its three lists needs at least one
		// item for the random pick to index into.
		nameTpl = Resourcer.Get<PlayerNameTpl> ("TPL", "PlayerNameTpl");
		nameA = nameTpl.tpls [0].nameA;
		nameB = nameTpl.tpls [0].nameB;
		nameC = nameTpl.tpls [0].nameC;
	}
	
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener> (btnCancle.gameObject).onClick -= _OnCancleBtnClick;
		Pool.GetComponent<UIEventListener> (btnOk.gameObject).onClick -= _OnOKBtnClick;
		Pool.GetComponent<UIEventListener> (btnRand.gameObject).onClick -= _OnRandBtnClick;
	}
	
	private void _OnSelect (GameObject go)
	{
		
	}
	
	private void _OnRandBtnClick (GameObject go)
	{
		Audio.PlayClickOk ();
		// Random.Range with int arguments excludes its upper bound, so each index stays within its
		// list.
		inputName.value = nameA [Random.Range (0, nameA.Count)] + nameB [Random.Range (0, nameB.Count)] + nameC [Random.Range (0, nameC.Count)];
		// Cuts the joined name to at most 11 characters. A 14-character result keeps its first 11,
		// and shorter names stay whole.
		inputName.value = inputName.value.Substring (0, System.Math.Min (inputName.value.Length, 11));
	}
	
	private void _OnOKBtnClick (GameObject go)
	{
		Audio.PlayClickOk ();
		if (string.IsNullOrEmpty (inputName.value)) {
			Hint.Show (_pleaseInputName);
			return;
		}
		
		int cc = TextUtil.StrLength (inputName.value);
		// The length check uses TextUtil.StrLength rather than the plain string length.
		if (cc < NAMEMINLENGTH || cc > NAMEMAXLENGTH) {
			Hint.Show (_nameLimit);
			return;
		}
		JZLog.Log (inputName.value);
		// The alert callback reads the name back from the proxy when confirmed, not from the input
		// field.
		proxy.playerInputNewName = inputName.value;
		// hadMotifyName of 0 takes the confirm-alert path; any other value requests the charge
		// panel.
		if (PlayerManager.me.hadMotifyName == 0) {
			Pool.Get ("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert> ().SetAlertInfo (JZWLEngine.Managers.OTManager.Get ("first_motifyname_free"), () => {
				PureMVC.Patterns.Facade.Instance.SendNotification ("MOTIFY_PLAYERNAME", new Motify_Player_Info_Up (){ name = proxy.playerInputNewName,
					type = 1,
					icon = PlayerManager.me.playerIcon
				});
				// The panel is hidden only inside the confirm callback, after the rename request
				// has been sent.
				PureMVC.Patterns.Facade.Instance.SendNotification ("HIDE_MOTIFY_PLAYERNAME_PANEL");
			}, null);
		} else {
			PureMVC.Patterns.Facade.Instance.SendNotification ("SHOW_MOTIFY_PLAYERNAME_CHARGE_PANEL");
		}
	}
	
	private void _OnCancleBtnClick (GameObject go)
	{
		Audio.PlayClickCancle ();
		PureMVC.Patterns.Facade.Instance.SendNotification ("HIDE_MOTIFY_PLAYERNAME_PANEL");
	}
	
}
