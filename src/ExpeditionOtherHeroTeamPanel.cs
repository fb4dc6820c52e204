/*
 * Shows another player's expedition team and lets the user start a fight against it.
 * UpdateExpeditionOtherHeroTeamPanel reads checkExpeditionHeroDateDown from the ExpeditionProxy.
 * It fills the guild, name, progress and level labels and one phalanx item per hero, and hides the
 * fight button when the heroes' current HP adds up to zero. The fight button opens FormationModule
 * as an additional module with a MutualFormation of type 3. Its confirm callback reads team 3's
 * hero IDs and sends them in the ENGER_EXPEDITION_DOTA notification. Closing or clicking the mask
 * only sends a hide notification.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class ExpeditionOtherHeroTeamPanel : Panel {
	#region member
	public UIButton btnFight;
	public UIButton btnClose;
	public UILabel txtGuildName;
	public UILabel txtPlayerName;
	public UILabel txtPlayerLevel;
	public Phalanx phalanx;
	public UISprite pngPlayerIcon;
	
	
	/// <summary>
	/// The proxy is looked up through the facade on every access, so it always returns whichever
	/// ExpeditionProxy is registered at that moment.
	/// </summary>
	public ExpeditionProxy proxy
	{
		get {return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;}
	}
	
	string _unknowGuild;
	#endregion
	
	#region implements
	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnBtnFightClick;
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
	}
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnBtnFightClick;
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
		// Mask is checked before unsubscribing, so disposal still completes when the panel has no
		// mask.
		if(Mask != null) Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
	}
	#endregion
	
	#region click handle
	void _OnClickMask (GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");
	}
	
	void _OnBtnCloseClick (GameObject go)
	{
		Audio.PlayClickClose();
		Facade.Instance.SendNotification("HIDE_EXPEDITION_OTHER_TEAMDATA_PANEL");
	}

	void _OnBtnFightClick (GameObject go)
	{
		Audio.PlayClickOk();
		// The type value 3 matches the team number that _OnFormationPanelFightBtnClick later
		// passes to GetTeamHeroIDs, and that method is handed over as onConfirm.
		JZWLEngine.Managers.ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 3, onConfirm = _OnFormationPanelFightBtnClick });
	}
	
	void _OnFormationPanelFightBtnClick()
	{
		var ids = HeroManager.instance.GetTeamHeroIDs(3);
			
		// The body of this notification is the list of team 3's hero IDs.
		Facade.Instance.SendNotification("ENGER_EXPEDITION_DOTA",HeroManager.instance.GetTeamHeroIDs(3));
	}
	#endregion
	
	#region handle net message
	public void UpdateExpeditionOtherHeroTeamPanel()
	{
		Debug.Log("proxy.checkExpeditionHeroDateDown.guildName"+proxy.checkExpeditionHeroDateDown.guildName+1);
		txtGuildName.text = string.IsNullOrEmpty(proxy.checkExpeditionHeroDateDown.guildName)?OTManager.Get("Expedition_unknown_guild"):OTManager.Get("Expedition_from_guild",proxy.checkExpeditionHeroDateDown.guildName);
		UIUtil.SetPlayerIconSprite(pngPlayerIcon, proxy.checkExpeditionHeroDateDown.icon.ToString());
		// The bracket shows level plus one out of 15, so a level of 0 reads (1/15) and a level of
		// 14 reads (15/15).
		txtPlayerName.text = string.Format("{0}   ({1}/15)",proxy.checkExpeditionHeroDateDown.playerName,proxy.checkExpeditionHeroDateDown.level + 1);

		txtPlayerLevel.text = proxy.checkExpeditionHeroDateDown.playerLevel.ToString();
		int total = proxy.checkExpeditionHeroDateDown.otherHeroList.Length;
		// Reset receives the hero count before the loop indexes items[i] for i up to total - 1.
		phalanx.Reset(1,total,total);
		
		int totalHp = 0;
		for(int i = 0;i < total;i++)
		{
			phalanx.items[i].GetComponent<ExpeditionHeroItem>().UpdateExpeditionHeroItem(proxy.checkExpeditionHeroDateDown.otherHeroList[i],false);
			totalHp += proxy.checkExpeditionHeroDateDown.otherHeroList[i].heroCurrentHp;
		}
		
		//add for 英雄都是死鬼，不能战斗
		if(totalHp == 0)
		{
			// An empty hero list also gives a total of zero, so the button is hidden in that case
			// too.
			btnFight.gameObject.SetActive(false);
		}else
		{
			btnFight.gameObject.SetActive(true);
		}
	}
	#endregion
}
