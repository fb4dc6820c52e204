/*
 * Applies a Senescence effect to a living, non-immune target that passes the miss roll, with a
 * tint color, FX, duration and a magic damage rate.
 */
using JZWLEngine.Managers;
using UnityEngine;

public class Senescent : HitEffect
{
	public EffectPos fxPos;
	public GameObject fx;
	public Color color = Color.white;
	public int baseLifeTime = 100;
	public int lifeTimeByLv = 1;
	public int baseMagicDamageRate = 1000;
	public int magicDamageRateByLv = 10;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        if (!_CheckMiss(target) && !IsImunityArmor(target) && target.state != Hero.State.Dead)
        {
            Senescence sence = target.AddEffect<Senescence>();
            sence.fxPos = this.fxPos;
            sence.fx = this.fx;
            // The lifetime is in hundredths of a second.
            sence.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
            sence.actor = mHero;
            // The rate is in ten-thousandths: 1000 + 10·10 at level 10 gives 0.11.
            sence.magicDamageRate = (baseMagicDamageRate + magicDamageRateByLv * mHeroAction.levelIndex) * 0.0001f;
            sence.color = color;
        }
	}

	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}
