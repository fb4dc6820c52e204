/*
 * Heals the caster by a share of the damage that the base Damage dealt.
 */
using UnityEngine;

public class VampareDamage : Damage
{
	public int baseRate = 1000;
	public int rateByLv = 1;

    protected override int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
    {
        deltaHealth = base._ApplyDamage(attacker, target, deltaHealth);
        if (deltaHealth < 0)
        {
            // The rate is in ten-thousandths: -500 damage at rate 1000 + 1·100 gives -55, so
            // health rises by 55; integer division truncates toward zero.
            int val = deltaHealth * (this.baseRate + this.rateByLv * this.mHeroAction.levelIndex) / 10000;
            mHero.health -= val;
            FloatText.Show(mHero, FloatTextType.AddHealth, -val);
        }

        return deltaHealth;
    }
}
