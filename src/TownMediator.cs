/*
 * A PureMVC mediator for the town scene. On registration it moves the camera to the town view.
 * Outside simulator mode it also takes the town UI bar from the pool, refreshes it, listens for
 * player updates and starts the first tutorial not yet passed in a fixed sequence.
 * HandleNotification routes town UI state pushes and pops, showing and hiding the right bar and
 * the download gift panel, and refreshes of sign-in and player info. TownModule registers it on
 * start and removes it on dispose, and OnRemove drops the player listener.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using JZWLEngine.Managers;

public class TownMediator : Mediator
{
	/// <summary>
	/// Stays null in simulator mode, so each handler that uses it checks for null first.
	/// </summary>
	private TownBaseUI _UI;
	private TownRightBar _rightBar;
	private DownGiftPanel _DownloadGiftPanel;

	private static Dictionary<string, int> asb;

	public static string NAME = "TownMediator";

	public TownMediator()
		:base(NAME)
	{
	}

	public override void OnRegister()
	{
        //临时设置主城的摄像机位置
        CameraControl.instance.Change(CameraData.Type.Town);
		if (!GameConfig.ISSIMULATOR)
		{
			// The TownUI component is stored as TownBaseUI.
			_UI = Pool.Get("GUI_TownUIBar", Scene.Instance.uiLayer2D).GetComponent<TownUI>();
			_UI.UpdateContent();
            _UI.UpdatePs();
			// The same delegate must be passed to RemoveListener in OnRemove to detach it.
			EventManager.AddListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerUpdate);

			// Only the first tutorial not yet passed in this chain starts on each registration.
			// The body is the tutorial type followed by an integer that is passed on unchanged.
			if (!GuideModule.IsToturialPassed(ToturialType.Lottery_1))
			{
				JZLog.Log("IsToturialPassed*******Lottery_1");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Lottery_1, 1});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry))
			{
				JZLog.Log("IsToturialPassed*******Copy_fight_entry");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Copy_fight_entry, 1});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Lottery_2))
			{
				JZLog.Log("IsToturialPassed*******Lottery_2");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Lottery_2, 1});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_0))
			{
				JZLog.Log("IsToturialPassed*******Copy_fight_entry_0");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Copy_fight_entry_0, 0});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Learn_Equip))
			{
				JZLog.Log("IsToturialPassed*******Learn_Equip" + Time.time);
				JZLog.Log("HeroManager.instance.HasEquip()" + HeroManager.instance.HasEquip());
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Learn_Equip, 1});
				JZLog.Log("IsToturialPassed*******Learn_Equip **************" + Time.time);
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_1))
			{
				JZLog.Log("IsToturialPassed*******Copy_fight_entry_1");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Copy_fight_entry_1, 0});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Learn_Equip_0))
			{
				JZLog.Log("IsToturialPassed*******Learn_Equip_1");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Learn_Equip_0, 1});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_2))
			{
				JZLog.Log("IsToturialPassed*******Copy_fight_entry_2");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Copy_fight_entry_2, 0});
			}
			else if(!GuideModule.IsToturialPassed(ToturialType.Learn_Equip_1))
			{
				JZLog.Log("IsToturialPassed*******Learn_Equip_1_End");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Learn_Equip_1, 1});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.First_Hero_Advance))
			{
				SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.First_Hero_Advance, 1 });
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Copy_fight_entry_3))
			{
				JZLog.Log("IsToturialPassed*******Learn_Equip_1_End");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Copy_fight_entry_3, 0});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Learn_Skill_LevelUp))
			{
				JZLog.Log("IsToturialPassed*******Learn_Skill_LevelUp");
				SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Learn_Skill_LevelUp, 1});
			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Learn_Exchange_Coin))
			{
				// Learn_Exchange_Coin passes 6 when the player has at least 10 diamonds, and 1
				// otherwise.
				if( PlayerManager.me.playerDiamond >= 10)
				{
					SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Learn_Exchange_Coin, 6});
				}
				else
				{
					JZLog.Log("IsToturialPassed*******Learn_Exchange_Coin");
					SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Learn_Exchange_Coin, 1});
				}

			}
			else if (!GuideModule.IsToturialPassed(ToturialType.Get_New_Hero))
			{
				JZLog.Log("IsToturialPassed*******Get_New_Hero");
				HeroProxy proxy = Facade.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
				HeroProxy.FilterType type = HeroProxy.FilterType.All;
				// Get_New_Hero starts only when the All filter yields at least one hero that can
				// be called. Otherwise no tutorial is shown.
				if(proxy.GetFilterCanCallHeroes(type).Count > 0)
				{
					SendNotification("SHOW_TOTURIAL", new object[]{ToturialType.Get_New_Hero, 1});
				}

			}
		}
	}

	private void _OnPlayerUpdate()
	{
		if (_UI != null)
		{
			_UI.UpdateContent();
			_UI.UpdatePs();
		}
	}
	
	public override void OnRemove()
	{
		EventManager.RemoveListener<System.Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerUpdate);
	}

	public override IList<string> ListNotificationInterests()
	{
		// PureMVC delivers only the notifications named here to HandleNotification, so each case
		// in the switch needs a matching entry.
		IList<string> list = new List<string>();
		list.Add(TownNotes.PUSH_TOWNUI_STATE);
		list.Add(TownNotes.POP_TOWNUI_STATE);
		list.Add(TownNotes.SHOW_TOWNUI_RIGHT_BAR);
		list.Add(TownNotes.HIDE_TOWNUI_RIGHT_BAR);
		list.Add(TownNotes.UPDATE_SIGNINMONTH);

		list.Add(TownNotes.SHOW_DOWN_GIFT_PANEL);
		list.Add(TownNotes.HIDE_DOWN_GIFT_PANEL);
		list.Add(TownNotes.UPDATE_TOWN_PLAYINFO);

		return list;
	}

	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
			case TownNotes.PUSH_TOWNUI_STATE:
				if (_UI != null)
				{
					// Body is expected to be a boxed int that maps to a TownBaseUI.State value.
					_UI.PushState((TownBaseUI.State)(int)notification.Body);
				}
				break;
			case TownNotes.POP_TOWNUI_STATE:
				if (_UI != null)
				{
					_UI.PopState((TownBaseUI.State)(int)notification.Body);
				}
				break;
			case TownNotes.SHOW_TOWNUI_RIGHT_BAR:
				// A new bar is taken from the pool and its buttons are enabled to match the town
				// UI's current state.
				_rightBar = Pool.Get("GUI_TopRightBar", Scene.Instance.uiLayer2D).GetComponent<TownRightBar>();
				_rightBar.SetBtnEnable(_UI.GetCurrentState());
				break;
			case TownNotes.HIDE_TOWNUI_RIGHT_BAR:
				if (_rightBar != null)
				{
					Pool.Recycle(_rightBar.gameObject);
					_rightBar = null;
				}
				break;
			case TownNotes.UPDATE_SIGNINMONTH:
				if(_UI != null)
				{
					_UI.UpdateSignMonth();
				}
				break;
			case TownNotes.SHOW_DOWN_GIFT_PANEL:
				// The panel's own _Init decides whether it opens in the finished, downloading or
				// idle state.
				_DownloadGiftPanel = Pool.Get("GUI_Moregift", Scene.Instance.uiLayer2D).GetComponent<DownGiftPanel>();
				break;
			case TownNotes.HIDE_DOWN_GIFT_PANEL:
				if(_DownloadGiftPanel != null)
				{
					// The panel is recycled, then the town UI refreshes player info to pick up
					// anything claimed in the panel.
					Pool.Recycle(_DownloadGiftPanel.gameObject);
					_DownloadGiftPanel = null;
				}
				if(_UI != null)
				{
					_UI.UpdatePlayerInfo();
				}
				break;
			case TownNotes.UPDATE_TOWN_PLAYINFO:
				if(_UI != null)
				{
					_UI.UpdatePlayerInfo();
				}
				break;
			default:
				break;
		}
	}
}
