/*
 * Shows the localized expedition reward rule text, loaded once in _Init. The close button plays a
 * close sound and sends a hide notification.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class ExpeditionRewardRulePanel : Panel {
	#region member
	public UILabel txtRule;
	public UIButton btnClose;
	#endregion
	
	
	#region implements
	
	protected override void _Init ()
	{
		txtRule.text = OTManager.Get ("Expedition_expedition_reward_rule");
		Pool.GetComponent<UIEventListener>( btnClose ).onClick += _OnMaskClick;
	}
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
	}
	#endregion
	
	#region click handle
	void _OnMaskClick (GameObject go)
	{
		Audio.PlayClickClose();
		Facade.Instance.SendNotification("HIDE_EXPEDTION_REWARD_RELE_PANEL");
	}
	#endregion
}
