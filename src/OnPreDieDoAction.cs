/*
 * Pre-death effect that runs the configured HeroAction as a coroutine and waits for it to finish;
 * a missing action is reported with an error log.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 死亡前执行动作
/// </summary>
public class OnPreDieDoAction : OnPreDieEffect
{
    public HeroAction action;

    public override IEnumerator OnPreDieAction()
    {
        if (action == null)
        {
            Debug.LogError("OnPreDieDoAction 未配置执行动作");
        }
        yield return StartCoroutine(action.CoroutineDo());
    }
}
