/*
 * NormalArmor variant that acts only on a hit that would kill, pinning health at 1 and passing the
 * adjusted hit to the normal absorption.
 */
using UnityEngine;

public class OnDieArmor : NormalArmor
{
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // Example: health 10 and a hit of -25 give adjustDamage -9, a hit of -16 and health 1.
        // Non-lethal hits return unchanged without using armor.
        if (deltaHealth < 0 && -deltaHealth >= mHero.health)
        {
            int adjustDamage = 1 - mHero.health;
            deltaHealth -= adjustDamage;
            mHero.health = 1;
            FloatText.Show(mHero, FloatTextType.DecHealth, deltaHealth, true);
            return base.Change(deltaHealth, attacker, isMagic);
        }
        return deltaHealth;
    }
    public override bool IsSameWith(NormalArmor armor)
    {
        return armor is OnDieArmor && base.IsSameWith(armor);
    }
}
