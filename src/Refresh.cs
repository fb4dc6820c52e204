/*
 * Restores a living, wounded target to full health; targets already at maxHealth are skipped.
 */
using UnityEngine;

public class Refresh : HitEffect
{
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		target.health = target.maxHealth;
	}

	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return target.health < target.maxHealth && base.IsApplicable(attacker, target);
	}
}
