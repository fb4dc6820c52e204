/*
 * Fires one Liner projectile at each confirmed target, from the hero's FX position plus an offset
 * mirrored to the facing direction, with applyInterval between shots. Attack plays the sound and
 * effect, schedules _OnFX after fxDelay, triggers the super-action pause and plays the animation.
 * _OnFX shakes the camera if enabled and starts the _Shoot coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 发射光球
/// </summary>
public class ShootBall : HeroAction
{
    //射击投射物体
    public GameObject projectile;

    //降低应用效果的延迟时间（应用效果主要为计算攻击目标，使目标受到伤害等）
    protected float _applyInterval
    {
        get { return applyInterval * 0.01f; }
    }
    public int applyInterval = 100;

    //火花效果的偏移位置
    public Vector3 fxOffset = Vector3.zero;

    //特效延迟时间
    private float _fxDelay
    {
        get { return fxDelay * 0.01f; }
    }
    public int fxDelay = 100;

    //是否追踪目标
    public bool isTrack = true;

    //飞行速度
    public float _flySpeed
    {
        get { return flySpeed * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 10 becomes a speed of 0.1 in the Liner.
    /// </summary>
    public int flySpeed = 10;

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

        StartCoroutine(_Shoot(targets));
    }

    /// <summary>
    /// 发射飞行箭
    /// </summary>
    private IEnumerator _Shoot(List<Hero> targets)
    {
        foreach (var tTarget in targets)
        {
            Hero target = ConfirmTarget(tTarget);

            // A null result stops firing at all remaining targets.
            if (target == null)
                break;

            Vector3 offset = fxOffset;
            // Mirrors only x. An offset of (0.5,1,0) becomes (-0.5,1,0) when the hero faces left.
            if (!mHero.isFacingRight)
                offset.x *= -1;

            GameObject ball = Pool.Get(projectile, mHero.FXPosition + offset, Quaternion.identity);
            // When the prefab or its Liner is missing, an error is logged and the loop still waits
            // and moves on to the next target.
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
                    // isTrack is passed through to the Liner, and the last argument is fixed at
                    // 100 rather than scaled by charge.
                    liner.MoveTo(target, _flySpeed, isTrack, 100);

                    liner.mHeroAction = this;
                }
            }

            // Spaces the shots out, and stops if the action was forced to quit during the wait.
            yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));

            if (forceQuit)
                break;
        }
    }


    /// <summary>
    /// Drops the prefab reference after the base cleanup.
    /// </summary>
    protected override void OnDestroy()
    {
        base.OnDestroy();

        projectile = null;
    }
}
