/*
 * Brings a dead hero back: it sets the hero's health and Ready state, re-enables its colliders and
 * renderers, restores the skeleton alpha and plays the revive animation.
 */
using UnityEngine;

public class ReviveHero : HitEffect
{
	public int baseHealth = 100;
    public int healthByLv = 1;
    protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        JZLog.Log("---------->复活");
        // A negative baseHealth revives at full health; otherwise baseHealth 100 with healthByLv 1
        // at level 20 gives 120.
        target.SetHealth(baseHealth < 0 ? target.maxHealth : baseHealth + healthByLv * mHeroAction.levelIndex, true);
        target.SetState(Hero.State.Ready, true);
        // Re-enables the colliders found under the target hero's GameObject.
        Collider[] colliders = target.GetComponentsInChildren<Collider>();
        for (int i = 0; i < colliders.Length; i++)
        {
            Collider c = colliders[i];
            c.enabled = true;
        }
        target.mAnimation.skeleton.A = 1f;
        Renderer[] renderers = target.GetComponentsInChildren<Renderer>();
        for (int j = 0; j < renderers.Length; j++)
        {
            Renderer r = renderers[j];
            // The skeleton's own renderer is left as it is, and only the other renderers are
            // switched on.
            if (r != target.mAnimation.renderer)
            {
                r.enabled = true;
            }
        }
        target.SetAnimation(HeroAnimation.Revive, false);
    }

    public override bool IsApplicable(Hero attacker, Hero target)
	{
		return target.state == Hero.State.Dead;
	}
}
