/*
 * Casts a chain skill from where the caster stands. Attack schedules _OnFX after fxDelay, which
 * shakes the camera and starts _ApplyFX. After hitDelay, _ApplyFX calls ApplyEffect on each
 * confirmed target in turn, with applyInterval between them. The _ApplyEffect override spawns the
 * chain projectile from the pool at the caster, hands it the targets and the hit interval, then
 * runs the parent effect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class StandThereChain : HeroAction
{
	public int applyInterval = 100;
	protected float _applyInterval
	{
		get
		{
			return applyInterval * 0.01f; 
		}
	}
	public int fxDelay = 100;
	private float _fxDelay
	{
		get
		{
			return fxDelay * 0.01f;
		}
	}
	public int hitDelay = 30;
	public float _hitDelay
	{
		get
		{
			return hitDelay * 0.01f;
		}
	}
	public bool isFromAttackerToTarget;
	public GameObject chain;
	public Vector3 fxOffset = Vector3.zero;
	
	protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
	{
		// The offset is mirrored on x when the caster faces left.
		Vector3 v = fxOffset;
		if(!mHero.isFacingRight)
		{
			v.x *= -1;
		}
		GameObject ball = Pool.Get(chain, mHero.FXPosition + v, Quaternion.identity);
		if(ball == null)
		{
			Debug.LogError(mHero.gameObject.name + " 的 " +gameObject.name + " 技能没有绑定投射物");
		}
		else 
		{
			Chain chainFX = ball.GetComponent<Chain>();
			if(chainFX == null)
			{
				Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能的投射物没有绑定Chain脚本");
			}
			else 
			{
				chainFX.mHeroAction = this;
				chainFX.isFromAttackerToTarget = this.isFromAttackerToTarget;
				// The chain gets the whole target list at once, along with the action target's hit
				// interval.
				chainFX.Do(targets, mActionTarget.mHitInterval);
			}
		}
		// A missing projectile or a missing Chain script is only logged, and the parent effect
		// runs either way.
		yield return StartCoroutine(_ParentApplyEffect(targets, magnify));	
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		StartCoroutine(PlayAttackFX());
        StartCoroutine(WaitForSuperAction(_fxDelay, new System.Action<List<Hero>>(_OnFX), targets, true));
        _SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false),true));
	}
	
	private void _OnFX(List<Hero> targets)
	{
		if(_hasCameraShake)
		{
			CameraFX.Shake();
		}
		StartCoroutine(_ApplyFX(targets));
	}
	
	private IEnumerator _ApplyFX(List<Hero> targets)
	{
		yield return StartCoroutine(WaitForSuperAction(_hitDelay, false));
		foreach(Hero tTarget in targets)
		{
            Hero target = this.ConfirmTarget(tTarget);
			if (target == null)
			{
				// The first target that fails ConfirmTarget stops the loop, and there is no
				// forceQuit check between targets.
				break;
			}
			this.ApplyEffect(target);
			yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
		}
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		chain = null;
	}
}
