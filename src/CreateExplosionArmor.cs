/*
 * Gives a target an ExplosionArmor that carries both a shield amount and a blast damage, each
 * level-scaled and then multiplied by the discount percentage. It also receives a blast radius,
 * visuals, a lifetime in hundredths and this hero as actor. The sign checks only log errors, so
 * misconfigured values are still applied.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 创建爆炸护盾特效
/// </summary>
public class CreateExplosionArmor : HitEffect
{
	/// <summary>特效显示的位置</summary>
	public EffectPos fxPos;

	/// <summary>特效</summary>
	public GameObject armorFX;

	/// <summary>爆炸特效</summary>
	public GameObject explosionFX;

	/// <summary>爆炸半径（不要超过五格）</summary>
	public float explosionDistance;

	/// <summary>护盾生命基础值</summary>
	public int baseArmor = 100;

	/// <summary>护盾生命增量值</summary>
	public int armorByLv = 1;

	/// <summary>爆炸伤害基础值</summary>
	public int baseHurt = -10;

	/// <summary>爆炸伤害增量值</summary>
	public int hurtByLv = -1;

	/// <summary>持续时间</summary>
	public int baseLifeTime = 100;

	/// <summary>持续时间增量</summary>
	public int lifeTimeByLv = 1;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (baseArmor <= 0 || armorByLv <= 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的盾值应该为正！");
		}
		if (baseHurt >= 0 || hurtByLv >= 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的伤害值应该为负！");
		}
		ExplosionArmor armor = target.AddEffect<ExplosionArmor>();
		armor.armor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount / 100;
		// Damage stays negative and truncates toward zero: (-10 + -1 × 5) × 33 / 100 = -495 / 100
		// = -4.
		armor.hurt = (baseHurt + hurtByLv * mHeroAction.levelIndex) * discount / 100;
		armor.fxPos = fxPos;
		armor.armorFX = armorFX;
		armor.explosionFX = explosionFX;
        armor.distance = explosionDistance;
		// The lifetime is not discounted: (100 + 1 × 5) × 0.01 = 1.05.
		armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        armor.actor = mHero;
	}

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
