/*
 * Dashes the caster forward during its animation to strike targets[0], then brings it back. Attack
 * starts the animation without waiting for it and waits approachDelay. Unless force-quit, it then
 * freezes the animation, hides the caster, turns off its collider and adds Unreachable. After
 * approachTime it moves the caster approachDistance ahead, shows it and schedules _OnFX. After
 * waitDelay it hides the caster again, waits approachTime, returns it home and restores
 * everything. _OnFX spawns fx at the caster's position at that moment and applies the skill.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class TeleportInMotion : HeroAction
{
	public GameObject fx;
	public GameObject approachFX;
	public GameObject retrieveFX;
	
	public int fxDelay = 100;
	private float _fxDelay
	{
		get
		{
			return fxDelay * 0.01f;
		}
	}

    public int approachDelay = 30;
    private float _approachDelay
    {
        get
        {
            return approachDelay * 0.01f;
        }
    }

    public int approachTime = 30;
    private float _approachTime
    {
        get
        {
            return approachTime * 0.01f;
        }
    }
    
    public int approachDistance = 500;
    private float _approachDistance
    {
        get
        {
            return approachDistance * 0.01f;
        }
    }

    public int waitDelay = 30;
    private float _waitDelay
    {
        get
        {
            return waitDelay * 0.01f;
        }
    }
	
	private void _OnFX(Hero target)
	{
		if(_hasCameraShake)
		{
			CameraFX.Shake();
		}
		if(fx != null)
		{
            GameObject go = Pool.Get(fx, mHero.BottomFXPosition, Quaternion.identity);
            MoveEffect me = go.GetComponent<MoveEffect>();
            if (me != null)
            {
                me.mHeroAction = this;
            }
		}
		ApplyEffect(target);
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
        if (targets.Count > 1)
        {
            Debug.LogError("错误：TeleportInMotion不支持多重施法");
        }
		StartCoroutine(PlayAttackFX());
        _SuperActionPause(targets);
        // The animation is not awaited, so approachDelay is counted from the start of the
        // animation.
        mHero.SetAnimation(mHeroAnimation, false);
        yield return StartCoroutine(WaitForSuperAction(_approachDelay, true));
        
        // A force quit during approachDelay skips the whole dash, leaving the caster in place and
        // visible.
        if (!forceQuit)
        {
            Unreachable invincible = mHero.AddEffect<Unreachable>();
            // A TimeScale of 0 holds the animation while the caster is hidden. It is set back to
            // attackTimeScale each time the caster reappears.
            mAnimation.state.TimeScale = 0;
            mHero.mAnimation.renderer.enabled = false;
            mHero.collider.enabled = false;
            GameObject go = mHero.AddHeroFX(approachFX, EffectPos.Center, true, null, true);
            if (go != null)
            {
                go.transform.parent = mHero.transform;
            }

            yield return StartCoroutine(WaitForSuperAction(_approachTime, false));

            mAnimation.state.TimeScale = mHero.attackTimeScale;
            Vector3 homePosition = mHero.transform.position;
            Vector3 v = homePosition;
            if (mHero.isFacingRight)
            {
                // Scaled by 0.01, so the default 500 moves the caster 5 units ahead along its
                // facing.
                v.x += _approachDistance;
            }
            else
            {
                v.x -= _approachDistance;
            }

            mHero.transform.position = v;
            mHero.mAnimation.renderer.enabled = true;
            // The fx is scheduled here and not awaited, so its fxDelay runs independently of the
            // waits below.
            StartCoroutine(WaitForSuperAction(_fxDelay, new System.Action<Hero>(_OnFX), targets[0],false));
            yield return StartCoroutine(WaitForSuperAction(_waitDelay, false));
            mAnimation.state.TimeScale = 0;

            mHero.mAnimation.renderer.enabled = false;
            yield return StartCoroutine(WaitForSuperAction(_approachTime, false));

            mAnimation.state.TimeScale = mHero.attackTimeScale;
            // homePosition was read after the first hidden wait, so the caster returns to where it
            // stood when it vanished.
            mHero.transform.position = homePosition;
            mHero.mAnimation.renderer.enabled = true;
            mHero.collider.enabled = true;
            go = mHero.AddHeroFX(retrieveFX, EffectPos.Center, true, null, true);
            if (go != null)
            {
                go.transform.parent = mHero.transform;
            }

            // Unreachable is removed only after the collider is back on and the caster is home.
            Destroy(invincible);
        }
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		fx = null;
        approachFX = null;
        retrieveFX = null;
	}
}
