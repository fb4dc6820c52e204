/*
 * Runs the hero along the x axis to the first target, places the two apart, gives the hero a
 * temporary attack-speed effect and then applies the action's effect. Attack uses only targets[0]
 * and schedules _OnFX after fxDelay; _OnFX starts the RushToEnemy coroutine. While running, the
 * hero carries an Unreachable effect, which is destroyed on arrival.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 冲锋
/// </summary>
public class Rush : HeroAction
{
    //应用效果的延迟时间
    private float _fxDelay
    {
        get { return fxDelay * 0.01f; }
    }
    public int fxDelay = 100;

    //冲锋速度
    private float _speed
    {
        get { return speed * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 150 becomes 1.5; RushToEnemy multiplies it by elapsed time.
    /// </summary>
    public int speed = 150;

    //与敌方分开距离
    private float _separationDistance
    {
        get { return separationDistance * 0.01f; }
    }
    public int separationDistance = 100;

    //加速持续时间
    private float _accelerateLifeTime
    {
        get { return accelerateLifeTime * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 300 gives a lifeTime of 3.0 for the attack-speed effect.
    /// </summary>
    public int accelerateLifeTime = 300;

    //加速幅度
    public int accelerateVaule = 10000;

    /// <summary>
    /// 执行攻击
    /// </summary>
    protected override IEnumerator Attack(List<Hero> targets)
    {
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
        StartCoroutine(RushToEnemy(target));
    }

    /// <summary>
    /// 往敌人跑去
    /// </summary>
    IEnumerator RushToEnemy(Hero target)
    {
        Unreachable invincible = mHero.AddEffect<Unreachable>();

        Vector3 v = mHero.transform.position;
        float time = 0;
        // The target's x is read again every frame, so the run follows a moving target until it is
        // within 1 unit. The y and z of v stay at the hero's start position.
        while (Mathf.Abs(v.x - target.transform.position.x) > 1)
        {
            time += Time.deltaTime;
            // The step is speed times total elapsed time, so the run speeds up. At speed 1.5, the
            // step is 0.15 per frame after 0.1 s and 1.5 per frame after 1 s.
            v.x = Mathf.MoveTowards(v.x, target.transform.position.x, _speed * time);
            mHero.transform.position = v;
            yield return null;
        }

        Vector3 myFinalPos;
        Vector3 enemyFinalPos;
        // v is the hero's arrival point. Facing right, the hero is set separationDistance behind
        // it and the target the same distance ahead; the default 100 leaves them 2 units apart.
        if (mHero.isFacingRight)
        {
            myFinalPos = v - _separationDistance * Vector3.right;
            enemyFinalPos = v + _separationDistance * Vector3.right;
        }
        else
        {
            myFinalPos = v + _separationDistance * Vector3.right;
            enemyFinalPos = v - _separationDistance * Vector3.right;
        }

        mHero.transform.position = myFinalPos;
        target.transform.position = enemyFinalPos;

        // Removes the Unreachable component once the two are placed.
        Destroy(invincible);

        HeroPropertyEffect attackSpdEffect = mHero.AddEffect<HeroPropertyEffect>();
        attackSpdEffect.lifeTime = _accelerateLifeTime;
        attackSpdEffect.property = HeroProperty.AttackSpeedRate;
        // The raw inspector value is used for the AttackSpeedRate effect, without the 0.01 scaling
        // applied to the other fields.
        attackSpdEffect.value = accelerateVaule;
        attackSpdEffect.isDestroyWhenHeroDie = true;
        attackSpdEffect.isOneTurn = true;

        // The effect is applied straight after the repositioning, with no extra delay.
        ApplyEffect(target);
    }
}
