/*
 * Throws each distinct target through the air with a Ballistic component. Every target gets an
 * Unreachable effect first. After fxDelay, each one is thrown in turn with applyInterval between
 * throws, and its Unreachable is passed to Ballistic.Shoot. If the action is forced to quit, the
 * Unreachable on any target not yet thrown is destroyed instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 甩小鸡
/// </summary>
public class ShootHero : HeroAction
{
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

    //飞行速度
    private float _flySpeed
    {
        get { return flySpeed * 0.01f; }
    }
    public int flySpeed = 30;

    //飞行高度
    private float _flyHeight
    {
        get { return flyHeight * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 15 becomes a flight height of 0.15.
    /// </summary>
    public int flyHeight = 15;

    //旋转速度
    private float _rotationSpeed = 3600;

    //抛掷距离
    private float _distance
    {
        get { return distance * 0.01f; }
    }
    public int distance = 500;

    //命中范围
    private float _hitArea
    {
        get { return hitArea * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 100 becomes a hit area of 1.0.
    /// </summary>
    public int hitArea = 100;

    /// <summary>
    /// 执行攻击
    /// </summary>
    protected override IEnumerator Attack(List<Hero> targets)
    {
        //播放攻击声效
        StartCoroutine(PlayAttackFX());

        //延迟时间后应用效果
        StartCoroutine(_ToFX(targets));

        //触发超级必杀技动作
        _SuperActionPause(targets);

        //动作
        yield return StartCoroutine(WaitForSuperAction(mHero.SetAnimation(mHeroAnimation, false), true));
    }

    /// <summary>
    /// 动作切入技能
    /// </summary>
    private IEnumerator _ToFX(List<Hero> targets)
    {
        // Removes repeated heroes so that no target gets two Unreachable effects or is thrown
        // twice.
        List<Hero> ts = new List<Hero>();
        foreach (var target in targets)
        {
            if (!ts.Contains(target))
                ts.Add(target);
        }

        if (targets.Count != ts.Count)
            Debug.LogError("错误：AssaultTarget不能对同一英雄多重施法");


        foreach (var t in ts)
        {
            // Added before the fxDelay wait, so each target carries it from the start of the cast.
            t.AddEffect<Unreachable>();
        }

        yield return StartCoroutine(WaitForSuperAction(_fxDelay, true));

        // A forced quit during the wait removes the effect from every target, and nothing is
        // thrown.
        if (forceQuit)
        {
            foreach (var t in ts)
            {
                Destroy(t.GetComponent<Unreachable>());
            }
        }
        else
        {
            //对多个敌人进行抛掷
            foreach (Hero t in ts)
            {
                // Checked for each target because forceQuit can become set during an applyInterval
                // wait; targets that remain then lose their Unreachable instead of being thrown.
                if (forceQuit)
                {
                    Destroy(t.GetComponent<Unreachable>());
                }
                else
                {
                    // The existing Unreachable is handed over, so Ballistic.Shoot receives it.
                    _OnFX(t, t.GetComponent<Unreachable>());
                    yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));
                }
            }
        }
    }

    /// <summary>
    /// 执行抛出
    /// </summary>
    private void _OnFX(Hero target, Unreachable unreachable)
    {
        if (_hasCameraShake)
            CameraFX.Shake();

        //执行抛射
        int symble = target.isRealMine ? -1 : 1;
        // The landing point moves by distance, toward negative x for the player's own heroes and
        // positive x otherwise, and is clamped between the scene's left and right anchors. With
        // the default 500, a target at x 8 on the opposing side aims for 13, or less if the right
        // anchor is nearer.
        Vector3 targetPos = target.transform.position;
        targetPos.x += symble * _distance;
        targetPos.x = Mathf.Clamp(targetPos.x, mHero.dotaMediator.scene.anchorL.position.x, mHero.dotaMediator.scene.anchorR.position.x);
        // The Ballistic component is taken through the pool and placed on the target itself.
        Ballistic ballistic = Pool.GetComponent<Ballistic>(target);
        ballistic.mHeroAction = this;
        ballistic.Shoot(mHero, targetPos, _flySpeed, _flyHeight, _rotationSpeed, 1.0f, _hitArea, unreachable);
    }
}
