/*
 * Gives a target a shield whose strength grows with level and is multiplied by the discount
 * percentage, and whose lifetime grows with level but is not discounted. isTriggerOnDie picks the
 * OnDieArmor variant, which is stored through the NormalArmor type so both variants are configured
 * the same way.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 创建护盾特效
/// </summary>
public class CreateArmor : HitEffect
{
	/// <summary>是否死亡触发</summary>
	public bool isTriggerOnDie = false;

	/// <summary>特效显示的位置</summary>
	public EffectPos fxPos;

	/// <summary>特效</summary>
	public GameObject armorFX;

	/// <summary>护盾生命基础值</summary>
	public int baseArmor = 10;

	/// <summary>护盾生命增量值</summary>
	public int armorByLv = 1;
	
	/// <summary>持续时间</summary>
	public int baseLifeTime = 100;

	/// <summary>持续时间增量</summary>
	public int lifeTimeByLv = 1;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// Non-positive settings are only logged, and the shield is still created.
		if (baseArmor <= 0 || armorByLv <= 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的盾值应该为正！");
		}
		NormalArmor armor = isTriggerOnDie ? target.AddEffect<OnDieArmor>() : target.AddEffect<NormalArmor>();
		// With integer truncation, (10 + 1 × 2) × 75 / 100 = 9.
		armor.armor = (baseArmor + armorByLv * mHeroAction.levelIndex) * discount / 100;
		armor.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
		armor.fxPos = fxPos;
		armor.armorFX = armorFX;
        armor.actor = mHero;
	}

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
