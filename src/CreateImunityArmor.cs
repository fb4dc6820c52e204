/*
 * Puts an ImunityArmor on the target with the configured physical and magic immunity flags,
 * visuals, this hero as actor and a level-scaled lifetime. The discount is not used, and no
 * immunity or death check runs first.
 */
using UnityEngine;

public class CreateImunityArmor : HitEffect
{
    /// <summary>特效显示的位置</summary>
    public EffectPos fxPos;

    /// <summary>免疫特效</summary>
    public GameObject fx;

    /// <summary>物理攻击免疫 </summary>
    public bool isPhy = false;

    /// <summary>持续时间</summary>
    public int baseLifeTime = 100;

    /// <summary>持续时间增量</summary>
    public int lifeTimeByLv = 10;

	/// <summary>魔法攻击免疫 </summary>
	public bool isMagic = true;

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        ImunityArmor armor = target.AddEffect<ImunityArmor>();
        armor.fxPos = fxPos;
        armor.fx = fx;
        // With the default settings at levelIndex 2, (100 + 10 × 2) × 0.01 = 1.2.
        armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        armor.isMagic = isMagic;
        armor.isPhy = isPhy;
        armor.actor = mHero;
    }

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
