/*
 * Raises a new hero at a dead target's position. It counts the summon on the target's LimitTimes
 * component and builds dynamic data for the set template, using an id derived from the target's
 * and the target's team. It then takes a hero object from the pool, falling back to template
 * 10001, attaches the cloned hero data and a Summoned effect, and sets the hero Idle.
 */
using JZWLEngine.Managers;

public class Summon : HitEffect
{
	public int tplID = 5001;
	public int star = 1;
	public int grade = 1;
	public int level = 1;

	protected override void _Apply(Hero attacker, Hero target, int discount)
	{
        Pool.GetComponent<LimitTimes>(target).count++;
        int idAdd = 1 * 10000;
        if (target.dynamicData.id < 0)
        {
            // The offset keeps the target's sign: id 12 becomes 10012 and -12 becomes -10012;
            // results outside the short range wrap when cast.
            idAdd *= -1;
        }

        HeroDynamicData hd = new HeroDynamicData();
        hd.id = (short)(target.dynamicData.id + idAdd);
        hd.tplID = tplID;
        hd.star = star;
        hd.grade = grade;
        hd.level = level;
        HeroDynamicData.OtherDotaData other = new HeroDynamicData.OtherDotaData();
        other.teamID = target.dynamicData.other.teamID;
        hd.other = other;

        HeroData hero_data = HeroManager.instance.GetHeroDataClone(tplID);
        hero_data.dynamicData = hd;

        UnityEngine.GameObject hero = Pool.Get(tplID.ToString(), target.transform.position, UnityEngine.Quaternion.identity);
        hero = _CheckHero(hero, tplID, target.transform.position);
        Hero newHero = hero.GetComponent<Hero>();
        newHero.baseData = hero_data;
        Summoned sumEnd = newHero.AddEffect<Summoned>();
        newHero.SetState(Hero.State.Idle, true);

        FloatText.Show(this.mHero, FloatTextType.Good, OTManager.Get("floating_text_summon"));
    }

    private UnityEngine.GameObject _CheckHero(UnityEngine.GameObject go, int tplID, UnityEngine.Vector3 pos)
    {
        if (go == null)
        {
            UnityEngine.Debug.LogError("未找到英雄 : " + tplID + ", 使用临时英雄");
            go = Pool.Get("10001", pos, UnityEngine.Quaternion.identity);
            if (go == null)
            {
                UnityEngine.Debug.LogError("未找到英雄 : 10001, 无法启动游戏");
            }
        }
        return go;
    }

    public override bool IsApplicable(Hero attacker, Hero target)
	{
		// Only dead targets can be summoned on.
		return target.state == Hero.State.Dead;
	}
}
