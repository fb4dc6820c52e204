/*
 * Casts a skill on the spot that pushes each target and deals rising damage down the list. Attack
 * schedules _OnFX after fxDelay, which shakes the camera, spawns the caster-side effect and starts
 * _ApplyFX. _ApplyFX waits hitDelay, then applies the skill to each confirmed target with a
 * magnify that grows per target. The _ApplySingleEffect override moves the target along x before
 * the base effect runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class Suppress : HeroAction
{
	public bool canForceQuit;
	public int applyInterval = 100;
	protected float _applyInterval
	{
		get
		{
			return applyInterval * 0.01f; 
		}
	}
	
	/// <summary>技能在技能动画后，等待特效播放的时间，毫秒</summary>
	public int hitDelay = 30;
	private float _hitDelay
	{
		get
		{
			return hitDelay * 0.01f;
		}
	}

	public GameObject fx;
	public bool fxOnTarget;
	public Vector3 fxOffset = Vector3.zero;
	/// <summary>技能播放后，等待特效播放的时间，毫秒</summary>
	public int fxDelay = 100;
	private float _fxDelay
	{
		get
		{
			return fxDelay * 0.01f;
		}
	}
	public int suppressDistance = 50;
	public int suppressDamageRate = 20;
	private float _suppressDistance
	{
		get
		{
			return suppressDistance * 0.01f;
		}
	}
	
	private void _OnFX(List<Hero> targets)
	{
		
		if(_hasCameraShake)
		{
			CameraFX.Shake();
		}
		if(fx != null && !fxOnTarget)
		{
			Vector3 v = fxOffset;
			if(!mHero.isFacingRight)
			{
				v.x *= -1;
			}
			GameObject go = Pool.Get(fx, mHero.BottomFXPosition + v, Quaternion.identity);
			MoveEffect me = go.GetComponent<MoveEffect>();
			if(me != null)
			{
				me.mHeroAction = this;
			}
		}
		StartCoroutine(_ApplyFX(targets));
	}
	
	private IEnumerator _ApplyFX(List<Hero> targets)
	{
		yield return StartCoroutine(WaitForSuperAction(_hitDelay, true));
		
		if(!forceQuit)
		{
			// Starts at 100 and rises by suppressDamageRate after each target. With the default
			// 20, the targets get 100, 120 and 140.
			int magnify = 100;
			foreach(Hero tTarget in targets)
			{
                Hero target = this.ConfirmTarget(tTarget);
				if (target == null)
				{
					break;
				}
				
				if(fx != null && fxOnTarget)
				{
					Vector3 v = fxOffset;
					if(!this.mHero.isFacingRight)
					{
						v.x *= -1;
					}
					// The per-target effect always spawns at the target, with its offset mirrored
					// by the caster's facing.
					GameObject go = Pool.Get(fx, target.BottomFXPosition + v, Quaternion.identity);
					MoveEffect me = go.GetComponent<MoveEffect>();
					if(me != null)
					{
						me.mHeroAction = this;
					}
				}
				this.ApplyEffect(target, magnify);
				yield return StartCoroutine(WaitForSuperAction(_applyInterval, canForceQuit));
				// With canForceQuit false, a force quit does not stop the loop once it has begun.
				if (canForceQuit && forceQuit)
				{
					break;
				}
				magnify += this.suppressDamageRate;
			}
		}
	}
	
	protected override void _ApplySingleEffect (Hero attacker, Hero target, int discount)
	{
		Vector3 v = target.transform.position;
		if(attacker.isFacingRight)
		{
			// The push follows the attacker's facing. The default 50 moves the target 0.5 units on
			// x before the damage.
			v.x += _suppressDistance;
		}
		else 
		{
			v.x -= _suppressDistance;
		}
		target.transform.position = v;
		base._ApplySingleEffect (attacker, target, discount);
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		StartCoroutine(PlayAttackFX());
        StartCoroutine(WaitForSuperAction(_fxDelay, new System.Action<List<Hero>>(_OnFX), targets, true));
        _SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		fx = null;
	}
	
}
