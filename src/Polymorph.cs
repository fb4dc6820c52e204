/*
 * Turns a target that passes the miss roll into a Polymorphed hero, using sheepAnimation as its
 * skeleton data, for a level-scaled time in hundredths of a second.
 */
using UnityEngine;

public class Polymorph : HitEffect
{
	public SkeletonDataAsset sheepAnimation;
	public int baseLiftTime;
	public int deltaByLv;
	public GameObject fx;
	public EffectPos fxPos;

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (_CheckMiss(target))
        {
            return;
        }

        Polymorphed poly = target.AddEffect<Polymorphed>();
        poly.fxPos = this.fxPos;
        poly.fx = this.fx;
        poly.lifeTime = (baseLiftTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        poly.actor = mHero;
        poly.PolymorphedAnimation = this.sheepAnimation;
    }
}
