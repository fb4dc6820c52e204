/*
 * Freezes a hero's animations while a hero action pauses the battle and restores them afterward.
 * It subscribes to the static HeroAction pause events when HeroFX assigns a hero and unsubscribes
 * when the hero is cleared, so only hero-bound effects react.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroAnimator : HeroFX
{
	protected DotaProxy _dotaProxy {
		get {return PureMVC.Patterns.Facade.Instance.RetrieveProxy (DotaProxy.NAME) as DotaProxy;}
	}

	protected override void _OnHeroClear ()
	{
		HeroAction.beforeAnyPause -= HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause -= HeroAction_afterAnyPause;
	}

	protected override void _OnHeroReset ()
	{
		HeroAction.beforeAnyPause += HeroAction_beforeAnyPause;
		HeroAction.afterAnyPause += HeroAction_afterAnyPause;		
	}

	void HeroAction_afterAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		// Nothing is re-enabled until every pause has ended.
		if (HeroAction.isAnyPausing) {
			return;
		}
		// A root Animator or Animation is toggled alone; only when it is missing are the ones
		// found in children toggled.
		Animator anim = GetComponent<Animator> ();
		if (anim != null) {
			anim.enabled = true;
		} else {
			Animator[] anims = GetComponentsInChildren<Animator> ();
			foreach (Animator a in anims) {
				a.enabled = true;
			}
		}
		if (animation != null) {
			animation.enabled = true;
		} else {
			Animation[] anims = GetComponentsInChildren<Animation> ();
			foreach (Animation a in anims) {
				a.enabled = true;
			}
		}
	}

	void HeroAction_beforeAnyPause (Hero attacker, List<Hero> targets, HeroAction action)
	{
		if (mHero.mAction != null && mHero.mAction.isPausing) {
			return;
		}
		// A hero in a super action keeps animating when the attacker is on its own real team.
		if (mHero.mAction != null && mHero.mAction.isSuperAction && mHero.realTeamID == attacker.realTeamID) {
			return;
		}
		Animator anim = GetComponent<Animator> ();
		if (anim != null) {
			anim.enabled = false;
		} else {
			Animator[] anims = GetComponentsInChildren<Animator> ();
			foreach (Animator a in anims) {
				a.enabled = false;
			}
		}
		if (animation != null) {
			animation.enabled = false;
		} else {
			Animation[] anims = GetComponentsInChildren<Animation> ();
			foreach (Animation a in anims) {
				a.enabled = false;
			}
		}
	}
}
