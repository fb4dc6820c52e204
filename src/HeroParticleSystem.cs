/*
 * Pauses a hero's particle effects while a hero action pauses the battle and resumes them once
 * every pause ends. It uses the same hero-bound subscription through HeroFX hooks as the animator
 * effect.
 */
using UnityEngine;

public class HeroParticleSystem : HeroFX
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

	void HeroAction_afterAnyPause (Hero attacker, System.Collections.Generic.List<Hero> targets, HeroAction action)
	{
		if (HeroAction.isAnyPausing) {
			return;
		}
		// Only paused systems are resumed, so systems that were stopped or never started stay as
		// they are. A root system is resumed together with its children; otherwise the systems
		// found in children are resumed one by one.
		if (particleSystem != null) {
			if (particleSystem.isPaused) {
				particleSystem.Play (true);
			}
		} else {
			ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem> ();
			foreach (ParticleSystem p in ps) {
				if (p.isPaused) {
					p.Play ();
				}
			}
		}
	}

	void HeroAction_beforeAnyPause (Hero attacker, System.Collections.Generic.List<Hero> targets, HeroAction action)
	{
		if (mHero == null) {
			Debug.LogError("错误：mHero为空，但HeroAction_beforeAnyPause却存在：" + gameObject.name);
			return;
		}
		if (mHero.mAction != null && mHero.mAction.isPausing) {
			return;
		}
		// Particles keep running for a hero in a super action when the attacker is on its own real
		// team.
		if (mHero.mAction != null && mHero.mAction.isSuperAction && mHero.realTeamID == attacker.realTeamID) {
			return;
		}
		if (particleSystem != null) {
			if (particleSystem.isPlaying) {
				particleSystem.Pause (true);
			}
		} else {
			ParticleSystem[] ps = GetComponentsInChildren<ParticleSystem> ();
			foreach (ParticleSystem p in ps) {
				if (p.isPlaying) {
					p.Pause ();
				}
			}
		}
	}
}
