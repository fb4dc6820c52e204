/*
 * Attaches a timed burning effect to a target unless one of its immunity components blocks this
 * damage type. The damage per tick is the level-scaled base value multiplied by the discount
 * percentage. The tick interval and duration are converted from hundredths to the float values
 * OnFire takes, and this hero is recorded as the actor.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 累计伤害特效（被燃烧）
/// 作用时给目标加一个危害持续区域
/// </summary>
public class Aflame : HitEffect
{
    /// <summary>
    /// 特效显示的位置
    /// </summary>
    public EffectPos fxPos;

    /// <summary>
    /// 燃烧特效
    /// </summary>
    public GameObject fx;

    /// <summary>
    /// 是法术还是物理
    /// </summary>
    public bool isMagic = false;

    /// <summary>
    /// 基础伤害值
    /// </summary>
    public int baseDamage = -10;

    /// <summary>
    /// 伤害值Lv成长
    /// </summary>
    public int damageByLv = -1;

    /// <summary>
    /// 危害间隔时间（ms）
    /// </summary>
    public int interval = 20;

    /// <summary>
    /// 危害持续时间（ms）
    /// </summary>
    public int time = 200;

    /// <summary>
    /// 特效图片颜色
    /// </summary>
    public Color color = Color.white;

    protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        // A positive value is only logged, and the effect is still applied with it.
        if (baseDamage > 0 || damageByLv > 0)
        {
            Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的伤害值应该为负！");
        }
		bool imunity = false;
		// Every ImunityArmor on the target is asked, and one reporting immunity for this damage
		// type is enough to block the effect.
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
		if (isMagic)
		{
			//法术攻击          
			damage = baseDamage + damageByLv * mHeroAction.levelIndex;
		}
		else
		{
			//基础伤害         
			damage = baseDamage + damageByLv * mHeroAction.levelIndex;
		}
		OnFire fire = target.AddEffect<OnFire>();
		// Damage is expected to be negative: baseDamage -10 and damageByLv -1 at levelIndex 2 give
		// -12, and with discount 50 the tick damage is -6.
		fire.damage = damage * discount / 100;
		fire.fxPos = fxPos;
		// Both timings are divided by 100, so time 200 becomes 2.0 and interval 20 becomes 0.2.
		fire.time = time * 0.01f;
		fire.interval = interval * 0.01f;
		fire.fx = fx;
		fire.color = color;
        fire.actor = mHero;
	}
}
