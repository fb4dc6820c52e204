/*
 * Casts a repeating effect from the caster. Attack schedules _OnFX after fxDelay, which shakes the
 * camera and starts _ApplyFX. _ApplyFX spawns repeatFX at the caster and parents it to the caster
 * so it moves with them. It hands the RepeaterFX component the targets, the repeat interval and
 * the repeat count, then waits applyInterval.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class StandThereRepeat : HeroAction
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
	
	public int interval;
	private float _interval
	{
		get
		{
			// Scaled by 0.01 like the other timings. Both interval and times default to 0.
			return interval * 0.01f;
		}
	}
	
	public int times;
	
	public GameObject repeatFX;
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		StartCoroutine(PlayAttackFX());
        StartCoroutine(WaitForSuperAction(_fxDelay, new System.Action<List<Hero>>(_OnFX), targets, true));
        _SuperActionPause(targets);
		
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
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
	
		GameObject ball = Pool.Get(repeatFX, mHero.FXPosition, Quaternion.identity);
		ball.transform.parent = mHero.transform;
		if(ball == null)
		{
			Debug.LogError(mHero.gameObject.name + " 的 " +gameObject.name + " 技能没有绑定投射物");
		}
		else 
		{
			RepeaterFX repeaterFX = ball.GetComponent<RepeaterFX>();
			if(repeaterFX == null)
			{
				Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能的投射物没有绑定RepeaterFX脚本");
			}
			else 
			{
				repeaterFX.mHeroAction = this;
				// This action never calls ApplyEffect itself; the targets are handed to RepeaterFX
				// instead.
				repeaterFX.Do(targets, _interval,times);
			}
		}
		yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy ();
		repeatFX = null;
	}
}
