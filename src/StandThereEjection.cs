/*
 * Casts a bouncing projectile from where the caster stands. Attack schedules _OnFX after fxDelay,
 * and _ApplyFX then hits the targets in list order. Each hit comes after a delay equal to the hop
 * distance divided by the fly speed. The _ApplyEffect override spawns the projectile and shows a
 * multi-cast hint. It then applies the per-target effect with a multiplier that grows or shrinks
 * with the bounce index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class StandThereEjection : HeroAction
{
	
	/// <summary>
	/// The hp rate.
	/// 根据弹射顺序伤害倍率不同
	/// NONE: 不倍增
	/// UP: 弹射者伤害会升倍伤害
	///		随弹射次数增加 （1 + ejectionRate) ^ (n-1)倍数
	/// DOWN: 弹射挥发伤害随次数减弱
	///		随弹射次数增加剩余血量（（1 - ejectionRate) ^ (n-1)）倍
	/// </summary>
	public int ejectionRate;
	private float _ejectionRate
	{
		get
		{
			return ejectionRate * 0.01f;
		}
	}

	
	public int flySpeed = 10;
	private float _flySpeed
	{
		get
		{
			return flySpeed * 0.01f;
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
	
	public enum EjectionType {NONE = 0, UP = 1, DOWN = 2}
	public EjectionType ejectionType;

	public bool isFormAttackerToTarget;
	public GameObject ejection;
	public Vector3 fxOffset = Vector3.zero;
	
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
		for(int i = 0; i < targets.Count; ++i)
		{
			if (targets[i].state == Hero.State.Dead)
			{
				// A dead target ends the bounce chain instead of being skipped.
				break;
			}
            Hero target = this.ConfirmTarget(targets[i]);
			if (target == null)
			{
                break;
			}

            float delayApplyTime = 0;
			if(i == 0)
			{
				// The first hop runs from the caster to the first target, and each later hop from
				// one target to the next. With flySpeed 10, the speed is 0.1, so a 2-unit hop
				// waits 20.
				delayApplyTime = (Vector3.Distance(mHero.FXPosition, targets[i].FXPosition))/_flySpeed;
			}
			else 
			{
				delayApplyTime = (Vector3.Distance(targets[i-1].FXPosition, targets[i].FXPosition))/_flySpeed;
			}
			
			yield return StartCoroutine(WaitForSuperAction(delayApplyTime, true));

			ApplyEffect(target);
			
		}
	} 
	
	protected override IEnumerator _ApplyEffect(List<Hero> targets, int magnify)
	{
		Vector3 v = fxOffset;
		if(!mHero.isFacingRight)
		{
			v.x *= -1;
		}
		GameObject ball = Pool.Get(ejection, mHero.FXPosition + v, Quaternion.identity);
		if(ball == null)
		{
			Debug.LogError(mHero.gameObject.name + " 的" +gameObject.name + " 技能没有绑定投射物");
		}
		else 
		{
			Ejection ejectionFX = ball.GetComponent<Ejection>();
			if(ejectionFX == null)
			{
				Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能的投射物没有绑定 Ejection 脚本");
			}
			else 
			{
				ejectionFX.mHeroAction = this;
                // The projectile gets the caster's position as its start and the same speed used
                // for the delays here.
                ejectionFX.Do(targets, mHero.FXPosition, _flySpeed);
			}
		}
		
		// A negative rate is only logged, and the calculation below still uses it.
		if(ejectionRate < 0 && ejectionType != EjectionType.NONE)
		{
			Debug.LogError(gameObject.name + " 弹射的倍率必须为非负 ！");
			
		}
        // 连击提示
        if (actionTarget is MultiCastTarget && targets.Count > 1)
        {
            // Shown only for a multi-cast target type hitting more than one hero.
            FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_multi_cast", targets.Count.ToString()), false);
        }

		for (int i = 0; i < targets.Count; ++i)
		{
			float delayApplyTime = 0;
			if(i <= 0)
			{
				delayApplyTime = (Vector3.Distance(mHero.FXPosition, targets[i].FXPosition))/_flySpeed;
			}
			else 
			{
				delayApplyTime = (Vector3.Distance(targets[i-1].FXPosition, targets[i].FXPosition))/_flySpeed;
			}

			float rate = 1f;
			switch (ejectionType)
			{
			case EjectionType.UP:
				// i is the zero-based hop index, so the summary's n - 1 equals i. With
				// ejectionRate 20, the third target gets 1.2^2 = 1.44.
				rate = Mathf.Pow(1f +_ejectionRate,i - 0);
				break;
			case EjectionType.DOWN:
				rate = 1f - _ejectionRate;
				if (rate <= 0) 
				{
					JZLog.Log("减益比率不得超过 100% ！");
					// An ejectionRate of 100 or more gives 0.01 for every hop, with no power
					// applied.
					rate = 0.01f;
				}
				else
				{
					// With ejectionRate 20, the third target gets 0.8^2 = 0.64.
					rate = Mathf.Pow(rate, i - 0);
				}
				break;
			default:
				break;
			}

			// This check comes before the wait, so an ended order stops the remaining hops before
			// they deal damage.
			if (this.mHero.dotaProxy.isCurrentOrderOver)
			{
				break;
			}

			yield return StartCoroutine(WaitForSuperAction(delayApplyTime, false));
			// The product is truncated to an int: magnify 100 with rate 0.64 gives 64.
			base._ApplySingleEffect(mHero,targets[i],(int)(magnify*rate));
		}
		yield return null;
	}
	
	
	protected override void OnDestroy()
	{
		base.OnDestroy ();
		ejection = null;
	}
}
