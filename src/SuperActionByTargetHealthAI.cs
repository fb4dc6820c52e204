/*
 * Allows a super action only while some hero on another team has a health percentage below
 * healthPercentage, or above it when isLowerDo is false. Equal values fail, and the percentage
 * uses integer division.
 */
using UnityEngine;

public class SuperActionByTargetHealthAI : ActionAIExtension
{
	public int healthPercentage;
    public bool isLowerDo = true;
	public override bool CanExcute (HeroAction action)
	{
        int flag = isLowerDo ? 1 : -1; 
		return base.CanExcute(action)&& Hero.allHeros.Exists(h=>h.teamID!=mHero.teamID&&(h.health*100/h.maxHealth-healthPercentage)*flag<0);
	}
}
