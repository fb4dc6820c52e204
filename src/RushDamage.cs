/*
 * Charges the caster part of its current health before dealing normal damage.
 */
using UnityEngine;

public class RushDamage : Damage
{
	public int baseRate = 4000;
	public int rateDesByLv = 20;

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        int damage = 0;
        // 扣去自身血量
        damage = (int)((baseRate - this.rateDesByLv * this.mHeroAction.levelIndex) / 10000f * this.mHero.health);
        mHero.health -= damage;
        FloatText.Show(this.mHero, FloatTextType.DecHealth, -damage);

        return base._ApplyDamage(attacker, target, deltaHealth);
    }
}
