/*
 * A StandThere variant that heals the caster by the total health its hits remove. Attack adds a
 * warning for multi-target casts and then defers to the base. _ApplyEffect applies each hit, sums
 * the health drops and adds the sum to the caster's health once at the end.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(Damage))]
public class StandThereVampire : StandThere
{
	protected override IEnumerator Attack (List<Hero> targets)
	{
		if (targets.Count > 1)
		{
			Debug.LogError("错误：StandThereVampire不支持多重施法");
		}
		// Attack is not an iterator, so the count check runs as soon as Attack is called.
		return base.Attack (targets);
	}
	
	protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
	{
		int shouldIncHealth = 0;
		foreach(Hero target in targets)
		{
			// The loop stops if the order ends or the caster dies, but health already drained is
			// still summed.
			if (this.mHero.dotaProxy.isCurrentOrderOver || this.mHero.state == Hero.State.Dead)
			{
				break;
			}
			if (IsLegalAttack(target))
			{
				int oldHealth = target.health;
				_ApplySingleEffect(mHero,target,magnify);
				int newHealth = target.health;
				if(newHealth < oldHealth)
				{
					// Only drops count. Hits taking 500 to 380 and 200 to 150 give 170 health.
					shouldIncHealth += oldHealth - newHealth;
				}
			}
			// The wait follows every target, including ones that fail the legality check.
			yield return StartCoroutine(WaitForSuperAction(mActionTarget.mHitInterval));
		}
		if(mHero.state != Hero.State.Dead && shouldIncHealth > 0)
		{
			mHero.health += shouldIncHealth;
			mHero.ShowAddHealth(shouldIncHealth);

		}
		yield return null;
	}
}
