/*
 * Adds a HeroLocked effect to a target that passes the miss roll, setting its FX, position, caster
 * and level-scaled duration.
 */
using UnityEngine;

public class LockHero : HitEffect
{
    public GameObject fx;
    public int baseLifeTime;
    public int deltaByLv;
    public EffectPos fxPos = EffectPos.Center;

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (_CheckMiss(target))
        {
            return;
        }

        HeroLocked locked = target.AddEffect<HeroLocked>();
        locked.fxPos = fxPos;
        locked.fx = fx;
        // The duration is in hundredths of a second: baseLifeTime 150 and deltaByLv 10 at level 2
        // give 1.7 s.
        locked.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        locked.actor = mHero;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
}
