/*
 * Spends part of this hero's own health and, for each configured property entry, adds a
 * level-scaled HeroPropertyEffect to this component's own game object. All the effects share one
 * lifetime. The attacker, target and discount arguments are not used.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消耗自身生命值，为自身增加英雄属性
/// </summary>
public class HealthToHeroProperty : HitEffect
{
    /// <summary>
    /// 目标属性列表
    /// </summary>
    public List<HeroPropertyData> propertyData;

    /// <summary>
    /// 自身血量的减少比率
    /// </summary>
    public int healthRate = 40;

    /// <summary>
    /// 光环持续的时间
    /// </summary>
    public int baseLifeTime = 100;

    /// <summary>
    /// 光环时间增量
    /// </summary>
    public int lifeTimeByLv = 1;

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        // Health drops to healthRate percent of its current value but never below 1: 500 at 40
        // becomes 200, and 2 becomes 1.
        int value = Mathf.Max(1, mHero.health * healthRate / 100);
        int costHealth = value - mHero.health;
        mHero.health = value;
        float lifeTime = (baseLifeTime + mHeroAction.levelIndex * lifeTimeByLv) * 0.01f;

        propertyData.ForEach((p) =>
        {
            HeroPropertyEffect effect = gameObject.AddComponent<HeroPropertyEffect>();
            effect.fxPos = p.fxPos;
            effect.fx = p.fx;
            effect.property = p.property;
            // Each entry's value grows with the level independently, by its own deltaByLv.
            effect.value = p.baseValue + p.deltaByLv * mHeroAction.levelIndex;
            effect.lifeTime = lifeTime;
            effect.isDestroyWhenHeroDie = true;
        });
    }
}
