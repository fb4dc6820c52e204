/*
 * Shows the result screen after a hero's grade rises, comparing health and power before and after.
 * UpdateAdvanceSuccessPanel reads the new HeroData, sizes the background for the taller new-skill
 * layout when the new grade is 2, 4 or 7, and fills both hero portraits and both stat columns. The
 * "before" values are not stored anywhere; they are recomputed from the hero's base and growth
 * tables with the grade stepped back by one. Closing tells the hero detail panel to refresh, may
 * show a hint about returned goods, and hands the object back to the pool.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class AdvanceSuccessPanel : Panel
{
    public UILabel txtPreHealth;
    public UILabel txtPrePower;
    public UILabel txtCurrentHealth;
    public UILabel txtCurrentPower;
    public UISprite imgBg;
    public UISprite imgBgFrame;
    public HeroPhoto perHeroInfo;
    public HeroPhoto currentHeroInfo;
    public GameObject goNewKill;
    public UIButton btnClose;
    public UISprite Icon;
    public UILabel txtName;
    public UILabel txtDes;

    public bool hasNewSkill;
    /// <summary>
    /// Background sizes in pixels for the two layouts; only the height differs by default (430 with
    /// a new skill, 320 without).
    /// </summary>
    public int HAS_NEW_SKILL_PANEL_HEIGHT =430;
    public int HAS_NEW_SKILL_PANEL_Width = 438;
    public int DEFALT_PANEL_WIDTH = 438;
    public int DEFALT_PANEL_HEIGHT = 320;
    public Vector3 hasNewSkillClosePos;
    public Vector3 defaltClosePos;

    /// <summary>
    /// Grades at which advancing unlocks a skill; grade 2 reveals skills[1], grade 4 skills[2] and
    /// grade 7 skills[3].
    /// </summary>
    const int GET_NEW_SKILL_GREEN = 2;
    const int GET_NEW_SKILL_BLUE = 4;
    const int GET_NEW_SKILL_PURPLE = 7;

    HeroData newHeroData;

    /// <summary>
    /// Gets the proxy.
    /// </summary>
    public HeroProxy proxy
    {
        get
        {
            // Looked up on every access; the "as" cast yields null if the registered proxy is not
            // a HeroProxy.
            return (Facade.Instance.RetrieveProxy(HeroProxy.NAME)) as HeroProxy;
        }
    }

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseClick;
    }

    public void OnCloseClick()
    { _OnCloseClick(base.gameObject); }

    private void _OnCloseClick(GameObject go)
    {
        // The detail panel is told to refresh before this panel is recycled, so it shows the
        // advanced hero once this one is gone.
        Facade.Instance.SendNotification("UPDATE_ALLHERO_DETAIL_PANEL", HeroMediator.currentHeroTplID);
        // The hint appears only when the proxy's last advance result lists at least one good.
        if (proxy.advance_Good_Info.good_info.Length > 0)
        {
            Hint.Show(OTManager.Get("Hero_return_enchanting_good"));
        }
        Pool.Recycle(base.gameObject);
    }

    public void UpdateAdvanceSuccessPanel(HeroData heroData)
    {
        newHeroData = heroData;
        // Any grade other than 2, 4 or 7 gives the default layout, and the switch below then
        // leaves the skill icon, name and text unchanged.
        hasNewSkill = newHeroData.dynamicData.grade == GET_NEW_SKILL_GREEN ||
                      newHeroData.dynamicData.grade == GET_NEW_SKILL_BLUE ||
                      newHeroData.dynamicData.grade == GET_NEW_SKILL_PURPLE;
        imgBg.height = hasNewSkill ? HAS_NEW_SKILL_PANEL_HEIGHT : DEFALT_PANEL_HEIGHT;
        imgBg.width = hasNewSkill ? HAS_NEW_SKILL_PANEL_Width : DEFALT_PANEL_WIDTH;

        // The frame is 5 pixels taller than the background, e.g. 435 against 430, and has the same
        // width.
        imgBgFrame.height = hasNewSkill ? HAS_NEW_SKILL_PANEL_HEIGHT + 5 : DEFALT_PANEL_HEIGHT + 5;
        imgBgFrame.width = hasNewSkill ? HAS_NEW_SKILL_PANEL_Width : DEFALT_PANEL_WIDTH;

        goNewKill.SetActive(hasNewSkill);
        switch (newHeroData.dynamicData.grade)
        {
            case GET_NEW_SKILL_GREEN: UpdateSkillData(newHeroData.skills[1]); break;
            case GET_NEW_SKILL_BLUE: UpdateSkillData(newHeroData.skills[2]); break;
            case GET_NEW_SKILL_PURPLE: UpdateSkillData(newHeroData.skills[3]); break;
        }

        // The two portraits differ only in grade: the left one shows grade - 1, the right one the
        // current grade.
        perHeroInfo.UpdateContent(newHeroData.dynamicData.level, 0, newHeroData.dynamicData.grade - 1, newHeroData.icon);
        currentHeroInfo.UpdateContent(newHeroData.dynamicData.level, 0, newHeroData.dynamicData.grade, newHeroData.icon);

        txtPreHealth.text = _GetHeroPreHealth(newHeroData).ToString();
        txtPrePower.text = _GetHeroPrePower(newHeroData).ToString();
        txtCurrentHealth.text = newHeroData.maxHealth.ToString();
        txtCurrentPower.text = newHeroData.power.ToString();
    }

    /// <summary>
    /// Uses the table entry one grade below the current one; gradeIndex must be at least 1. Integer
    /// division drops the remainder, e.g. base 50, growth 25, levelIndex 9 gives 50 + 225 / 10 =
    /// 72.
    /// </summary>
    private int _GetHeroPreStrength(HeroData heroData)
    {
        return heroData.baseStrength[heroData.dynamicData.gradeIndex - 1] + heroData.strengthGrowup[heroData.dynamicData.starIndex] * heroData.dynamicData.levelIndex / 10;

    }

    private int _GetHeroPreHealth(HeroData heroData)
    {
        // Each point of pre-advance strength is worth 18 health, e.g. 72 strength over a base of
        // 400 gives 400 + 1296 = 1696.
        return heroData.baseMaxHealth[heroData.dynamicData.gradeIndex - 1] + _GetHeroPreStrength(heroData) * 18;
    }

    private int _GetHeroPrePower(HeroData heroData)
    {
        int ptHeroSkill = 0;
        // Each case leaves out the level of the skill the new grade just unlocked, so the sum
        // matches the hero before advancing; the 80 and 160 bonuses count only when skill slots 2
        // and 3 have a level above zero.
        switch (heroData.dynamicData.grade)
        {
            case GET_NEW_SKILL_GREEN:
                ptHeroSkill = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[2] + heroData.dynamicData.skillLvs[3]) * 4;
                break;
            case GET_NEW_SKILL_BLUE:
                ptHeroSkill = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[1] + heroData.dynamicData.skillLvs[3]) * 4;
                break;
            case GET_NEW_SKILL_PURPLE:
                ptHeroSkill = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[1] + heroData.dynamicData.skillLvs[2]) * 4 +
                              (heroData.dynamicData.skillLvs[2] > 0 ? 80 : 0);
                break;
            default:
                ptHeroSkill = (heroData.dynamicData.skillLvs[0] + heroData.dynamicData.skillLvs[1] + heroData.dynamicData.skillLvs[2] + heroData.dynamicData.skillLvs[3]) * 4 +
                             (heroData.dynamicData.skillLvs[2] > 0 ? 80 : 0) +
                             (heroData.dynamicData.skillLvs[3] > 0 ? 160 : 0);
                break;
        }
        // Power is skill points plus a level and star term plus 100 per grade above 1 plus 20 per
        // equipment grade point, e.g. level 10 and star 3 give (int)(6.5 * 10 * 2) = 130. The
        // grade term uses the current grade, not grade - 1.
        return ptHeroSkill +
               (int)(6.5 * heroData.dynamicData.level * ((heroData.dynamicData.star + 1) * 0.5)) +
               ((heroData.dynamicData.grade - 1) * 100) +
               (_EquipGradeSum(heroData.dynamicData.equipGrades) * 20);
    }

    private int _EquipGradeSum(int[] equips)
    {
        int ptEquips = 0;
        // Each element is converted to byte before it is added to the running total.
        foreach (byte ptEquip in equips)
        {
            ptEquips += ptEquip;
        }
        return ptEquips;
    }

    private void UpdateSkillData(SkillData skillData)
    {
        Icon.spriteName = skillData.icon;
        txtName.text = skillData.name;
        txtDes.text = skillData.desc;
    }
}
