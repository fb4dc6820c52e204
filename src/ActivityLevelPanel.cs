/*
 * Activity variant of the battle level panel: close and fight send activity notifications. Fight
 * first checks stamina, then opens the formation module for the turn.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class ActivityLevelPanel : BaseBattleLevelPanel {

	protected override void _OnCloseClick (GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_ACTIVITY_LEVEL_PANEL");
	}

	protected override void FightDelegate ()
	{
		Facade.Instance.SendNotification("ENTER_ACTIVITY_FIGHT",_bookTurn);
	}

	protected override  void _OnFightClick (GameObject go)
	{
		if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit)
		{
			if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit)
			{
				Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowPsNotEnough(string.Empty);
			}
			return;
		}
		// Each supported activity type maps to a formation type byte. Any other type leaves 0, and
		// the formation module is not opened.
		byte type=0;
		switch (_bookTurn.chapter.chapter.activityType)
		{
			case ActivityType.Caverns:
				type=4;
				break;
			case ActivityType.Ragnarok:
				type=5;
				break;
			case ActivityType.Curse:
				type=7;
				break;
			case ActivityType.Galaxyroad:
				type=9;
				break;
			case ActivityType.Valkyrie:
				type=10;
				break;
			default:
				break;
		}
		if (type>0) {
			// FightDelegate runs when the formation is confirmed and sends ENTER_ACTIVITY_FIGHT
			// with this turn.
			ModuleManager.instance.AddAdditionalModule(typeof(FormationModule),new MutualFormation(){type=type,onConfirm=FightDelegate});
		}
	}
}
