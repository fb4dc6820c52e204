/*
 * Attaches an OnCure healing-over-time effect to a target. The per-tick amount is fixed at apply
 * time from level, discount, the attacker's magic and this hero's cure bonus, and the interval and
 * duration are given in hundredths.
 */
using UnityEngine;

/// <summary>
/// 施加持续治疗效果
/// </summary>
public class CreateOnCureAll : HitEffect
{
	/// <summary>
	/// 治疗
	/// </summary>
	public int baseCure = 10;

	/// <summary>
	/// 治疗Lv成长
	/// </summary>
	public int cureByLv = 1;

	/// <summary>
	/// 治疗持续时间
	/// </summary>
	public int lifeTime;

	/// <summary>
	/// 治疗间隔时间
	/// </summary>
	public int interval;

	/// <summary>
	/// 特效显示的位置
	/// </summary>
	public EffectPos fxPos;

	/// <summary>
	/// 特效
	/// </summary>
	public GameObject cureFX;

    /// <summary>
    /// This is the share of the attacker's magic added to each tick, in ten-thousandths; 10000 adds
    /// all of it.
    /// </summary>
    public int c = 10000;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
		if (baseCure <= 0 || cureByLv <= 0)
		{
			Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" + name + "脚本的治疗值应该为正！");
		}
		OnCure onCure = target.AddEffect<OnCure>();
		// Defaults at levelIndex 0 with discount 100, attacker magic 20 and mHero.cure 50 give (10
		// + 20) × 1.5 = 45, rounded up.
		onCure.cure = Mathf.CeilToInt(((baseCure + cureByLv * mHeroAction.levelIndex) * discount * 0.01f + attacker.magic * c * 0.0001f) * (mHero.cure * 0.01f + 1.0f)); ;
		onCure.interval = interval * 0.01f;
		onCure.time = lifeTime * 0.01f;
		onCure.fxPos = fxPos;
		onCure.fx = cureFX;
	}

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
