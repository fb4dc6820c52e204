/*
 * Moves part of one hero property from the target to the caster, skipping targets that are dead or
 * protected by immunity armor; no miss roll is made. Energy is transferred at once between the
 * target and the attacker argument. Any other property is shifted through a pair of
 * HeroPropertyEffect components, one lowering the target and one raising the caster. The pair
 * shares the same duration and overlap rule, and both are flagged isDestroyWhenActorDie with the
 * caster as actor. Floating texts then name the property; unlisted properties get none.
 */
using UnityEngine;
using JZWLEngine.Managers;

public class StealHeroProperty : HitEffect
{
	public bool canOverlap;
	public HeroProperty property;
	public GameObject stealerFX;
	public EffectPos stealerFXPos;
	public GameObject stealederFX;
	public EffectPos stealederFXPos;
	public bool isOneTurn = true;
	public int baseLifeTime = 100;
	public int lifeTimeByLv = 1;
	public int baseProportion = 10;
	public int proportionByLv = 1;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        if (IsImunityArmor(target) || target.state == Hero.State.Dead)
        {
            return;
        }

        // Integer division truncates: baseProportion 150 and proportionByLv 5 at level 10 give 200
        // / 100 = 2, while 199 would give 1.
        int val = (baseProportion + mHeroAction.levelIndex * proportionByLv) / 100;
        if (property == HeroProperty.Energy)
        {
            target.energy -= val;
            attacker.energy += val;
        }
        else
        {
            // The lifetime is in hundredths of a second and is shared by both effects.
            float lifeTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv)*0.01f;
            HeroPropertyEffect effect = target.AddEffect<HeroPropertyEffect>();
            effect.isOneTurn = isOneTurn;
            effect.property = property;
            // This adjusts the effect's existing value, lowering the target's property by val.
            effect.value -= val;
            effect.lifeTime = lifeTime;
            effect.actor = mHero;
            effect.canOverlap = canOverlap;
            effect.fx = stealederFX;
            effect.fxPos = stealederFXPos;
            effect.isDestroyWhenActorDie = true;

            // The caster's effect goes on mHero, not on the attacker argument used for energy.
            effect = mHero.AddEffect<HeroPropertyEffect>();
            effect.isOneTurn = isOneTurn;
            effect.property = property;
            effect.value += val;
            effect.lifeTime = lifeTime;
            effect.actor = mHero;
            effect.canOverlap = canOverlap;
            effect.fx = stealerFX;
            effect.fxPos = stealerFXPos;
            effect.isDestroyWhenActorDie = true;
        }

        switch (property)
        {
            case HeroProperty.Attack:
                FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_dec_attack"));
                FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_inc_attack"));
                break;
            case HeroProperty.Defense:
                FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_dec_amor"));
                FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_inc_amor"));
                break;
            case HeroProperty.AttackSpeed:
            case HeroProperty.MoveSpeed:
            case HeroProperty.AttackSpeedRate:
            case HeroProperty.MoveSpeedRate:
                FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_dec_speed"));
                FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_inc_speed"));
                break;
            case HeroProperty.Energy:
                FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_dec_energy"));
                FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_inc_energy"));
                break;
            default:
                break;
        }
	}

	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
}
