/*
 * Deals one magic or physical hit to a target. _Apply returns early when any immunity component
 * blocks the damage type. Otherwise it computes raw damage from the attacker's stat, a flat bonus,
 * a resistance reduction and the level-scaled coefficient, then rolls for crit and, on physical
 * hits, for dodge. It scales the result by the discount percentage and passes the negative health
 * change through every DefendEffect on the target. _ApplyDamage, which subclasses override to
 * reshape the change first, then plays hit reactions, changes health with physical life steal,
 * gives the target energy and rewards a kill.
 */
using System;
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 伤害效果
/// </summary>
public class Damage : HitEffect
{
	/// <summary>
	/// 基础伤害
	/// </summary>
	public int baseAttachAttack;

	/// <summary>
	/// 基础伤害Lv成长
	/// </summary>
	public int attachAttackByLv;

	/// <summary>
	/// 真实伤害系数
	/// </summary>
	public int baseModulus = 10000;

	/// <summary>
	/// 真实伤害系数Lv成长
	/// </summary>
	public int modulusByLv;

	/// <summary>
	/// 是法术还是物理
	/// </summary>
	public bool isMagic = false;

	/// <summary>
	/// 受击音效 优先使用这个
	/// </summary>
	public AudioClip hurtSFX;

	/// <summary>
	/// 受击音效的名字 次级使用
	/// </summary>
	public string sHurtSFX;

	/// <summary>
	/// 击杀目标时攻击者增加的法力值
	/// </summary>
	public int killEnergyInc = 300;

	/// <summary>
	/// 播放受击动作的概率 伤害超过了xx的时候播放受击动作
	/// </summary>
	public int animationPossible = 10;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (baseAttachAttack < 0 || attachAttackByLv < 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的附加攻击值应该为正！");
		}
		bool imunity = false;
		foreach (ImunityArmor aImunityArmor in target.GetComponents<ImunityArmor>())
		{
			imunity = imunity || aImunityArmor.IsImunity(isMagic);
		}
		if (imunity)
		{
			 
			FloatText.Show(target, FloatTextType.Good, OTManager.Get(isMagic ? "floating_text_magic_imunity" : "floating_text_phy_imunity"));
			return;
		}
		int damage = 0;
		bool crit = false;
		bool isDodge = false;
		if (isMagic)
		{
			//法术攻击          
			int atk = Change(HeroProperty.Magic, attacker.magic);
			float antiMagic = Mathf.Max(0, target.antiMagic - attacker.magicPen);
			// Resistance reduction uses this hero's level: antiMagic 20 at level 10 gives 1 - 20 /
			// (20 + 26.7), about 0.57 of the damage, and zero resistance keeps all of it.
			damage = (int)((atk + baseAttachAttack + mHeroAction.levelIndex * attachAttackByLv) * (1 - (antiMagic / (antiMagic + mHero.dynamicData.level * 2 + 6.7f))) * coefficient);
			// A roll below magicCrit doubles the damage; magic hits have no dodge roll.
			if (mHero.Random(0, 100) < attacker.magicCrit)//PD：法术暴击的判定独立
			{
				crit = true;
				damage *= 2;
			}
		}
		else
		{
			//基础伤害         
			int attack = Change(HeroProperty.Attack, attacker.attack);
			float defense = Mathf.Max(0, target.defense - attacker.phyPen);
			damage = (int)((attack + baseAttachAttack + mHeroAction.levelIndex * attachAttackByLv) * (1 - (defense / (defense + mHero.dynamicData.level * 2 + 6.7f))) * coefficient);
			//闪避计算
			int dodge = Mathf.Max(0, target.dodge - attacker.hitRate);
			// Dodge chance in percent uses integer division: dodge 30 gives 3000 / 90 = 33.
			if (mHero.Random(0, 100) < dodge * 100 / (dodge + 60))//同时暴击则不暴击
			{
				isDodge = true;
				// Dodge zeroes the damage, so the later health change is 0 and only the dodge text
				// shows.
				damage *= 0;
			}//暴击计算
			else if (mHero.Random(0, 100) < attacker.phyCrit * 100 / (target.dynamicData.level * 3.5f + attacker.phyCrit + 80))
			{
				crit = true;
				damage *= 2;
			}
		}

		// The damage is negated and discounted, so damage 200 at discount 50 gives -100.
		int deltaHealth = -damage * discount / 100;
		DefendEffect[] defends = target.GetComponents<DefendEffect>();
		// Each DefendEffect receives the output of the previous one, so their order as returned by
		// GetComponents matters.
		foreach (DefendEffect aDefend in defends)
		{
			deltaHealth = aDefend.Change(deltaHealth, attacker, isMagic);
		}
		deltaHealth = _ApplyDamage(attacker, target, deltaHealth);
		if (deltaHealth < 0)
		{
			if (crit)
			{
				FloatText.Show(target, FloatTextType.Crit, deltaHealth, isMagic);
				FloatText.Show(mHero, FloatTextType.Good, OTManager.Get("floating_text_crit"), false);
			}
			else
			{
				FloatText.Show(target, FloatTextType.DecHealth, deltaHealth, isMagic);
			}
			// Subtracting the negative change adds the positive damage to the tally.
			mHero.dynamicData.other.hurtOther -= deltaHealth;
		}
		else if (isDodge)
		{
			FloatText.Show(target, FloatTextType.Good, OTManager.Get("floating_text_dodge"), false);
		}
	}

	protected virtual int _ApplyDamage(Hero attacker, Hero target, int deltaHealth)
	{
		// The reaction threshold is a percentage of max health: maxHealth 1000 with
		// animationPossible 10 needs more than 100 damage.
		if (-deltaHealth > target.maxHealth * animationPossible / 100)
		{
			// The target is interrupted only when it is idle, or when its action is cancelable,
			// this action may cancel others, and this action is super or the target's action is
			// not.
			if (target.mAction == null || (target.mAction.canBeCanceled && mHeroAction.canCancelOther && (mHeroAction.isSuperAction || !target.mAction.isSuperAction)))
			{
				//强制终止攻击动作					
				if (target.mAction != null)
				{
					target.mAction.forceQuit = true;
				}
				//如果受到过虚弱类负面状态的，不播放受击动作
				if (!target.ExistStateEffect(new Type[] { typeof(InPetrifaction), typeof(Frozen) }) && target.state != Hero.State.Exiled && target.state != Hero.State.Dead)
				{
					target.SetAnimation(HeroAnimation.Behit);
					_PlayHurtSFX();
				}
			}

		}
		if (deltaHealth != 0)
		{
			target.PlayHurtFX();
			if (isMagic)
			{
				target.health += deltaHealth;
			}
			else
			{
				int tmpOldHealth = target.health;//吸血转换至被攻击方计算
                    
				// Health is read before and after this assignment, so life steal uses the health
				// actually lost rather than deltaHealth, times vampire / (vampire + 160): 200 lost
				// with vampire 40 heals 40.
				target.health += deltaHealth;

				//吸血——改变了生命值才会造成吸血
				attacker.health += (tmpOldHealth - target.health) * mHero.vampire / (mHero.vampire + 160);

				attacker.ShowAddHealth((tmpOldHealth - target.health) * mHero.vampire / (mHero.vampire + 160));
			}
			// The target gains energy in proportion to the share of max health it lost: 100 damage
			// on 1000 max health with mpSpeed 0 gives 90.
			target.energy += (int)(900 * Mathf.Abs(deltaHealth) * (1 + target.mpSpeed * 0.001f) / target.maxHealth);
		}

		//击杀目标时回复法力值
		if (target.health <= 0 && target.GetComponent<OnDieResurrect>() == null)
		{
			// The kill reward applies whenever health ends at 0 or below and no OnDieResurrect
			// component exists; the text shows only when mHero.isRealMine is set.
			attacker.energy += killEnergyInc;
			if (mHero.isRealMine)
			{
				FloatText.Show(attacker, FloatTextType.Good, OTManager.Get("floating_text_kill_energy", killEnergyInc.ToString()), false);
			}
		}
		return deltaHealth;
	}

	private float coefficient
	{
		get
		{
			// Ten-thousandths become a multiplier: 10000 gives 1.0 and 15000 gives 1.5.
			return (baseModulus + modulusByLv * mHeroAction.levelIndex) / 10000F;
		}
	}

	private void _PlayHurtSFX()
	{
		// The AudioClip takes priority over the name, and with neither set nothing plays.
		if (hurtSFX != null)
		{
			Audio.PlayClip(hurtSFX);
		}
		else if (!string.IsNullOrEmpty(sHurtSFX))
		{
			Audio.PlayClip(sHurtSFX);
		}
	}
	#region 特效条件
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		// A positive attack on the attacker is required for magic hits as well.
		return attacker.attack > 0 && base.IsApplicable(attacker, target);
	}
	#endregion
}
