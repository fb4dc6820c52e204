/*
 * Passive abilities that, in _Spawned, add a configured effect component to this hero. Each one
 * copies its inspector settings onto the new component and derives a level-scaled value as base
 * plus per-level step times levelIndex. For speed properties, the AllHero variants also show a
 * speed up or down float text on every hero. The multi variant adds one AllHeroPropertyEffect per
 * config row.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;

/// <summary>
/// 小兵出场有效果
/// </summary>
public class SpawnAllHeroPropertyEffect : SpawnPassiveAbility
{
    public EffectPos fxPos;
    public GameObject fx;
    public HeroProperty property;
    public int baseValue;
    public int deltaByLv;
    public LegalTargetType legalTargetType;

    protected override void _Spawned()
    {
        // AddComponent returns before the component's Start runs, so the fields set below are in
        // place when Start registers it and attaches fx.
        var effect = gameObject.AddComponent<AllHeroPropertyEffect>();
        effect.fxPos = fxPos;
        effect.fx = fx;
        effect.property = property;
        effect.legalTargetType = legalTargetType;
        // Example: baseValue 5, deltaByLv 2 and levelIndex 3 give 11.
        effect.value = baseValue + deltaByLv * levelIndex;
        switch (property)
        {
            case HeroProperty.AttackSpeed:
            case HeroProperty.MoveSpeed:
            case HeroProperty.AttackSpeedRate:
            case HeroProperty.MoveSpeedRate:
            {
                // The text goes to every hero in Hero.allHeros, not only legal targets; a value of
                // 0 shows nothing.
                Hero.allHeros.ForEach(h =>
                {
                    if (effect.value < 0)
                    {
                        FloatText.Show(h, FloatTextType.Bad, OTManager.Get("floating_text_dec_speed"), false);    
                    }
                    else if(effect.value > 0)
                    {
                        FloatText.Show(h, FloatTextType.Good, OTManager.Get("floating_text_inc_speed"), false);                        
                    }
                });
                break;
            }
        }                
    }
}
/// <summary>
/// 英雄、小兵出场有效果
/// </summary>
public class SpawnHeroPropertyEffect : SpawnPassiveAbility
{
    public EffectPos fxPos;
    public GameObject fx;
    public HeroProperty property;
    public int baseValue;
    public int deltaByLv;

    protected override void _Spawned()
    {
        // Only fxPos, fx, property and value are set, so the effect keeps its defaults: no actor,
        // so it never merges; untimed; and removed when the order ends.
        var effect =  gameObject.AddComponent<HeroPropertyEffect>();
        effect.fxPos = fxPos;
        effect.fx = fx;
        effect.property = property;
        effect.value = baseValue + deltaByLv * levelIndex;
    }
}

/// <summary>
/// 小兵出场有免控制BUFF
/// </summary>
public class SpawnImunityArmor : SpawnPassiveAbility
{
    public EffectPos fxPos;
    public GameObject fx;
    /// <summary>
    /// 基础存在时间
    /// </summary>
    public int baseLifeTime = 100;
    /// <summary>
    /// 根据等級 时间
    /// </summary>
    public int lifeTimeByLv = 10;
    public bool isMagic = true;
    public bool isPhy;

    protected override void _Spawned()
    {
        var effect = gameObject.AddComponent<ImunityArmor>();
        effect.fxPos = fxPos;
        effect.fx = fx;
        // Example: 100 + 10 × 2 = 120, scaled by 0.01 to a lifeTime of 1.2.
        effect.lifeTime = (baseLifeTime + lifeTimeByLv * levelIndex) * 0.01f;
        effect.isMagic = isMagic;
        effect.isPhy = isPhy;
        // The hero itself is the actor, so repeat spawns on one hero merge into the first armor's
        // timer.
        effect.actor = mHero;
    }
}

public class SpawnMultiAllHeroPropertyEffect : SpawnPassiveAbility
{
    public List<HeroPropertyData> propertyData;
    public LegalTargetType legalTargetType;

    protected override void _Spawned()
    {
        // Makes sure the speed float text is shown at most once, for the first speed row only,
        // even when several rows change speed.
        var shown = false;
        propertyData.ForEach(p =>
        {
            // Each row adds a separate AllHeroPropertyEffect on this object, with its own fx,
            // registered under its own property.
            var effect = gameObject.AddComponent<AllHeroPropertyEffect>();
            effect.fxPos = p.fxPos;
            effect.fx = p.fx;
            effect.property = p.property;
            effect.legalTargetType = legalTargetType;
            effect.value = p.baseValue + p.deltaByLv * levelIndex;
            if (!shown)
            {
                switch (p.property)
                {
                    case HeroProperty.AttackSpeed:
                    case HeroProperty.MoveSpeed:
                    case HeroProperty.AttackSpeedRate:
                    case HeroProperty.MoveSpeedRate:
                        {
                            Hero.allHeros.ForEach(h =>
                            {
                                if (effect.value < 0)
                                {
                                    FloatText.Show(h, FloatTextType.Bad, OTManager.Get("floating_text_dec_speed"), false);
                                }
                                else if (effect.value > 0)
                                {
                                    FloatText.Show(h, FloatTextType.Good, OTManager.Get("floating_text_inc_speed"), false);
                                }
                            });
                            shown = true;
                            break;
                        }
                }
            }
        });
    }
}
