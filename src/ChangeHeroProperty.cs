/*
 * Changes one hero property on a target by a level-scaled value. Energy is added to the target at
 * once. Any other property becomes a HeroPropertyEffect on the target that carries the value, a
 * level-scaled lifetime, the overlap flag and this hero as actor, and is set to be destroyed when
 * the hero dies. Afterwards, attack, defense and speed changes show good or bad floating text
 * according to their sign. The discount argument does not alter the value.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 改变属性特效（中毒、施加力量光环、施加神速之翼、被冰冻、退化）
/// </summary>
public class ChangeHeroProperty : HitEffect
{
	/// <summary>
	/// 特效显示的位置
	/// </summary>
	public EffectPos fxPos;

	/// <summary>
	/// 特效
	/// </summary>
	public GameObject fx;

	/// <summary>
	/// 属性
	/// </summary>
	public HeroProperty property;

	/// <summary>
	/// 属性基础值
	/// </summary>
	public int baseValue = 10;

	/// <summary>
	/// 属性增量值
	/// </summary>
	public int deltaByLv = 1;
	
	/// <summary>
	/// 持续时间
	/// </summary>
	public int baseLifeTime = 100;

	/// <summary>
	/// 持续时间增量
	/// </summary>
	public int lifeTimeByLv = 1;

	/// <summary>
    /// 是否可以叠加
	/// </summary>
    public bool canOverlap = false;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		// Immune or dead targets get nothing, not even floating text.
		if (IsImunityArmor(target, true) || target.state == Hero.State.Dead)
		{
			return;
		}
		// With the defaults baseValue 10 and deltaByLv 1, levelIndex 3 gives 13; a negative value
		// lowers the property.
		int value = baseValue + deltaByLv * mHeroAction.levelIndex;
		if (property == HeroProperty.Energy)
		{
			target.energy += value;
		}
		else
		{
			HeroPropertyEffect effect = target.AddEffect<HeroPropertyEffect>();
			effect.fxPos = fxPos;
			effect.fx = fx;
			// Hundredths become a float: (100 + 1 × 3) × 0.01 = 1.03.
			effect.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
			effect.property = property;
			effect.value = value;
			effect.isDestroyWhenHeroDie = true;
            effect.actor = mHero;
            effect.canOverlap = canOverlap;
		}

		//此处代码为策划需求代码
		switch (property)//OSC-1244
		{
			case HeroProperty.Attack:
				if (value < 0)
				{
					FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_dec_attack"), false);
				}
				else if (value > 0)
				{
					FloatText.Show(target, FloatTextType.Good, OTManager.Get("floating_text_inc_attack"), false);
				}
				break;
			case HeroProperty.Defense:
				if (value < 0)
				{
					FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_dec_amor"), false);
				}
				else if (value > 0)
				{
					FloatText.Show(target, FloatTextType.Good, OTManager.Get("floating_text_inc_amor"), false);
				}
				break;
			case HeroProperty.AttackSpeed:
			// All four speed properties, absolute or rate, share one pair of messages.
			case HeroProperty.MoveSpeed:
			case HeroProperty.AttackSpeedRate:
			case HeroProperty.MoveSpeedRate:
				if (value < 0)
				{
					FloatText.Show(target, FloatTextType.Bad, OTManager.Get("floating_text_dec_speed"), false);
				}
				else if (value > 0)
				{
					FloatText.Show(target, FloatTextType.Good, OTManager.Get("floating_text_inc_speed"), false);
				}
				break;
			default:
				break;
		}
	}

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
