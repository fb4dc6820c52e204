/*
 * Petrifies a living, non-immune target that passes the miss roll and gives the caster a matching
 * Defense bonus.
 */
using UnityEngine;

public class ToPetrifaction : HitEffect
{
    public GameObject fx;
    public EffectPos fxPos = EffectPos.Center;
    public Vector3 HSV = Vector3.down * 100f;
    public int baseLifeTime = 200;
    public int deltaByLv = 1;
    public int baseDefense = 10;
    public int defenseByLv = 1;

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

        // The caster's bonus lasts as long as the petrification. baseLifeTime 200 and deltaByLv 1
        // at level 10 give 2.1 s, with defense 10 + 10 = 20, and the bonus is flagged
        // isDestroyWhenHeroDie.
        HeroPropertyEffect hpe = mHero.AddEffect<HeroPropertyEffect>();
        hpe.lifeTime = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        hpe.property = HeroProperty.Defense;
        hpe.value = baseDefense + defenseByLv * mHeroAction.levelIndex;
        hpe.isDestroyWhenHeroDie = true;

        InPetrifaction inpetri = target.AddEffect<InPetrifaction>();
        inpetri.fxPos = this.fxPos;
        inpetri.fx = this.fx;
        // This is the colour shift passed to the effect; the default is (0, -100, 0).
        inpetri.HSV = this.HSV;
        inpetri.time = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        inpetri.actor = mHero;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }

}
