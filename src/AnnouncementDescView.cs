/*
 * Detail view for one announcement, with a back button and a go button. The entity set on it
 * selects the background sprite in _Init and decides which module opens on the go click. Modules
 * gated by player level show a hint with the required level instead. Back returns the view to the
 * pool.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using NetProtocol;
using JZWLEngine.Managers;
public class AnnouncementDescView : Panel
{
	public AnnouncementTplItem entity
	{
		get{return _entity;}
		set{_entity = value;}
	}
	public UIButton back;
	public UIButton goAction;
	private AnnouncementTplItem _entity;
	
	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(back).onClick+=onClickreturnBack;
		Pool.GetComponent<UIEventListener>(goAction).onClick+=ClickBtn;
		UISprite[] sprites = this.GetComponentsInChildren<UISprite>();
		for(int i = 0; i < sprites.Length; i ++)
		{
			// Only children named "Background" are changed, and only when the announcement picture
			// id is "notic_1".
			if(sprites[i].gameObject.name == "Background")
				if(entity.pic_id == "notic_1")
					sprites[i].spriteName = "Notice_large";
		}

	}
	
	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(back).onClick-=onClickreturnBack;
		Pool.GetComponent<UIEventListener>(goAction).onClick-=ClickBtn;
	}
	
	private void onClickreturnBack(GameObject go)
	{
		Pool.Recycle(gameObject);
		Audio.PlayClickReturn();
	}
	
	private void ClickBtn(GameObject go)
	{
		_JumpToModule(entity);
		Audio.PlayClickOk();
	}

	/// <summary>
	/// Each case maps an announcement type to the module it shows; browser and other types do
	/// nothing here.
	/// </summary>
	private void _JumpToModule(AnnouncementTplItem entity)
	{
		IFacade _mFacade = Facade.Instance;
		switch(entity.type)
		{
			case AnnouncementType.heroList:
				_mFacade.SendNotification("SHOW_HERO_PANEL");
			break;
			case AnnouncementType.activeLevel:
				// Activity, PvP and guild share one pattern: below the player manager's threshold
				// level, a hint shows that level; otherwise the module opens.
				if(PlayerManager.me.playerLevel < PlayerManager.instance.showActivityBattleLevel)
				{ 
					Hint.Show(OTManager.Get("Announcement_open_limit",PlayerManager.instance.showActivityBattleLevel.ToString()));
				}
				else
					_mFacade.SendNotification("SHOW_ACTIVITY_BATTLE_PANEL");
			break;
			case AnnouncementType.chargeStore:
				_mFacade.SendNotification("SHOW_DIAMONDSHOP");
			break;
			case AnnouncementType.boxUI:
				_mFacade.SendNotification("SHOW_LOTTERY");
			break;
			case AnnouncementType.PvPModule:
				if(PlayerManager.me.playerLevel < PlayerManager.instance.showPvPLevel)
				{
					Hint.Show(OTManager.Get("Announcement_open_limit",PlayerManager.instance.showPvPLevel.ToString()));
				}
				else
					_mFacade.SendNotification("SHOW_PVP_PANEL");
			break;
			case AnnouncementType.ghModule:
				if(PlayerManager.me.playerLevel < PlayerManager.instance.showGuildLevel)
				{ 
					Hint.Show(OTManager.Get("Announcement_open_limit",PlayerManager.instance.showGuildLevel.ToString()));
				}
				else
					ModuleManager.instance.AddAdditionalModule(typeof(GuildModule),null);
			break;
		}

	}
}
