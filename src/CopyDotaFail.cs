/*
 * Defeat panel for a Dota battle. _Init wires the menu and data buttons and, in guild battles,
 * fills the buff label and subscribes to GUILD_UPDATE_ONESELF_INFO so that UpdatePanel can refresh
 * it. _Dispose removes exactly those handlers, so the two methods must stay in step.
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;
public class CopyDotaFail : Panel 
{
	/// <summary>
	/// Resolved once, when the component instance is created, so DotaProxy must already be
	/// registered with the facade by then.
	/// </summary>
	DotaProxy proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
	public UIButton btnMenu;
	public UIButton btnData;
	public UILabel textGuildFailBuf;	
	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnMenu).onClick += _OnClickBtnMenu;
		Pool.GetComponent<UIEventListener>(btnData).onClick += _OnClickBtnData;
		// The label argument is buffAdd plus 15; with buffAdd 3 the text receives 18. The label is
		// optional in the prefab, hence the null check.
		if(proxy.type == DotaType.GuildDota && textGuildFailBuf != null)
			textGuildFailBuf.text = OTManager.Get("guild_fight_add_fail_buf", new string[]{(5+GuildManager.instance.oneselfData.buffAdd+10).ToString()});

		EventManager.instance.AddEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO",UpdatePanel);
	}
	
	void UpdatePanel(params object[] args)
	{
		if(proxy.type == DotaType.GuildDota && textGuildFailBuf != null)
			textGuildFailBuf.text = OTManager.Get("guild_fight_add_fail_buf", new string[]{GuildManager.instance.oneselfData.buffAdd.ToString()});
	}
	
	void _OnClickBtnData(GameObject go){
		Pool.Get("GUI_DotaDataUI", Scene.Instance.uiLayer2D);
	}

	/// <summary>
	/// Recycles the panel, drops the Dota module, then sends the battle data with false;
	/// CopyDotaReward's next button sends the same notification with true.
	/// </summary>
	void _OnClickBtnMenu(GameObject go){
		JZLog.Log("_OnClickBtnMenu");
		Pool.Recycle(gameObject);
		var data = proxy.data;
		ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
		JZLog.Log("EXTERNAL_EXIT_DOTA");
		Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA",new object[]{data,false});
		
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnMenu).onClick -= _OnClickBtnMenu;
		Pool.GetComponent<UIEventListener>(btnData).onClick -= _OnClickBtnData;
		EventManager.instance.RemoveEventListener(GuildManager.instance, "GUILD_UPDATE_ONESELF_INFO",UpdatePanel);
		base._Dispose();
	}
}
