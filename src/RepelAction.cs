/*
 * Pushes each target by a fixed offset, spawns an effect on it and applies the action's effect
 * when the push movement ends. Attack starts the sound and effect timing, schedules _OnFX after
 * fxDelay and plays the hero animation. _OnFX drops duplicate targets and starts _ApplyFX, which
 * handles the targets one at a time with applyInterval between them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 推搡
/// </summary>
public class RepelAction : HeroAction
{
    //射击投射物体
    public GameObject fx;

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

    //推搡距离
    public Vector3 distance = new Vector3(2, 0, 0);

    //推搡动作效果持续时间（单位：毫秒）
    private float _moveTime
    {
        get { return moveTime * 0.01f; }
    }
    /// <summary>
    /// Scaled by 0.01, so the default 30 becomes 0.3. It is used both as the Repel movement time
    /// and as the delay before ApplyEffect, so the effect lands as the push finishes.
    /// </summary>
    public int moveTime = 30;

    //推搡回归动作效果停留时间（单位：毫秒）
    private float _waitTime
    {
        get { return waitTime * 0.01f; }
    }
    public int waitTime = 20;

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

        //去除重复效果（同一英雄会多次施法的错误）
        List<Hero> heros = new List<Hero>();
        foreach (Hero t in targets)
        {
            // Keeps the first occurrence of each hero, in the original order.
            if (!heros.Contains(t))
                heros.Add(t);
        }

        // Logs the duplicate error but carries on with the de-duplicated list.
        if (targets.Count != heros.Count)
            Debug.LogError("错误：AssaultTarget不能对同一英雄多重施法");

        StartCoroutine(_ApplyFX(heros));
    }

    /// <summary>
    /// 依次应用技能效果
    /// </summary>
    private IEnumerator _ApplyFX(List<Hero> targets)
    {
        foreach (var tTarget in targets)
        {
            Hero target = ConfirmTarget(tTarget);

            // A null result stops the whole sequence, so later targets are not pushed.
            if (target == null)
                break;

            Pool.Get(fx, target.FXPosition, Quaternion.identity);

            // Targets on the player's own side are pushed the opposite way. With the default
            // (2,0,0), such a target moves by (-2,0,0).
            Vector3 moveDistance = distance;
            if (target.isMine)
                moveDistance = -distance;

            // The Repel component is taken through the pool and placed on the target itself.
            Repel effect = Pool.GetComponent<Repel>(target);
            effect.Do(target.transform.position + moveDistance, _moveTime, _waitTime);
            effect.mHeroAction = this;
            // The effect is scheduled rather than awaited, so the next target's interval runs
            // alongside it.
            StartCoroutine(WaitForSuperAction(_moveTime, ApplyEffect, target, false));

            yield return StartCoroutine(WaitForSuperAction(_applyInterval, true));

            // Stops processing targets if the action was forced to quit during the interval wait.
            if (forceQuit)
                break;
        }
    }


    protected override void OnDestroy()
    {
        base.OnDestroy();

        fx = null;
    }
}
