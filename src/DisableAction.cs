/*
 * Restricts which damage types a target's actions may use by adding an ActionByDamageType
 * component with the inverted disable flags. That component is then handed to a
 * HeroComponentDisposer along with the fx and a level-scaled time. No immunity or death check
 * runs, and the discount is ignored.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 禁锢攻击特效
/// </summary>
public class DisableAction : HitEffect
{
    /// <summary>
    /// 禁锢时显示的特效
    /// </summary>
    public GameObject fx;

    /// <summary>
    /// 禁物理攻击
    /// </summary>
    public bool disablePhyDamage;

    /// <summary>
    /// 禁魔法攻击
    /// </summary>
    public bool disableMagicDamage;

    /// <summary>
    /// 特效出现的位置
    /// </summary>
    public EffectPos fxPos = EffectPos.Center;

    /// <summary>
    /// 禁止攻击的时间
    /// </summary>
    public int baseLifeTime = 300;

    public int deltaByLv = 10;


    protected override void _Apply(Hero attacker, Hero target,int discount)
	{
		ActionByDamageType byDamageType = target.gameObject.AddComponent<ActionByDamageType>();
        byDamageType.isPhyLegal = !disablePhyDamage;
        byDamageType.isMagicLegal = !disableMagicDamage;
        HeroComponentDisposer disposer = target.AddEffect<HeroComponentDisposer>();
        disposer.fx = fx;
        // The defaults at levelIndex 2 give (300 + 2 × 10) × 0.01 = 3.2.
        disposer.time = (baseLifeTime + mHeroAction.levelIndex * deltaByLv) * 0.01f;
        disposer.component = byDamageType;
	}
}
