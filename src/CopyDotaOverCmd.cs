/*
 * Ends a copy fight by grading a win with stars and sending that grade with the stage id to the
 * server. Certain tutorial stages are also marked finished. The stars are kept in a field so the
 * reply handler, which unregisters itself and then shows a reward or failure popup, displays the
 * same value that was sent.
 */
using UnityEngine;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using PureMVC.Interfaces;

public class CopyDotaOverCmd : PureMVC.Patterns.SimpleCommand
{
	byte _star;

	public override void Execute (INotification notification)
	{
		DotaProxy dotaProxy = Facade.RetrieveProxy (
			DotaProxy.NAME) as DotaProxy;

		_star = 0;

		if(dotaProxy.isWin)
		{
			// Stars drop by one per hero lost, with a floor of 1. For example, 3 heroes entered
			// and 1 still alive gives 2 dead and 3 - 2 = 1 star. A loss sends 0.
			int initial = dotaProxy.myHeroes.Count;
			int remaining = Hero.allHeros.FindAll(h =>h.isMine && h.state != Hero.State.Dead).Count;
			int deadCount = initial - remaining;

			_star = (byte)Mathf.Max(1,3 - deadCount);
		}

		ProtocolManager.AddListener<PtAction>(
			12903, _OnGetCopyReward);
		ProtocolManager.Send(12903, new NetProtocol.Get_copy_rewardUp(){
			star =_star,
			turn_id = dotaProxy.data.id});

		// These run right after sending, without waiting for the reply; any other stage id sends
		// no tutorial notification.
		if(dotaProxy.data.id == 100001001)
		{
			SendNotification("OVER_TOTURIAL", ToturialType.Copy_fight_entry);
		}else if(dotaProxy.data.id == 100001002)
		{
			SendNotification("OVER_TOTURIAL", ToturialType.Copy_fight_entry_0);
		}else if(dotaProxy.data.id == 100001003)
		{
			SendNotification("OVER_TOTURIAL", ToturialType.Copy_fight_entry_1);
		}else if(dotaProxy.data.id == 100001004)
		{
			SendNotification("OVER_TOTURIAL", ToturialType.Copy_fight_entry_2);
		}else if(dotaProxy.data.id == 100001005)
		{
			SendNotification("OVER_TOTURIAL", ToturialType.Copy_fight_entry_3);
		}
	}
	
	void _OnGetCopyReward (int errCode)
	{
		ProtocolManager.RemoveListener<PtAction>(
			12903, _OnGetCopyReward);
		if(errCode == 0)
		{
			SendNotification("DOTA_CLEAR_UI");
			DotaProxy dotaProxy = Facade.RetrieveProxy (
				DotaProxy.NAME) as DotaProxy;
			if(dotaProxy.isWin)
			{
				int credit_gain= dotaProxy.data.rewards.Find(item=>item.type == 12).count;

				CopyDotaReward pop= Pool.Get("GUI_CopyReward",Scene.Instance.uiLayer2D,null).GetComponent<CopyDotaReward>();
				pop.UpdateContent(_star, dotaProxy.data,credit_gain);
			}else
			{
				Pool.Get("GUI_CopyFail",Scene.Instance.uiLayer2D,null);
			}
		}
	}
}
