/*
 * Locks a target with a Locked effect for a level-scaled time, after the miss roll, and passes
 * along the FX, its position and the caster.
 */
using UnityEngine;

public class Lock : HitEffect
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

        Locked locked = target.AddEffect<Locked>();
        locked.fxPos = fxPos;
        locked.fx = fx;
        // Lock time is given in hundredths: baseLifeTime 200, deltaByLv 50, level 3 gives (200 + 150) /
        // 100 = 3.5.
        locked.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) / 100f;
        locked.actor = mHero;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        // Only the base check applies, so any living target qualifies.
        return base.IsApplicable(attacker, target);
    }
}
