/*
 * Shows the guild-fight rules with a close button and hides the parent fight panel's buff effects
 * while open.
 */
using UnityEngine;  
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class GuildFightFulePanel : Panel
	
{
	public UILabel		txtRule;
	public UIButton		btnClose;
	private GuildFightPanel _parent;
	public GuildFightPanel parent
	{
		get {return _parent;}
		// Assigning hides the parent's buff effects at once; _Dispose turns them back on and drops
		// the reference.
		set {
			_parent = value;
			_parent.DeActivateBuffEffects();
		}
	}
	protected override void _Init ()
	{
		txtRule.text = OTManager.Get ("guild_fight_rule");
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnMaskClick;
	}
	protected override void _Dispose ()
	{
		if (_parent != null) {
			_parent.ActivateBuffEffects();
			_parent = null;
		}
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnMaskClick;
	}
	private void _OnMaskClick(GameObject go)
	{
		Audio.PlayClickClose ();
		ToClosePanel ();
	}
}
