/*
 * Exiles a target for a level-scaled time unless _CheckMiss reports a miss, recording this hero as
 * actor and showing floating text. isImprison only chooses which text key is shown, and the
 * discount is not used.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 流放
/// </summary>
public class Exile : HitEffect
{
    /// <summary>
    /// 是否是囚禁（监狱没有消失延迟）
    /// </summary>
    public bool isImprison = false;

    /// <summary>
    /// 位置
    /// </summary>
    public EffectPos fxPos;

    /// <summary>
    /// 特效
    /// </summary>
    public GameObject fx;

    /// <summary>
    /// 流放时间
    /// </summary>
    public int baseValue = 300;

    /// <summary>
    /// 流放时间增量
    /// </summary>
    public int deltaByLv = 5;

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
		// Only the miss check guards this effect; there is no immunity or death check.
		if (_CheckMiss(target))
		{
			return;
		}
        Exiled component = target.AddEffect<Exiled>();
        component.fx = fx;
        component.fxPos = fxPos;
        // The defaults at levelIndex 4 give (300 + 5 × 4) × 0.01 = 3.2.
        component.lifeTime = (baseValue + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        component.actor = mHero;
        FloatText.Show(target, FloatTextType.Bad, OTManager.Get(isImprison ? "floating_text_imprison" : "floating_text_exile"), false);
    }

	#region 特效条件
	
	public override bool IsApplicable(Hero attacker, Hero target)
	{
		return base.IsApplicable(attacker, target);
	}
	#endregion
}
