/*
 * Spawns a beam object for each confirmed target, turned to face that target, and applies the
 * action's effect after hitDelay. Attack plays the sound and effect, schedules _OnFX after
 * fxDelay, triggers the super-action pause and plays the animation. _ApplyFX then handles the
 * targets in order, with applyInterval between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 发射光束
/// </summary>
public class ShootBeam : HeroAction
{
    //射击光柱特效
    public GameObject beamFX;

    //降低应用效果的延迟时间（应用效果主要为计算攻击目标，使目标受到伤害等）
    protected float _applyInterval
    {
        get { return applyInterval * 0.01f; }
    }
    public int applyInterval = 100;

    //特效延迟时间
    private float _fxDelay
    {
        get { return fxDelay * 0.01f; }
    }
    public int fxDelay = 100;

    //光束命中目标前的延迟时间（单位：毫秒）
    public float _hitDelay
    {
        get { return hitDelay * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 20 gives a 0.2 delay between spawning the beam and applying
    /// the effect.
    /// </summary>
    public int hitDelay = 20;

    /// <summary>
    /// 执行攻击
    /// </summary>
    protected override IEnumerator Attack(List<Hero> targets)
    {
        //播放攻击声效
        StartCoroutine(PlayAttackFX());

        //延迟时间后应用效果
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets, true));

        //触发超级必杀技动作
        _SuperActionPause(targets);

        //动作
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
    }

    /// <summary>
    /// 应用技能效果
    /// </summary>
    private void _OnFX(List<Hero> targets)
    {
        //相机震动
        if (_hasCameraShake)
            CameraFX.Shake();

        StartCoroutine(_ApplyFX(targets));
    }

    /// <summary>
    /// 依次应用技能效果
    /// </summary>
    private IEnumerator _ApplyFX(List<Hero> targets)
    {
        foreach (var tTarget in targets)
        {
            Hero target = ConfirmTarget(tTarget);

            // A null result ends the sequence for all later targets.
            if (target == null)
                break;

            GameObject ball = Pool.Get(beamFX, mHero.FXPosition, Quaternion.identity);
            if (ball == null)
            {
                Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
            }
            else
            {
                Laser laser = ball.GetComponent<Laser>();
                if (laser == null)
                {
                    Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能的投射物没有绑定Laser脚本");
                }
                else
                {
                    // The beam spawns at the hero's FX position, and LookAt rotates it toward the
                    // target's FX position.
                    laser.transform.LookAt(target.FXPosition);
                    laser.mHeroAction = this;
                }
            }

            // Scheduled whether or not the beam object or its Laser was found, and not awaited, so
            // the hit delay overlaps the following interval.
            StartCoroutine(WaitForSuperAction(_hitDelay, ApplyEffect, target, false));

            yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));

            // Stops beaming further targets if the action was forced to quit during the interval.
            if (forceQuit)
                break;
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        beamFX = null;
    }
}
