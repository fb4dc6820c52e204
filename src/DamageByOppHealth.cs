/*
 * This damage variant multiplies the health change by the ratio of the first health band, in list
 * order, whose inclusive percent range contains the target's current health. If that band has
 * floatText set, the text is shown on this hero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 根据目标血量的百分比计算伤害
/// </summary>
public class DamageByOppHealth : Damage
{
	[Serializable]
	public class HealthDamage
	{
		public int lowerHealthPercentage;
		public int upperHealthPercentage;
		/// <summary>
		/// This is a percent multiplier: 150 makes the hit half again as large.
		/// </summary>
		public int ratio; //百分比
		public string floatText = string.Empty;
	}

	public List<HealthDamage> healthDamages;

	protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
	{
		if (deltaHealth != 0)
		{
			// The percent is an integer, so 250 of 1000 health is 25; when no band matches, the
			// change is left as it is.
			HealthDamage healthDamage = healthDamages.Find(d => d.lowerHealthPercentage <= target.health * 100 / target.maxHealth && target.health * 100 / target.maxHealth <= d.upperHealthPercentage);
			if (healthDamage != null)
			{
				deltaHealth = deltaHealth * healthDamage.ratio / 100;
				if (!String.IsNullOrEmpty(healthDamage.floatText))
				{
					FloatText.Show(mHero, FloatTextType.Good, healthDamage.floatText, false);
				}
			}
		}
		return base._ApplyDamage(attacker, target, deltaHealth);
	}

}
