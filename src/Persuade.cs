/*
 * Puts a Persuaded effect on a target that passes the miss roll, has no immunity armor and is
 * alive, and shows a floating text.
 */
using JZWLEngine.Managers;
using UnityEngine;

public class Persuade : HitEffect
{
	public EffectPos fxPos;
    public GameObject fx;
    public int baseLifeTime = 100;
    public int lifeTimeByLv = 1;


    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // The miss roll comes first, so its floating text shows even for an immune target.
        if (!_CheckMiss(target) && !IsImunityArmor(target) && target.state != Hero.State.Dead)
        {
            Persuaded persuaded = target.AddEffect<Persuaded>();
            persuaded.fxPos = this.fxPos;
            persuaded.fx = this.fx;
            // baseLifeTime 100 with lifeTimeByLv 1 at level 20 gives 1.2 s.
            persuaded.lifeTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv)*0.01f;
            persuaded.actor = mHero;
            FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_persuade"));
        }
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
}
