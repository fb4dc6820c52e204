/*
 * Charges a shot while a prepare animation plays, then fires one Liner projectile at each living
 * target, with the projectile's last argument scaled by how long the charge lasted. Attack resets
 * the charge state and starts _PlayAttackFX, which times the attack sound and effect. It then
 * polls every 0.1 s until the charge is long enough, Excute is called, the hero dies or every
 * target is dead. _Shoot recycles the effect object that _PlayAttackFX stored in goAttackFx and
 * starts _OnFX, which fires at targets one at a time. _passedTime and _canExcute are shared
 * between Attack, _OnFX and Excute.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Qigong : HeroAction
{
    //蓄力动画
    public HeroAnimation mPrepareAniamtion;

    //投射物体
    public GameObject projectile;

    //应用效果的延迟时间
    protected float _applyInterval
    {
        // The integer field is scaled by 0.01, so the default 100 becomes a 1.0 wait between
        // shots, in the same unit as the 0.1 ticks of the charge loop.
        get { return applyInterval * 0.01f; }
    }
    public int applyInterval = 100;
    public int fxDelay = 100;
    public int flySpeed = 100;

    //最大蓄力时间（单位：毫秒）
    public int maxJuqiTime = 500;

    //射线发射距离
    public int distance = 1000;

    //射线命中目标前的延迟时间（单位：毫秒）
    public int hitDelay = 100;

    /// <summary>
    /// Seconds spent charging; compared against maxJuqiTime after scaling by 1000, so 0.5 s matches
    /// the default 500.
    /// </summary>
    private float _passedTime;
    /// <summary>
    /// Ends the charge loop in Attack once it is true. The loop sets it after maxJuqiTime is
    /// exceeded, and Excute can set it early. Attack resets it at the start of every cast.
    /// </summary>
    private bool _canExcute;
    /// <summary>
    /// Set by _PlayAttackFX after its delay. _Shoot returns it to the pool and nulls it, so one
    /// effect object is recycled at most once.
    /// </summary>
    public GameObject goAttackFx;

    //效果延迟时间
    private float _fxDelay
    {
        get { return fxDelay * 0.01f; }
    }

    //飞行速度
    private float _flySpeed
    {
        get { return flySpeed * 0.01f; }
    }

    //射线发射距离
    private float _distance
    {
        get { return distance * 0.01f; }
    }

    //射线命中延迟时间
    private float _hitDelay
    {
        get { return hitDelay * 0.01f; }
    }

    /// <summary>
    /// Read-only view of the charge-complete flag, for outside code that works with Excute.
    /// </summary>
    public bool canExcute
    {
        get { return _canExcute; }
    }

    private void _Shoot(List<Hero> targets)
    {
        if (_hasCameraShake)
            CameraFX.Shake();

        // The effect may not exist yet if its delay has not elapsed, or if forceQuit stopped
        // _PlayAttackFX from creating it.
        if (goAttackFx != null)
        {
            Pool.Recycle(goAttackFx);
            goAttackFx = null;
        }

        StartCoroutine(_OnFX(targets));
    }

    private IEnumerator _OnFX(List<Hero> targets)
    {
        foreach (var tTarget in targets)
        {
            // A null result ends firing for all remaining targets, not only this one.
            Hero target = ConfirmTarget(tTarget);

            if (target == null)
                break;

            // Dead targets are passed over without a projectile and without the applyInterval
            // wait.
            if (target.state != Hero.State.Dead)
            {
                GameObject ball = Pool.Get(projectile, mHero.FXPosition, Quaternion.identity);
                if (ball == null)
                {
                    Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
                }
                else
                {
                    Liner liner = ball.GetComponent<Liner>();
                    if (liner == null)
                    {
                        Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能的投射物没有绑定Liner脚本");
                    }
                    else
                    {
                        // With a positive distance the projectile flies straight to a point ahead
                        // of the hero. With the default 1000 that point is 10 units ahead, and the
                        // travel time is 10 / 1.0 = 10 at flySpeed 100. Otherwise the overload
                        // that takes the target and a speed is used.
                        if (_distance > 0)
                        {
                            int dir = 1;
                            if (!mHero.isFacingRight)
                                dir = -1;

                            Vector3 targetPos = mHero.FXPosition;
                            targetPos.x += dir * _distance;
                            // Logs the unclamped charge percentage, which can differ from the
                            // clamped value passed to MoveTo.
                            UnityEngine.Debug.Log(100f * _passedTime * 1000 / maxJuqiTime);
                            // Charge power is clamped to between 100 and maxJuqiTime, then scaled
                            // to a percentage; with maxJuqiTime 500, 0.3 s of charge gives 300 *
                            // 100 / 500 = 60, and any charge under 0.1 s still gives 20.
                            liner.MoveTo(target, targetPos, Vector3.Distance(targetPos, mHero.FXPosition) / _flySpeed, (int)(Mathf.Clamp(_passedTime * 1000, 100, maxJuqiTime) * 100 / maxJuqiTime));
                        }
                        else
                        {
                            UnityEngine.Debug.Log(100f * _passedTime * 1000 / maxJuqiTime);
                            // Uses the same clamped charge percentage as the straight-line branch.
                            liner.MoveTo(target, _flySpeed, true, (int)(Mathf.Clamp(_passedTime * 1000, 100, maxJuqiTime) * 100 / maxJuqiTime));
                        }

                        // Links the projectile back to this action; the link is made only when a
                        // Liner was found.
                        liner.mHeroAction = this;
                    }
                }

                // Spaces the shots out, and stops early if the action was forced to quit during
                // the wait.
                yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));

                if (forceQuit)
                    break;
            }
        }
    }

    protected override IEnumerator Attack(List<Hero> targets)
    {
        _canExcute = false;
        _passedTime = 0;

        StartCoroutine(_PlayAttackFX());
        _SuperActionPause(targets);
        mHero.SetAnimation(mPrepareAniamtion, false);

        // Each tick adds 0.1 s of charge. With the default maxJuqiTime of 500, the loop ends on
        // the first tick where the accumulated time exceeds 0.5 s. It also ends when the hero dies
        // or when no target is left alive.
        while (!_canExcute && mHero.state != Hero.State.Dead && targets.Exists(h => h.state != Hero.State.Dead))
        {
            yield return StartCoroutine(WaitForSuperAction(0.1f, false));
            _passedTime += 0.1f;
            if (_passedTime * 1000 > maxJuqiTime)
                _canExcute = true;
        }

        // After a full charge, the shot is delayed by fxDelay while the attack animation plays,
        // and a forced quit fires it at once. If the charge was cut short instead, it still fires
        // immediately, without the animation, as long as both sides' heroes are alive.
        if (mHero.state != Hero.State.Dead && _canExcute)
        {
            StartCoroutine(WaitForSuperAction(_fxDelay, _Shoot, targets, true));
            yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));

            if (forceQuit)
                _Shoot(targets);
        }
        else if(mHero.isMyHeroAlive && mHero.isOppHeroAlive)
            _Shoot(targets);
    }

    /// <summary>
    /// Plays the attack sound and spawns the attack effect in the order of their delays. For
    /// example, a sound delay of 0.2 and an effect delay of 0.5 mean waiting 0.2, playing the
    /// sound, then waiting 0.3 more before the effect. Each step is skipped if forceQuit is set by
    /// then.
    /// </summary>
    private IEnumerator _PlayAttackFX()
    {
        //若特效产生的时间在音效之后
        if (attackFXDelay > attackSFXDelay)
        {
            yield return StartCoroutine(WaitForSuperAction(attackSFXDelay, true));

            if (!forceQuit)
                Audio.PlayClip(attackSFX);

            yield return StartCoroutine(WaitForSuperAction(attackFXDelay - attackSFXDelay, true));

            if (!forceQuit)
                goAttackFx = mHero.AddHeroFX(attackFX, EffectPos.Bottom, false, null, true);
        }
        //若特效产生的时间在音效之前
        else if (attackFXDelay < attackSFXDelay)
        {
            yield return StartCoroutine(WaitForSuperAction(attackFXDelay, true));

            if (!forceQuit)
                goAttackFx = mHero.AddHeroFX(attackFX, EffectPos.Bottom, false, null, true);

            yield return StartCoroutine(WaitForSuperAction(attackSFXDelay - attackFXDelay, true));

            if (!forceQuit)
                Audio.PlayClip(attackSFX);
        }
        else
        {
            // With equal delays, both happen after a single wait, and the sound comes first.
            yield return StartCoroutine(WaitForSuperAction(attackSFXDelay, true));

            if (!forceQuit)
                Audio.PlayClip(attackSFX);

            if (!forceQuit)
                goAttackFx = mHero.AddHeroFX(attackFX, EffectPos.Bottom, false, null, true);
        }
    }

    /// <summary>
    /// Lets outside code end the charge early; the loop in Attack sees the flag on its next 0.1 s
    /// tick.
    /// </summary>
    public void Excute()
    {
        _canExcute = true;
    }

    /// <summary>
    /// Clears the prefab reference after the base cleanup.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        projectile = null;
    }
}
