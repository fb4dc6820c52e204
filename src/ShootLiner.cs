/*
 * Fires one Liner projectile at a single target in a straight line, from the hero's bottom FX
 * position plus a mirrored offset to a point a fixed distance ahead, with a fixed flight time.
 * Attack uses only targets[0] and schedules _OnFX after fxDelay; _OnFX works out both points and
 * launches the projectile.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 剑
/// </summary>
public class ShootLiner : HeroAction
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
    public Vector3 from;

    //与目标的距离
    private float _distance
    {
        get { return distance * 0.01f; }
    }
    public int distance = 1000;

    //飞行时间
    private float _flyTime
    {
        get { return flyTime * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 100 is passed to the Liner as 1.0.
    /// </summary>
    public int flyTime = 100;

    /// <summary>
    /// 执行攻击
    /// </summary>
    protected override IEnumerator Attack(List<Hero> targets)
    {
        // Logs an error for more than one target; only the first is used.
        if (targets.Count > 1)
            Debug.LogError("错误：ShootLiner不支持多重施法");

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

        //计算位置
        int direction = 1;
        if (!mHero.isFacingRight)
            direction = -1;

        // The whole offset vector is multiplied by the direction, so facing left flips y and z as
        // well as x. For example, (1,2,0) becomes (-1,-2,0).
        Vector3 from = mHero.BottomFXPosition + direction * this.from;
        Vector3 to = from;
        // The end point shares the start point's y and z. The default distance of 1000 puts it 10
        // units ahead.
        to.x += direction * _distance;

        //射出箭矢
        GameObject ball = Pool.Get(projectile, from, Quaternion.identity);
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
                // The back-link is set before MoveTo starts the projectile.
                liner.mHeroAction = this;
                liner.MoveTo(target, to, _flyTime, 100);
            }
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        projectile = null;
    }
}
