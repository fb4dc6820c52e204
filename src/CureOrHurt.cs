/*
 * Applies one level-scaled amount as either healing or damage, depending on team. A target on the
 * attacker's real team is healed, while any other target loses the same computed amount unless it
 * is immune or dead. The amount mixes level, discount, a c share of the attacker's magic and this
 * hero's cure bonus.
 */
using UnityEngine;
using JZWLEngine.Managers;
/// <summary>
/// 治疗特效
/// </summary>
public class CureOrHurt : HitEffect
{
	/// <summary>
	/// 治疗
	/// </summary>
	public int baseCount;

	/// <summary>
	/// 治疗Lv成长
	/// </summary>
	public int increaceByLv;

    public int c;

	/// <summary>
	/// 有效目标
	/// </summary>
	public LegalTargetType legal;
	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (baseCount <= 0 || increaceByLv <= 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的basecount应该为正！");
		}

		// Allies are healed without the immunity and death check that the other branch makes.
		if (attacker.realTeamID == target.realTeamID)
		{
			int oldHealth = Mathf.CeilToInt(((baseCount + increaceByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1.0f));
			target.health += oldHealth;
			target.ShowAddHealth(oldHealth);
		}
		else
		{
            if (IsImunityArmor(target, true) || target.state == Hero.State.Dead)
            {
                return;
            }
			// The negated amount is added directly to health, without DefendEffect processing or a
			// hit reaction.
			int oldHealth = -(Mathf.CeilToInt(((baseCount + increaceByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1.0f)));
			target.health += oldHealth;
			FloatText.Show(target, FloatTextType.DecHealth, oldHealth, true);
            // Subtracting the negative amount adds the damage dealt to this hero's hurtOther
            // tally.
            mHero.dynamicData.other.hurtOther -= oldHealth;
		}
	}
    #region 特效条件
    
    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return legal.IsLegal(attacker, target) && base.IsApplicable(attacker, target);
    }
    #endregion
}
