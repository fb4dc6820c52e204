/*
 * Gives a target a RateArmor whose rate is level-scaled and stored as a fraction of
 * ten-thousandths, with a lifetime in hundredths and this hero as actor. The discount is not
 * applied to either value.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 创建一定比率护盾特效
/// </summary>
public class CreateRateArmor : HitEffect
{
	/// <summary>特效显示的位置</summary>
	public EffectPos fxPos;

	/// <summary>特效</summary>
	public GameObject armorFX;

	/// <summary>护盾生命基础值</summary>
	public int baseRate = 1000;

	/// <summary>护盾生命增量值</summary>
	public int rateByLv = 1;
	
	/// <summary>持续时间</summary>
	public int baseLifeTime = 100;

	/// <summary>持续时间增量</summary>
	public int lifeTimeByLv = 1;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// Bad settings are only logged, and the armor is still created.
		if (baseRate <= 0 || rateByLv <= 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的盾值比率应该为正！");
		}
		RateArmor armor = target.AddEffect<RateArmor>();
		// The defaults at levelIndex 0 give (1000 + 1 × 0) × 0.0001 = 0.1.
		armor.rate = (baseRate + rateByLv * mHeroAction.levelIndex) * 0.0001f;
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
