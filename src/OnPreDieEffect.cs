/*
 * Base for hero effects that supply a coroutine to run before death.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 死亡前的效果
/// </summary>
public abstract class OnPreDieEffect : HeroEffect
{
    public abstract IEnumerator OnPreDieAction();
}
