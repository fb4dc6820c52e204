/*
 * Fires a volley of BallisticProjectiles at a single target, each aimed at a point a fixed
 * distance ahead of the hero, with the number of projectiles rising with level. Attack uses only
 * targets[0] and schedules _OnFX after fxDelay. _OnFX starts _Shoot, which fires the projectiles
 * one by one with interval between them, and _ShootArrow sets up each one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 箭雨
/// </summary>
public class ShootFront : HeroAction
{
    //射击投射物体
    public GameObject projectile;

    //效果延迟时间
    private float _fxDelay
    {
        get { return fxDelay * 0.01f; }
    }
    public int fxDelay = 100;

    //效果的偏移位置
    public Vector3 fxOffset = Vector3.zero;

    //与目标的距离
    private float _distance
    {
        get { return distance * 0.01f; }
    }
    public int distance = 500;

    //连续发射箭的数量
    public int baseQuantity = 1;

    //每超过1级后产生的投射物数量
    public float quantityByLv = 0.05f;

    //下一根箭矢发射的时间间隔
    private float _interval
    {
        get { return interval * 0.01f; }
    }
    public int interval = 10;

    /// <summary>
    /// 执行攻击
    /// </summary>
    protected override IEnumerator Attack(List<Hero> targets)
    {
        // Logs an error for more than one target; the extra targets are ignored.
        if (targets.Count > 1)
            Debug.LogError("错误：ShootFront不支持多重施法");

        //播放攻击声效
        StartCoroutine(PlayAttackFX());

        //延迟时间后应用效果
        StartCoroutine(WaitForSuperAction(_fxDelay, _OnFX, targets[0], true));

        //触发超级必杀技动作
        _SuperActionPause(targets);

        //动作
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
    }

    /// <summary>
    /// 应用技能效果
    /// </summary>
    private void _OnFX(Hero target)
    {
        //相机震动
        if (_hasCameraShake)
            CameraFX.Shake();

        StartCoroutine(_Shoot(target));
    }

    /// <summary>
    /// 发射飞行箭
    /// </summary>
    private IEnumerator _Shoot(Hero target)
    {
        // The level bonus is truncated toward zero. With base 1 and 0.05 per level, levelIndex 19
        // gives 1 + 0 = 1, and levelIndex 20 gives 1 + 1 = 2.
        int quantity = baseQuantity + (int)(quantityByLv * levelIndex);
        for (int i = 0; i < quantity; ++i)
        {
            // Each later projectile gets larger time and height offsets; the third one gets 20 and
            // 10.
            _ShootArrow(target, i * 10, i * 5);

            yield return StartCoroutine(WaitForSuperAction(_interval, true));

            // Stops the volley if the action was forced to quit during the interval.
            if (forceQuit)
                break;
        }

        yield return null;
    }

    /// <summary>
    /// 发射箭矢
    /// </summary>
    private void _ShootArrow(Hero target, int timeOffset, int heightOffset)
    {
        Vector3 offset = fxOffset;
        if (!mHero.isFacingRight)
            offset.x *= -1;

        Vector3 from = mHero.FXPosition + offset;
        Vector3 to = from;
        // The aim point keeps the start point's y and z and moves along x in the facing direction;
        // the default 500 puts it 5 units ahead.
        to.x += mHero.isFacingRight ? _distance : -_distance;

        GameObject ball = Pool.Get(projectile, from, Quaternion.identity);
        // When the prefab or component is missing, an error is logged and this projectile is
        // skipped; the volley continues.
        if (ball == null)
        {
            Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能没有绑定投射物");
        }
        else
        {
            BallisticProjectile paraballistic = ball.GetComponent<BallisticProjectile>();
            if (paraballistic == null)
            {
                Debug.LogError(mHero.gameObject.name + " 的 " + gameObject.name + " 技能的投射物没有绑定BallisticProjectile脚本");
            }
            else
            {
                // Both the target and the fixed aim point are passed, together with this
                // projectile's offsets.
                paraballistic.Shoot(mHero, target, to, timeOffset, heightOffset);
                paraballistic.mHeroAction = this;
            }
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        projectile = null;
    }
}
