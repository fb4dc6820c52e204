/*
 * Passes damage through to the base Damage calculation unchanged.
 */
using UnityEngine;

public class LeechDamage : Damage
{
	protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
	{
		return base._ApplyDamage(attacker, target, deltaHealth);
	}
}
