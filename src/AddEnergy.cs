/*
 * Changes hero energy by a level-scaled amount through one of two paths chosen by affectTarget.
 * When it is false, Awake subscribes a handler to the owning action's afterAttack event that
 * credits the attacker after each attack, OnDestroy removes that handler, and IsApplicable reports
 * false. When it is true, no handler is attached and _Apply changes the target instead, scaled by
 * the discount percentage.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 作用时增加施术者法力值
/// </summary>
public class AddEnergy : HitEffect
{
    /// <summary>
    /// 是否对目标有效
    /// </summary>
    public bool affectTarget = false;

    /// <summary>
    /// 基础法力值变化值
    /// </summary>
    public int baseEnergy;

    /// <summary>
    /// 法力值变化值Lv成长
    /// </summary>
    public int energyByLv;

    protected void Awake()
    {
        if (!affectTarget)
        {
            mHeroAction.afterAttack += mHeroAction_afterAttack;
        }
    }

    void mHeroAction_afterAttack(Hero attacker, List<Hero> targets, HeroAction action)
    {
        // No discount applies on this path: baseEnergy 100 and energyByLv 10 at levelIndex 2 add
        // 120.
        attacker.energy += baseEnergy + energyByLv * mHeroAction.levelIndex;
    }

    protected void OnDestroy()
    {
        if (!affectTarget)
        {
            mHeroAction.afterAttack -= mHeroAction_afterAttack;
        }
        base.OnDestroy();
    }

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Discount is a percentage and integer division truncates toward zero: (100 + 10 × 2) × 50
        // / 100 = 60.
        int deltaEnergy = (baseEnergy + energyByLv * mHeroAction.levelIndex) * discount / 100;
        // Only a loss of energy shows floating text; gains are applied silently.
        if (deltaEnergy < 0)
        {
            FloatText.Show(target, FloatTextType.Energy, deltaEnergy);
        }
        target.energy += deltaEnergy;
    }

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return affectTarget && base.IsApplicable(attacker, target);
    }
    #endregion
}
