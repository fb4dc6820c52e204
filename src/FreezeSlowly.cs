using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using JZWLEngine.Managers;

/// <summary>
/// 冰冻渐变效果
/// </summary>
public class FreezeSlowly : HitEffect
{

    /// <summary>
    /// 冰冻渐变效果 特效位置
    /// </summary>
    public EffectPos slowFXPos;

    /// <summary>
    /// 冰冻渐变效果 特效Prefab
    /// </summary>
    public GameObject slowFX;

    /// <summary>
    /// 冰冻效果 特效位置
    /// </summary>
    public EffectPos fxPos;

    /// <summary>
    /// 冰冻效果 特效Prefab
    /// </summary>
    public GameObject fx;

	/// <summary>
	/// 渐变冰冻效果时间（ms）
	/// </summary>
	public int slowTime = 100;

	/// <summary>
	/// 冰冻效果时间（ms）
	/// </summary>
	public int baseLifeTime = 100;

    /// <summary>
	/// 冰冻效果时间增量（ms）
	/// </summary>
	public int lifeTimeByLv = 1;

    /// <summary>
    /// 冰冻效果时候的变色值
    /// </summary>
    public Vector3 HSV = Vector3.zero;

	private float _slowTime
	{
		get
		{
			return slowTime * 0.01f;
		}
	}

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
        // Runs as a coroutine on this effect, so it stops if this object is destroyed.
        StartCoroutine(_ToFreeze(target));
    }

    /// <summary>
    /// 缓慢冰冻
    /// </summary>
    /// <param name="target"></param>
    /// <returns></returns>
    private IEnumerator _ToFreeze(Hero target)
	{
        // Effects are placed on the target, and persist with lifeTime -1 until
        // destroyed below.
        HeroPropertyEffect atkSpdEffect = target.AddEffect<HeroPropertyEffect>();
        atkSpdEffect.lifeTime = -1;
        atkSpdEffect.property = HeroProperty.AttackSpeedRate;
        //添加攻速差值效果
        atkSpdEffect.value = 10000;
        atkSpdEffect.isDestroyWhenHeroDie = true;

        HeroPropertyEffect moveSpdEffect = target.AddEffect<HeroPropertyEffect>();
        moveSpdEffect.lifeTime = -1;
        moveSpdEffect.property = HeroProperty.MoveSpeedRate;
        //添加移速差值效果
        moveSpdEffect.value = 10000;
        moveSpdEffect.isDestroyWhenHeroDie = true;
        //缓慢冰冻效果，缓慢减速的过程
        GameObject go = target.AddHeroFX(slowFX, slowFXPos, true);
		Vector3 hsv = new Vector3(target.mAnimation.H, target.mAnimation.S, target.mAnimation.V);
        float time = 0;
		int value = 0;
        // Stops early if the target dies.
        while (time < _slowTime && target.state != Hero.State.Dead)
        {
            time += Time.deltaTime;
			// e.g. halfway through a 1 s slow gives 5000.
			value = (int)Mathf.Lerp(10000, 0, time / _slowTime);
			atkSpdEffect.value = value;
            moveSpdEffect.value = value;
        	target.mAnimation.timeScale = target.attackTimeScale; 
			// Target colour moves linearly from its current HSV toward the configured one.
			target.mAnimation.H = Mathf.Lerp(hsv.x, HSV.x, time / _slowTime);
			target.mAnimation.S = Mathf.Lerp(hsv.y, HSV.y, time / _slowTime);
			target.mAnimation.V = Mathf.Lerp(hsv.z, HSV.z, time / _slowTime);
            yield return null;
            // Game pause halts the lerp without advancing time.
            while (HeroAction.isAnyPausing)
            {
                yield return null;
            }
        }

        Destroy(atkSpdEffect);//不判断容易使效果叠加，然后不在序列里操作进程停止后无法删除效果
        Destroy(moveSpdEffect);
        Pool.Recycle(go);
        // The real freeze happens only on a living target.
        if (target.state != Hero.State.Dead)
        {
            _Frozen(target);
        }

    }

    /// <summary>
    /// 冰冻效果
    /// </summary>
    /// <param name="target"></param>
    protected void _Frozen(Hero target)
    {

        Frozen component = target.AddEffect<Frozen>();
        // Hundredths of a second; 100 + 1*3 gives 1.03 s.
        component.lifeTime = (baseLifeTime + lifeTimeByLv * mHeroAction.levelIndex) * 0.01f;
        component.fxPos = fxPos;
        component.fx = fx;
        component.actor = mHero;
        //冰冻色调
        component.HSV = HSV;
    }

    #region 特效条件

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return base.IsApplicable(attacker, target);
    }
    #endregion
}
