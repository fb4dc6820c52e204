/*
 * LeechHurtArmor variant that acts only on lethal hits, pinning health at 1 and passing the
 * adjusted hit to the leech absorption; it merges only with its own type.
 */
using UnityEngine;

public class OnDieLeechHurtArmor : LeechHurtArmor
{
    public override int Change(int deltaHealth, Hero attacker = null, bool isMagic = false)
    {
        // Example: health 10 and a hit of -25 give adjustDamage -9, a hit of -16 and health 1.
        if (deltaHealth < 0 && -deltaHealth >= mHero.health)
        {
            int adjustDamage = 1 - mHero.health;
            deltaHealth -= adjustDamage;
            mHero.health = 1;
            FloatText.Show(mHero, FloatTextType.DecHealth, adjustDamage, true);
            return base.Change(deltaHealth, attacker, isMagic);
        }
        return deltaHealth;
    }
    public override bool IsSameWith(LeechHurtArmor armor)
    {
        return armor is OnDieLeechHurtArmor && base.IsSameWith(armor);
    }
}
