/*
 * This damage variant enlarges each nonzero health change before the normal damage handling runs.
 * The enlargement is a level-scaled share tied to the target's current health ratio, or to its
 * missing health when isInversely is set.
 */
using UnityEngine;

/// <summary>
/// 根据自身血量的比例计算伤害
/// </summary>
public class DamageByHealth : Damage
{
	/// <summary>
	/// 是否反比
	/// </summary>
	public bool isInversely;

	/// <summary>
	/// 伤害放大系数
	/// </summary>
	public int baseMagnify = 4000;

	/// <summary>
	/// 伤害放大系数Lv成长
	/// </summary>
	public int magnifyByLv = 1;

	private float magnify
	{
		get
		{
			return (baseMagnify + magnifyByLv * mHeroAction.levelIndex) / 10000F;
		}
	}
	
	protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
	{
		if (deltaHealth != 0)
		{
			if (isInversely)
			{
				// With deltaHealth -100, magnify 0.4 and a target at 300 of 1000, the missing
				// share of 0.7 gives -128; the other branch uses 0.3 and gives -112.
				deltaHealth = (int)(deltaHealth + deltaHealth*magnify* (target.maxHealth - target.health)/target.maxHealth);
			}
			else
			{
				deltaHealth = (int)(deltaHealth + deltaHealth * magnify * target.health / target.maxHealth);

			}
		}
		return base._ApplyDamage(attacker, target, deltaHealth);
	}

}
