/*
 * Resumes play by calling ExitOut on every hero's HeroAI and GoOn on every RoundEffect.
 */
using UnityEngine;
using PureMVC.Interfaces;

public class GoOnCmd : PureMVC.Patterns.SimpleCommand 
{
	public override void Execute (INotification notification)
	{
		Hero.allHeros.ForEach(h=>h.GetComponent<HeroAI>().ExitOut());
		RoundEffect.allEffects.ForEach(e=>e.GoOn());
	}
}
