/*
 * Heals a target at once and shows the gain, but only for targets that the legal setting accepts.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 治疗特效
/// </summary>
public class Cure : HitEffect
{
	/// <summary>
	/// 治疗
	/// </summary>
	public int baseCure;

	/// <summary>
	/// 治疗Lv成长
	/// </summary>
	public int cureByLv;

    /// <summary>
    /// This is the share of the attacker's magic added to the heal, in ten-thousandths.
    /// </summary>
    public int c;

	/// <summary>
	/// 有效目标
	/// </summary>
	public LegalTargetType legal;
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (baseCure <= 0 || cureByLv <= 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的治疗值应该为正！");
		}
		
		// The amount added is rounded up: baseCure 20, cureByLv 2, levelIndex 1, discount 100,
		// magic 40, c 5000 and mHero.cure 0 give 22 + 20 = 42.
		int oldHealth = Mathf.CeilToInt(((baseCure + cureByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1.0f));
		target.health += oldHealth;
		target.ShowAddHealth(oldHealth);

	}

    #region 特效条件
    
    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return legal.IsLegal(attacker, target) && base.IsApplicable(attacker, target);
    }
    #endregion
}
