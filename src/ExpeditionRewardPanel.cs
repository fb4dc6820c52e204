/*
 * Shows the money reward for the chest chosen on the expedition map. UpdateExpeditionRewardPanel
 * indexes levelRewardMoney with proxy.currentSelectReward, which ExpeditionPanel sets before
 * sending SHOW_EXPEDITION_REWARD_PANEL. Clicking the mask hides the panel.
 */
using UnityEngine;
using PureMVC.Patterns;

public class ExpeditionRewardPanel : Panel {
	#region member
	public UILabel txtRewardMoney;
	
	public ExpeditionProxy proxy
	{
		get { return Facade.Instance.RetrieveProxy (ExpeditionProxy.NAME) as ExpeditionProxy; }
	}
	#endregion
	#region implements
	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
	}
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnMaskClick;
	}
	#endregion
	
	#region click handle
	void _OnMaskClick (GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_EXPEDITION_REWARD_PANEL");
	}
	#endregion
	
	#region respond message
	public void UpdateExpeditionRewardPanel()
	{
		txtRewardMoney.text = proxy.getExpeditionDataDown.levelRewardMoney[proxy.currentSelectReward].ToString();
	}
	#endregion
}
