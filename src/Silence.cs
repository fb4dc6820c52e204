/*
 * Silences a living, non-immune target that passes the miss roll with a Silenced effect for a
 * level-scaled time and shows a floating text; the miss roll runs first.
 */
using JZWLEngine.Managers;
using UnityEngine;

public class Silence : HitEffect
{
	public EffectPos fxPos;
	public GameObject fx;
	public int baseLifeTime;
	public int deltaByLv;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        if (!_CheckMiss(target) && !IsImunityArmor(target) && target.state != Hero.State.Dead)
        {
            Silenced silence = target.AddEffect<Silenced>();
            silence.fxPos = this.fxPos;
            silence.fx = this.fx;
            // The lifetime is in hundredths: baseLifeTime 200 and deltaByLv 10 at level 3 give 2.3
            // s.
            silence.lifeTime = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
            silence.actor = mHero;
            FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_silence"));
        }
	}

	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}
