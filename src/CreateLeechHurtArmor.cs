/*
 * Gives a target a LeechHurtArmor, or its OnDieLeechHurtArmor variant when isTriggerOnDie is set.
 * The shield amount is level-scaled and then multiplied by the discount percentage, while the
 * lifetime is only level-scaled and converted from hundredths. This hero is recorded as the actor.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 创建护盾特效
/// </summary>
public class CreateLeechHurtArmor : HitEffect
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
		// A bad setting is logged through JZLog, and the shield is created anyway.
		if (baseArmor <= 0 || armorByLv <= 0)
		{
			JZLog.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的盾值应该为正！");
		}
		LeechHurtArmor armor = isTriggerOnDie ? target.AddEffect<OnDieLeechHurtArmor>() : target.AddEffect<LeechHurtArmor>();
		// For example, (10 + 1 × 4) × 50 / 100 = 7.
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
