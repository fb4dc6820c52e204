/*
 * Swaps the world positions of attacker and target with a level-scaled percent chance, skipping
 * targets that are immune or dead.
 */
using System;
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 位置对换——已废弃
/// </summary>
public class Exchange : HitEffect
{
    /// <summary>
    /// 概率
    /// </summary>
    public int baseProbability = 10;

    /// <summary>
    /// 概率Lv成长
    /// </summary>
    public int probabilityByLv = 1;

    protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        Debug.Log("Exchange");
		if (IsImunityArmor(target, true) || target.state == Hero.State.Dead)
        {
            return;
        }
        // The chance grows by probabilityByLv per level, so the defaults at levelIndex 5 need a
        // roll below 15.
        if (mHero.Random(0, 100) < baseProbability + probabilityByLv * mHeroAction.levelIndex)
        {
            Debug.Log("Exchange执行");
            // The target's position is saved first because it is overwritten before the attacker
            // moves.
            Vector3 point = target.transform.position;
            target.transform.position = attacker.transform.position;
            attacker.transform.position = point;
        }
	}

    #region 特效条件
    
    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
