/*
 * Teleports the caster to strike a single target. Attack hides the caster, turns off its collider
 * and adds an Unreachable effect, then waits approachTime. It moves the caster either beside
 * targets[0] or a fixed distance ahead, shows it, schedules _OnFX and plays the animation. With
 * isReturn, the caster vanishes again and goes back to where it was. The collider is then restored
 * and the Unreachable effect destroyed. _OnFX spawns the hit effect at the target or at the caster
 * and applies the skill to that one target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class Teleport : HeroAction
{
	public GameObject fx;
	
	public GameObject approachFX;
	public GameObject retrieveFX;

    public bool isReturn = false;
	
	public int fxDelay = 100;
	private float _fxDelay
	{
		get
		{
			return fxDelay * 0.01f;
		}
	}

    public bool isApproachHero;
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

    public float approachOffset;
    private float _approachOffset
    {
        get
        {
            return approachOffset * 0.01f;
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
			GameObject go;
            if (isApproachHero)
            {
                go = Pool.Get(fx, target.BottomFXPosition, Quaternion.identity);
            }
            else
            {
                go = Pool.Get(fx, mHero.BottomFXPosition, Quaternion.identity);
            }
			MoveEffect me = go.GetComponent<MoveEffect>();
			if(me != null)
			{
				me.mHeroAction = this;
			}
		}
		ApplyEffect(target);
	}
	
	protected override IEnumerator Attack(List<Hero> targets)
	{
        // Extra targets are only logged, and just targets[0] is used below, so the list needs at
        // least one entry.
        if (targets.Count > 1)
        {
            Debug.LogError("错误：Teleport不支持多重施法");
        }
		StartCoroutine(PlayAttackFX());
        GameObject go = mHero.AddHeroFX(approachFX, EffectPos.Center, true, null, true);
        if (go != null)
        {
            go.transform.parent = mHero.transform;
        }
        Unreachable invincible = mHero.AddEffect<Unreachable>();
        mHero.mAnimation.renderer.enabled = false;
        // The collider stays off until the end of Attack, after the animation and the optional
        // return.
        mHero.collider.enabled = false;
		yield return StartCoroutine(WaitForSuperAction(_approachTime, true));
        // Home is read after the approach wait, and it is where isReturn puts the caster back.
        Vector3 homePosition = mHero.transform.position;
        Vector3 v = homePosition;
        if (isApproachHero)
        {
            if (mHero.isFacingRight)
            {
                // The caster lands offset from the target along its own facing: x plus offset when
                // facing right, x minus offset when facing left. The y and z values are copied
                // from the target.
                v.x = (targets[0].transform.position.x + _approachOffset);
                v.y = targets[0].transform.position.y;
                v.z = targets[0].transform.position.z;
            }
            else
            {
                v.x = (targets[0].transform.position.x - _approachOffset);
                v.y = targets[0].transform.position.y;
                v.z = targets[0].transform.position.z;
            }
        }
        else if (mHero.isFacingRight)
        {
            // Scaled by 0.01, so the default 500 moves the caster 5 units forward.
            v.x += _approachDistance;
        }
        else
        {
            v.x -= _approachDistance;
        }
        
        mHero.transform.position = v;
        mHero.mAnimation.renderer.enabled = true;
        if (isApproachHero)
        {
            if (mHero.isFacingRight)
            {
                // If the caster ends up past the target on its facing side, it turns around.
                if (mHero.transform.position.x > targets[0].transform.position.x)
                    mHero.TurnFace(true);
            }
            else
            {
                if (mHero.transform.position.x < targets[0].transform.position.x)
                    mHero.TurnFace(true);
            }
        }
		// The fx is scheduled here and not awaited, so it runs alongside the animation wait.
		StartCoroutine(WaitForSuperAction(_fxDelay, new System.Action<Hero>(_OnFX), targets[0],false));
        _SuperActionPause(targets);
		yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false),true));

        if (isReturn)
        {
            mHero.mAnimation.renderer.enabled = false;

            go = mHero.AddHeroFX(retrieveFX, EffectPos.Center, true, null, true);
            if (go != null)
            {
                go.transform.parent = mHero.transform;
            }

            yield return StartCoroutine(WaitForSuperAction(_approachTime, true));
            mHero.transform.position = homePosition;
            mHero.mAnimation.renderer.enabled = true;
        }
        mHero.collider.enabled = true;
        // Unreachable is removed last, so the caster keeps it through the whole move, hit and
        // return.
        Destroy(invincible);
	}
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		fx = null;
        approachFX = null;
        retrieveFX = null;
	}
}
