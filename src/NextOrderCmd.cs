/*
 * Moves to the next order unless a turn is in progress or a living player hero is still left of
 * half the battle width. Otherwise dead player heroes are parked at (1000,1000,1000), all other
 * heroes are recycled, and the proxy takes the next order.
 */
using UnityEngine;
using PureMVC.Interfaces;
using System.Collections.Generic;

public class NextOrderCmd : PureMVC.Patterns.SimpleCommand 
{
	public override void Execute (INotification notification)
	{
		DotaProxy dotaProxy = Facade.RetrieveProxy (DotaProxy.NAME) as DotaProxy;
		if (dotaProxy.isTurning) {
			return;
		}

		bool win = Hero.allHeros.Exists( h=> h.isRealMine && h.state != Hero.State.Dead && h.transform.position.x < GameConfig.BATTLE_WIDTH/2);

		if(win)
			return;
		
		List<Hero> myDead = Hero.allHeros.FindAll(h=>h.isRealMine && h.state == Hero.State.Dead);
		List<Hero> otherHeroes = Hero.allHeros.FindAll(h=> !h.isRealMine);
		myDead.ForEach(h=>{
			h.transform.position = Vector3.one * 1000;
		});
		otherHeroes.ForEach(h=>Pool.Recycle(h.gameObject));
		dotaProxy.NextOrder();
	}
}
