/*
 * Stuns a target with a Stunned effect, optionally hiding it. The miss roll runs first, then the
 * immunity and death checks.
 */
using UnityEngine;

public class Stun : HitEffect
{
	public bool hideHero;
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

        if (IsImunityArmor(target) || target.state == Hero.State.Dead)
        {
            return;
        }

        Stunned stunned = target.AddEffect<Stunned>();
        stunned.hideHero = this.hideHero;
        stunned.fxPos = this.fxPos;
        stunned.fx = this.fx;
        // The duration is in hundredths: baseLifeTime 100 and deltaByLv 5 at level 4 give 1.2 s.
        stunned.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        stunned.actor = mHero;
    }

	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}
