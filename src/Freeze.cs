/*
 * Freezes a target by attaching a Frozen effect with a level-scaled lifetime, visuals and this
 * hero as actor. It first returns on a miss, and then on immunity or death. The discount is not
 * used.
 */
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 冰冻特效
/// </summary>
public class Freeze : HitEffect
{
    /// <summary>
    /// 冰冻持续时间
    /// </summary>
	public int baseLifeTime;

    /// <summary>
    /// 冰冻时间增量
    /// </summary>
    public int deltaByLv;

    /// <summary>
    /// 图标
    /// </summary>
	public EffectPos fxPos;

    /// <summary>
    /// 冰冻效果图片
    /// </summary>
    public GameObject fx;

    public delegate void ForzenHandler();

	public static event ForzenHandler frozenEvent;

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        
        if (_CheckMiss(target))
		{
            return;
        }
		if (IsImunityArmor(target, true) || target.state == Hero.State.Dead)
		{
            return;
        }
        
        Frozen component = target.AddEffect<Frozen>();
        component.fxPos = fxPos;
        // Both settings default to 0, so an unconfigured freeze gets a zero lifetime; baseLifeTime
        // 150 and deltaByLv 10 at levelIndex 2 give 1.7.
        component.lifeTime = (baseLifeTime + deltaByLv * mHeroAction.levelIndex) * 0.01f;
        component.fx = fx;
        component.actor = mHero;
    }

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
