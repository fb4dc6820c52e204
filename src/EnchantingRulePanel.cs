/*
 * Shows the enchanting rules text in a panel. Clicking its close button sends a PureMVC
 * notification asking for the panel to be hidden.
 */
using UnityEngine;

using JZWLEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

public class EnchantingRulePanel : Panel
{
	#region Properties

	public UIButton btnClose;
	public UILabel txtRule;
	#endregion
		
	public void UpdateEnchantingRulePanel()
	{
		// The text comes from OTManager under a fixed key, so changing the rules means changing
		// that entry, not this panel.
		txtRule.text = OTManager.Get("enchanting_rule");
	}

    #region 重载

    protected override void _Init()
    {
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
    }

    #endregion
		
	#region 按钮事件
	
	private void _OnClickClose(GameObject go)
	{
		facade.SendNotification(EnchantingNote.HIDE_ENCHANTING_RULE_PANEL);
	}
	#endregion
}
