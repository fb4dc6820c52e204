/*
 * Reports an expedition fight to the server. Heroes are split into the player's real side and
 * everyone else. A timeout counts as a win for the player here. The winning side is sent with
 * template ids, health, health cap and energy, and the losing side with template ids only. When
 * the reply arrives, the handler unregisters itself and shows a popup.
 */
using UnityEngine;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using System.Collections.Generic;

public class ExpeditionDotaOverCmd : PureMVC.Patterns.SimpleCommand 
{
	public override void Execute (INotification notification)
	{
		JZLog.Log("远征战斗结算");

		DotaProxy dotaProxy = Facade.RetrieveProxy (
			DotaProxy.NAME) as DotaProxy;

		List<Hero> myHeroes = Hero.allHeros.FindAll(h=>h.isRealMine);
		List<Hero> otherHeroes = Hero.allHeros.FindAll(h=>!h.isRealMine);


		JZLog.Log("proxy.isWin " + dotaProxy.isWin);
		JZLog.Log("proxy.isTimeOut " + dotaProxy.isTimeOut);

		List<Hero> winner,loser;
		if(dotaProxy.isWin || dotaProxy.isTimeOut)
		{
			winner = myHeroes;
			loser = otherHeroes;
		}else
		{
			winner = otherHeroes;
			loser = myHeroes;
		}

		int index = 0;

		NetProtocol.WinPlayerList[] winPlayerList = new NetProtocol.WinPlayerList[winner.Count];
		for(index = 0; index < winner.Count; index++)
		{
			// On timeout every winner reports 0 health. Energy is narrowed to short.
			winPlayerList[index] = new NetProtocol.WinPlayerList(){
				heroTplId = winner[index].dynamicData.tplID,
				heroHp = dotaProxy.isTimeOut ? 0 :  winner[index].health,
				heroMaxHp = winner[index].maxHealth,
				heroMp = (short)winner[index].energy
			};
		}

		NetProtocol.LostPlayerList[] lostPlayerList = new NetProtocol.LostPlayerList[loser.Count];
		for(index = 0; index < loser.Count; index++)
		{
			lostPlayerList[index] = new NetProtocol.LostPlayerList(){
				heroTplId = loser[index].dynamicData.tplID		
			};
		}

			
		ProtocolManager.AddListener<PtAction>(
			26005, _OnExpeditionFightResult);
		JZLog.Log((byte)(dotaProxy.isWin || dotaProxy.isTimeOut ? 1 : 0));
		ProtocolManager.Send(26005, new NetProtocol.ExpeditionFightResultUp(){
				fightResult = (byte)(dotaProxy.isWin || dotaProxy.isTimeOut ? 1 : 0),
				winPlayerList = winPlayerList,
				lostPlayerList = lostPlayerList
				});		
	}
	
	void _OnExpeditionFightResult (int errCode)
	{

		ProtocolManager.RemoveListener<PtAction>(
			26005, _OnExpeditionFightResult);
		if(errCode == 0)
		{
			SendNotification("DOTA_CLEAR_UI");
			DotaProxy dotaProxy = Facade.RetrieveProxy (
				DotaProxy.NAME) as DotaProxy;
			// The popup depends on isWin alone, not on isTimeOut. The reward popup gets zero stars
			// and zero gain.
			if(dotaProxy.isWin)
			{
				CopyDotaReward pop= Pool.Get("GUI_CopyReward",Scene.Instance.uiLayer2D,null).GetComponent<CopyDotaReward>();
				pop.UpdateContent(0, dotaProxy.data, 0);
			}else
			{
				Pool.Get("GUI_CopyFail",Scene.Instance.uiLayer2D,null);
			}
		}
	}
}
