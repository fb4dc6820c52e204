/*
 * Casts a skill on the spot. Attack starts the attack effect and the hero animation, and after
 * fxDelay it calls _OnFX. _OnFX shakes the camera, spawns the caster-side effect and starts
 * _ApplyFX. _ApplyFX waits hitDelay, then walks the targets in order. For each one it can spawn an
 * effect, then applies the skill and waits applyInterval before the next.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class StandThere : HeroAction
{
	public bool mustApplyMaxPreferredCount = true;
	///<summary>技能作用在一个目标后等待的时间，毫秒</summary>
    public int applyInterval = 100;

	protected float _applyInterval
	{
		get
		{
			// The integer is scaled by 0.01, so the default 100 gives 1.0 to WaitForSuperAction.
			// The other timings below work the same way.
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
	public bool isFxFollowTargetHero;
	public bool isFxCreateBySelfPos;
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
	
	private void _OnFX(List<Hero> targets)
	{

		if(_hasCameraShake)
		{
			CameraFX.Shake();
		}
		if(fx != null && !fxOnTarget)
		{
			// The offset is authored for a right-facing caster, so its x is mirrored when the
			// caster faces left.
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
		if(!this.forceQuit)
		{
			foreach(Hero tTarget in targets)
			{
                Hero target = this.ConfirmTarget(tTarget);
				if (target == null)
				{
					// An unconfirmed target ends the whole loop, so the targets after it are
					// skipped too.
					break;
				}
				
				if(fx != null && fxOnTarget)
				{
					Vector3 v = fxOffset;
					if(!mHero.isFacingRight)
					{
						v.x *= -1;
					}
					GameObject go;
					if (isFxCreateBySelfPos)
					{
						go = Pool.Get(fx, mHero.BottomFXPosition + v, Quaternion.identity);
					}
					else 
					{
						go = Pool.Get(fx, target.BottomFXPosition + v, Quaternion.identity);
					}

					// Parenting makes the spawned effect move with the target after it spawns.
					if (isFxFollowTargetHero)
					{
						go.transform.parent = target.transform;
					}
					

					MoveEffect me = go.GetComponent<MoveEffect>();
					if(me != null)
					{
						me.mHeroAction = this;
					}
				}
				this.ApplyEffect(target);
				// When mustApplyMaxPreferredCount is true, forceQuit is not checked after this
				// wait. Once the loop has begun, every confirmed target still gets hit.
				yield return StartCoroutine(WaitForSuperAction(_applyInterval, !mustApplyMaxPreferredCount));
				if (!mustApplyMaxPreferredCount && forceQuit)
				{
					break;
				}
			}
		
		}
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
		StartCoroutine(PlayAttackFX());
        StartCoroutine(WaitForSuperAction(_fxDelay, new System.Action<List<Hero>>(_OnFX), targets, true));
		_SuperActionPause(targets);
		
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false),true));
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy ();
		fx = null;
	}
}
