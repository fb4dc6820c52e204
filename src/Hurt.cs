/// <summary>
/// Deals a fixed, level-scaled amount of damage to legal, living targets and adds it to the
/// caster's damage statistic.
/// </summary>
public class Hurt : HitEffect
{
	public LegalTargetType legal;
	public int baseHurt = -10;
    public int hurtByLv = -1;

    protected override void _Apply(Hero attacker, Hero target, int discount)
    {
        if (baseHurt >= 0 || hurtByLv >= 0)
        {
            UnityEngine.Debug.LogError("配置错误：" + mHero.dynamicData.tplID + "的" +  this.name + "脚本的伤害值应该为负！");
        }
        // Both settings should be negative, and an error is logged if they are not, but the value
        // is still applied. baseHurt -10 and hurtByLv -1 at level 5 give -15 health and add 15 to
        // hurtOther.
        int val = baseHurt + hurtByLv * mHeroAction.levelIndex;
        target.health += val;
        FloatText.Show(target, FloatTextType.DecHealth, val, true);

        // 伤害统计
        mHero.dynamicData.other.hurtOther -= val;
        return;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
    {
        return this.legal.IsLegal(attacker, target) && base.IsApplicable(attacker, target);
    }
}
