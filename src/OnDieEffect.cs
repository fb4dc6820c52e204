/*
 * Base for effects that run a coroutine on death; Start clears both flags so the effect outlives
 * the hero's death and order end.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 死亡时有效果
/// </summary>
public abstract class OnDieEffect : HeroEffect
{
    protected void Start()
    {
        base.Start();
        _isDestroyWhenHeroDie = false;
        _isDestroyWhenOrderOver = false;
    }
    public abstract IEnumerator OnDieAction();
}
