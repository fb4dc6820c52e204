/*
 * Reports a guild fight to the server together with replay bytes from BuildDotaSaveData. When the
 * reply comes, it shows the guild reward panel or the failure popup. Winner and loser lists are
 * built as in the expedition command, except that a timeout does not count as a win. Stars are
 * computed only on a win and kept in a field for the reply handler.
 */
using UnityEngine;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class GuildFightDotaOverCmd : PureMVC.Patterns.SimpleCommand
{
	byte _star;
	
	public override void Execute (INotification notification)
	{
		_star = 0;

		DotaProxy dotaProxy = Facade.RetrieveProxy (
			DotaProxy.NAME) as DotaProxy;
		
		List<Hero> myHeroes = Hero.allHeros.FindAll(h=>h.isRealMine);
		List<Hero> otherHeroes = Hero.allHeros.FindAll(h=>!h.isRealMine);
		
		List<Hero> winner,loser;
		if(dotaProxy.isWin)
		{
			winner = myHeroes;
			loser = otherHeroes;
			
			int initial = dotaProxy.myHeroes.Count;
			int remaining = Hero.allHeros.FindAll(h =>h.isMine && h.state != Hero.State.Dead).Count;
			int deadCount = initial - remaining;
			
			// For example, 4 heroes started with 3 alive gives 1 dead and 2 stars; 3 or more dead
			// still gives 1.
			_star = (byte)Mathf.Max(1,3 - deadCount);
		}else
		{
			winner = otherHeroes;
			loser = myHeroes;
		}
		
		int index = 0;
		
		NetProtocol.WinPlayerList[] winPlayerList = new NetProtocol.WinPlayerList[winner.Count];
		for(index = 0; index < winner.Count; index++)
		{
			// heroHp is sent as 0 for every listed winner when the fight timed out.
			winPlayerList[index] = new NetProtocol.WinPlayerList(){
				heroTplId = winner[index].dynamicData.tplID,
				heroHp = dotaProxy.isTimeOut ? 0 : winner[index].health,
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
		
		ProtocolManager.AddListener<PtAction<NetProtocol.GuildFightOverDown>>(
			30032, _OnGuildFightOver);
		JZLog.Log("FightResult:" + dotaProxy.isWin);
		JZLog.Log("winPlayerList: " + winPlayerList.Length);
		JZLog.Log("LostPlayerList: " + lostPlayerList.Length);
		byte[] buf = dotaProxy.BuildDotaSaveData();
		JZLog.Log("video:" + buf);
		ProtocolManager.Send(30032, 
		     new NetProtocol.GuildFightOverUp(){
				fightResult = (byte)(dotaProxy.isWin ? 1 : 0),
				winPlayerList = winPlayerList,
				lostPlayerList = lostPlayerList,
				video = buf
			});		
	}
	
	/// <summary>
	/// errCode is not checked here, so the UI is cleared and a popup shown on every reply. The
	/// panel's resource points come from the reply body.
	/// </summary>
	void _OnGuildFightOver (int errCode, NetProtocol.GuildFightOverDown down)
	{
		JZLog.Log("======================================");
		JZLog.Log("Received fingher result");
		ProtocolManager.RemoveListener<PtAction<NetProtocol.GuildFightOverDown>>(
			30032, _OnGuildFightOver);
		SendNotification("DOTA_CLEAR_UI");
		DotaProxy dotaProxy = Facade.RetrieveProxy (
				DotaProxy.NAME) as DotaProxy;
		if(dotaProxy.isWin)
		{
			JZLog.Log("win=================");
			GuildFightRewardPanel pop = Pool.Get("GUI_GuildFightRewardPanel", Scene.Instance.uiLayer2D, null).GetComponent<GuildFightRewardPanel>();
			pop.SetResult(_star, dotaProxy.data, down.resourcePoints);
		}else
		{
			Pool.Get("GUI_CopyFail",Scene.Instance.uiLayer2D,null);
		}		
	}
}
