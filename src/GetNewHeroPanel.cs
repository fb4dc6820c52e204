/*
 * Popup announcing a newly gained hero, showing its card art, type icon, skill icons, starting
 * stars and a line saying where it came from. UpdateGetNewHeroPanel fills everything from the hero
 * template and starts the rotation effect from the position saved in _Init. An optional callback
 * is stored and run when the panel is disposed, so it fires however the panel is closed, including
 * a click on the mask.
 */
using PureMVC.Patterns;
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 获得新武将面板.
/// </summary>
public class GetNewHeroPanel : Panel
{
    /// <summary>
    /// 武将立绘.
    /// </summary>
    public UITexture imgHeroAltas;

    /// <summary>
    /// 武将系.
    /// </summary>
    public UISprite imgHeroType;

    /// <summary>
    /// 从何得来.
    /// </summary>
    public UILabel txtInfo;

    /// <summary>
    /// 王者归来旋转.
    /// </summary>
    public LotteryRotation heroRotation;

    /// <summary>
    /// 星级.
    /// </summary>
    private static int MAX_STAR_NUM = 5;
    public GameObject[] objStarLevel;

    /// <summary>
    /// 技能名称.
    /// </summary>
    public List<UISprite> imgSkillList;

    /// <summary>
    /// 武将名.
    /// </summary>
    public UILabel txtHeroName;

    /// <summary>
    /// 起始位置.
    /// </summary>
    Vector3 _vec3StartPosition;

    /// <summary>
    /// 关闭回调动作.
    /// </summary>
    System.Action _okAction;

    protected override void _Init()
    {
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
        }

        // Saved on init so that every later UpdateGetNewHeroPanel starts the rotation from the
        // same place.
        _vec3StartPosition = transform.localPosition;
    }

    private void _OnClickClose(GameObject go)
    {
        Pool.Recycle(base.gameObject);
    }

    protected override void _Dispose()
    {
        if (Mask != null)
        {
            Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        }
        if (_okAction != null)
        {
            // Called before the handler is cleared, so the caller's follow-up runs as the panel
            // closes.
            _okAction();
        }
        _okAction = null;
    }

    public void UpdateGetNewHeroPanel(int heroTplId, string info = "", System.Action action = null)
    {
        HeroData tempHero = HeroManager.instance.GetAllHeroByPetid(heroTplId);

        imgHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", tempHero.heroAtlas);
        if (imgHeroAltas.mainTexture == null)
        {
            // Falls back to the default card art when the hero's own texture is not found.
            imgHeroAltas.mainTexture = Resourcer.Get<Texture>("HEROCARD", tempHero.defaultHeroAtlas);
        }

        //武将名
        txtHeroName.text = tempHero.name;

        //武将系
        switch (tempHero.type)
        {
            case Hero.Type.Agility:
                imgHeroType.spriteName = "Agility";
                break;
            case Hero.Type.Intelligence:
                imgHeroType.spriteName = "Intelligence";
                break;
            case Hero.Type.Strength:
                imgHeroType.spriteName = "Strength";
                break;
        }

        //技能类型
        int skillNum = imgSkillList.Count;
        for (int i = 0; i < skillNum; i++)
        {
            // Skill slots are numbered from 1 in the template, so image i shows skill i + 1; a
            // missing template leaves that icon as it was.
            SkillTplItem temp = HeroManager.instance.GetSkillTpl(tempHero.tplID, i + 1);
            if (temp == null)
            {
                JZLog.Log("temp is null");
                continue;
            }
            imgSkillList[i].spriteName = temp.icon.ToString();
        }

        //信息
        txtInfo.text = info;

        //星级
        int starNum = objStarLevel.Length;
        // Fewer than 5 star objects is only logged; the loop below still uses however many exist.
        if (starNum < MAX_STAR_NUM)
        {
            JZLog.Log("Star object num error !!!!");
        }

        // The starting star count comes from the hero's birth soul stone, e.g. 3 turns on the
        // first three star objects and hides the rest.
        int starLvl = HeroManager.instance.GetStarLevelByBirthSoulStone(tempHero.birthSoulStone);

        for (int i = 0; i < starNum; i++)
        {
            if (i < starLvl)
            {
                objStarLevel[i].SetActive(true);
            }
            else
            {
                objStarLevel[i].SetActive(false);
            }
        }

        heroRotation.enabled = true;
        //显示武将之轮
        heroRotation.Init(_vec3StartPosition, 0);

        // A null action keeps any callback already stored for this panel.
        if (action != null)
        {
            _okAction = action;
        }
    }

    protected override bool _fixDepth
    {
        get
        {
            return true;
        }
    }
}
