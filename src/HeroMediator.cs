/*
 * Drives the hero screens: hero list, all-hero detail, atlas, skill, experience, single-hero
 * detail and soul stone source. Each panel is kept in one field. SHOW notifications take a panel
 * from the pool only when that field is null, HIDE notifications close or recycle it and null the
 * field, and UPDATE notifications refresh it only while it is open. The static currentHeroTplID
 * carries the selected hero between notifications and the hero and backpack event handlers.
 * Opening the atlas, skill or single-hero panel plays the detail panel's TweenPosition forward.
 * Closing one reverses it depending on which of the others is still open.
 */
using System;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using JZWLEngine.Managers;

public class HeroMediator:Mediator
{
    /// <summary>
    /// Key the facade uses to find and remove this mediator; HeroModule removes it by this name.
    /// </summary>
    public static string NAME = "HeroMediator";

    private HeroPanel _panel;
    private HeroDetailedInfoPanel _heroDetailedInfoPanel;//全体界面
    private HeroAltasPanel _heroAltasPanel;
    private OneHeroDetailedInfoPanel _oneHeroDetaildedInfoPanel;//单个界面
    private SkillItemPanel _skillItemPanel;
    private GetSoulStonePanel _getSoulStonePanel;
    private ExperiencePanel _expriencePanel;
    /// <summary>
    /// Shared holder for the most recently pooled panel object in several SHOW cases;
    /// SHOW_HERO_PANEL and the skill case use locals instead.
    /// </summary>
    private GameObject panelObj;

    /// <summary>
    /// Static, so the selected hero survives the mediator being removed and registered again. It is
    /// set by SHOW_ALLHERO_DETAIL_PANEL (first open only), UPDATE_ALLHERO_DETAIL_PANEL and
    /// SHOW_HERO_SOULSTONE_SOURCE. It is read by the atlas, skill refresh and single-hero show
    /// cases and by both event handlers.
    /// </summary>
    public static int currentHeroTplID;

    public HeroMediator() : base(NAME)
    {

    }

    //  Called when the Mediator is registered. Register for INotifications and perform 
    // other initializations
    public override void OnRegister()
    {
        // Hero data changes and backpack changes both feed back into notifications this mediator
        // handles itself, so open panels refresh; OnRemove unhooks the same two listeners.
        EventManager.instance.AddEventListener(HeroManager.instance, "UPDATE_HERO", _OnHeroUpdate);
        EventManager.AddListener<Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
    }

    // Called when the Mediator is removed. Remove INotification bindings and perform other disposal
    public override void OnRemove()
    {
        EventManager.instance.RemoveEventListener(HeroManager.instance, "UPDATE_HERO", _OnHeroUpdate);
        EventManager.RemoveListener<Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
        // Only the main hero panel is returned to the pool here; the panel references listed after
        // it are just set to null.
        Pool.Recycle(_panel.gameObject);
        _panel = null;
        _heroDetailedInfoPanel = null;
        _heroAltasPanel = null;
        _oneHeroDetaildedInfoPanel = null;
        _skillItemPanel = null;
        _getSoulStonePanel = null;
    }

    private void _OnUpdateBackpack()
    {
        // A backpack change refreshes the detail panel for the current hero and redraws the hero
        // list; each case ignores the notification when its panel is closed.
        SendNotification(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL, currentHeroTplID);
        SendNotification(HeroNotes.UPDATE_HERO_CONTENT);
    }

    private void _OnHeroUpdate(params object[] args)
    {
        // A hero update refreshes both detail panels for the current hero; closed panels ignore
        // it.
        SendNotification(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL, currentHeroTplID);
        SendNotification(HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL, currentHeroTplID);
    }

    //  List all notifications this Mediator is interested in.
    // <P>
    // Automatically called by the framework when the mediator
    // is registered with the view.</P>
    public override IList<string> ListNotificationInterests()
    {
        // The list covers the HeroNotes cases handled below plus DotaNotes.EXTERNAL_EXIT_DOTA; a
        // name missing here is never delivered to HandleNotification.
        List<string> list = new List<string>();

        list.Add(HeroNotes.SHOW_HERO_PANEL);
        list.Add(HeroNotes.HIDE_HERO_PANEL);
        list.Add(HeroNotes.UPDATE_HERO_CONTENT);
        list.Add(HeroNotes.SHOW_ALLHERO_DETAIL_PANEL);
        list.Add(HeroNotes.HIDE_ALLHERO_DETAIL_PANEL);
        list.Add(HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL);
        list.Add(HeroNotes.SHOW_HERO_ALTAS_PANEL);
        list.Add(HeroNotes.HIDE_HERO_ALTAS_PANEL);
        list.Add(HeroNotes.SHOW_HERO_SKILL_PANEL);
        list.Add(HeroNotes.HIDE_HERO_SKILL_PANEL);
        list.Add(HeroNotes.SHOW_HERO_UPEXPERIENCE_PANEL);
        list.Add(HeroNotes.HIDE_HERO_UPEXPERIENCE_PANEL);
        list.Add(HeroNotes.SHOW_ONE_HERO_DETAIL_PANEL);
        list.Add(HeroNotes.HIDE_ONE_HERO_DETAIL_PANEL);
        list.Add(HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL);
        list.Add(HeroNotes.SHOW_HERO_SOULSTONE_SOURCE);
        list.Add(HeroNotes.HIDE_HERO_SOULSTONE_SOURCE);
        list.Add(HeroNotes.UPDATE_SKILL_CONTENT);
        list.Add(HeroNotes.MOVE_SKILL_CONTENT);
        list.Add(HeroNotes.UPDATE_COIN_EXCHANGE);
        list.Add(DotaNotes.EXTERNAL_EXIT_DOTA);
        list.Add(HeroNotes.UPDATE_HERO_ALTAS_PANEL);
        return list;
    }

    // Handle all Notifications this Mediator is interested in.
    // <P>
    // Called by the framework when a notification is sent that
    // this mediator expressed an interest in when registered
    // (see #ListNotificationInterests.</P>
    ///<remarks>
    /// 通知:
    /// SHOW_HERO_PANEL 显示英雄界面 body null
    /// HIDE_HERO_PANEL 隐藏英雄界面 body null
    /// UPDATE_HERO_CONTENT 刷新英雄界面  body null
    /// SHOW_ALLHERO_DETAIL_PANEL 显示英雄详细界面 body 英雄TPL_ID 
    /// HIDE_ALLHERO_DETAIL_PANEL 隐藏英雄详细介面 body null
    /// UPDATE_ALLHERO_DETAIL_PANEL 刷新英雄详细界面 body 英雄TPL_ID
    /// SHOW_HERO_ALTAS_PANEL 显示英雄图鉴界面 body 英雄TPL_ID
    /// HIDE_HERO_ALTAS_PANEL 隐藏英雄图鉴界面 body null
    /// SHOW_HERO_SKILL_PANEL 显示英雄技能界面  body 英雄TPL_ID
    /// HIDE_HERO_SKILL_PANEL 隐藏英雄技能界面 body null
    /// UPDATE_SKILL_CONTENT 刷新英雄技能界面 body null
    /// MOVE_SKILL_CONTENT 移动技能界面 body hero TPL_ID
    /// SHOW_HERO_UPEXPERIENCE_PANEL 显示英雄升级界面
    /// HIDE_HERO_UPEXPERIENCE_PANEL 隐藏英雄升级界面
    /// SHOW_ONE_HERO_DETAIL_PANEL 显示单个英雄面板
    /// HIDE_ONE_HERO_DETAIL_PANEL 隐藏单个已经上阵的界面
    /// UPDATE_ONE_HERO_DETAIL_PANEL 刷新单个上阵界面
    /// (object[])(new object[]{tplid,isfb})
    /// 0,tpleid  ，1,是否是副本传送进去的(bool)
    /// SHOW_HERO_SOULSTONE_SOURCE 显示获取英雄魂石
    /// HIDE_HERO_SOULSTONE_SOURCE 隐藏获取英雄魂石
    /// </remarks>
    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case HeroNotes.SHOW_HERO_PANEL:
                // Repeated SHOW_HERO_PANEL notifications are ignored while the panel is open, so
                // only one list panel exists at a time.
                if (_panel == null)
                {
                    GameObject panelObj = Pool.Get("GUI_HeroPanel", Scene.Instance.uiLayer2D);
                    _panel = panelObj.GetComponent<HeroPanel>();
                }
                break;
            case HeroNotes.HIDE_HERO_PANEL:
                if (_panel != null)
                {
                    // Only an open panel triggers TASK_HIDE_TARGET_PANEL, so hiding twice sends it
                    // once.
                    Pool.Recycle(_panel.gameObject);
                    _panel = null;
                    SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Hero);
                }
                break;
            case HeroNotes.UPDATE_HERO_CONTENT:
                if (_panel != null)
                {
                    _panel.UpdateContent();
                    // After refreshing, the scroll view is reset so the list is shown from its
                    // start position.
                    _panel.uiScrollView.ResetPosition();
                }
                break;
            //全部界面
            case HeroNotes.SHOW_ALLHERO_DETAIL_PANEL:
                // The body's hero ID is applied only when the panel is first opened. A SHOW while
                // it is open just refreshes it for the hero it already has.
                if (_heroDetailedInfoPanel == null)
                {
                    panelObj = Pool.Get("GUI_HeroDetailedInfoPanel", Scene.Instance.uiLayer2D);
                    _heroDetailedInfoPanel = panelObj.GetComponent<HeroDetailedInfoPanel>();
                    _heroDetailedInfoPanel.tplID = (int)notification.Body;
                    currentHeroTplID = (int)notification.Body;
                }
                _heroDetailedInfoPanel.UpdateHeroDetailedInfo();
                break;
            case HeroNotes.UPDATE_ALLHERO_DETAIL_PANEL:
                if (_heroDetailedInfoPanel != null)
                {
                    _heroDetailedInfoPanel.tplID = (int)notification.Body;
                    currentHeroTplID = (int)notification.Body;
                    _heroDetailedInfoPanel.UpdateHeroDetailedInfo();
                }
                break;
            case HeroNotes.HIDE_ALLHERO_DETAIL_PANEL:
                if (_heroDetailedInfoPanel != null)
                {
                    // The panel is moved back to the tween's from position before closing, undoing
                    // any slide from PlayForward when a sub-panel was opened.
                    _heroDetailedInfoPanel.transform.localPosition = _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().from;
                    _heroDetailedInfoPanel.ToClosePanel();
                    _heroDetailedInfoPanel = null;
                }
                break;
            //英雄图鉴界面
            case HeroNotes.SHOW_HERO_ALTAS_PANEL:
                // Opening the atlas slides the detail panel away with PlayForward. On every SHOW
                // the atlas shows currentHeroTplID, not the notification body.
                if (_heroAltasPanel == null)
                {
                    panelObj = Pool.Get("GUI_HeroAltas", Scene.Instance.uiLayer2D);
                    _heroAltasPanel = panelObj.GetComponent<HeroAltasPanel>();
                    _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
                }
                _heroAltasPanel.UpdataHeroAltas(currentHeroTplID);
                break;
            case HeroNotes.HIDE_HERO_ALTAS_PANEL:
                if (_heroAltasPanel != null)
                {
                    // The detail panel slides back only when the single-hero panel is not still
                    // open over it.
                    if (_oneHeroDetaildedInfoPanel == null && _heroDetailedInfoPanel != null)
                    {
                        _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                    }
                    Pool.Recycle(_heroAltasPanel.gameObject);
                    _heroAltasPanel = null;
                }
                break;
            case HeroNotes.UPDATE_HERO_ALTAS_PANEL:
                if (_heroAltasPanel != null)
                {
                    _heroAltasPanel.UpdataHeroAltas((int)notification.Body);
                }
                break;
            //技能界面 
            case HeroNotes.SHOW_HERO_SKILL_PANEL:
                // The skill panel reads its hero from the body only when it is created; a SHOW
                // while it is open does nothing.
                if (_skillItemPanel == null)
                {
                    GameObject skillPanelObj = Pool.Get("GUI_SkillPanel", Scene.Instance.uiLayer2D);
                    _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
                    _skillItemPanel = skillPanelObj.GetComponent<SkillItemPanel>();
                    _skillItemPanel.Updatetent((int)notification.Body);
                }
                break;
            case HeroNotes.HIDE_HERO_SKILL_PANEL:
                if (_skillItemPanel != null)
                {
                    if (_oneHeroDetaildedInfoPanel == null && _heroDetailedInfoPanel != null)
                    {
                        _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                    }
                    Pool.Recycle(_skillItemPanel.gameObject);
                    _skillItemPanel = null;
                }
                break;
            // Skill changes refresh both the skill panel and the atlas for currentHeroTplID,
            // whichever of them is open.
            case HeroNotes.UPDATE_SKILL_CONTENT:
                if (_skillItemPanel != null)
                {
                    _skillItemPanel.Updatetent(currentHeroTplID);
                }
                if (_heroAltasPanel != null)
                {
                    _heroAltasPanel.UpdataHeroAltas(currentHeroTplID);
                }
                break;
            case HeroNotes.MOVE_SKILL_CONTENT:
                if (_skillItemPanel != null)
                {
                    _skillItemPanel.Updatetent((int)notification.Body);
                }
                break;

            //升级升阶面板
            case HeroNotes.SHOW_HERO_UPEXPERIENCE_PANEL:
                // As with the skill panel, the body's hero ID is used only on creation; closing
                // goes through ToClosePanel rather than a direct pool recycle.
                if (_expriencePanel == null)
                {
                    panelObj = Pool.Get("GUI_ExperiencePanel", Scene.Instance.uiLayer2D);
                    _expriencePanel = panelObj.GetComponent<ExperiencePanel>();
                    _expriencePanel.UpdateExprience((int)notification.Body);
                }
                break;
            case HeroNotes.HIDE_HERO_UPEXPERIENCE_PANEL:
                if (_expriencePanel != null)
                {
                    _expriencePanel.ToClosePanel();
                    _expriencePanel = null;
                }
                break;
            //显示上阵的英雄面版
            case HeroNotes.SHOW_ONE_HERO_DETAIL_PANEL:
                if (_oneHeroDetaildedInfoPanel == null)
                {
                    panelObj = Pool.Get("GUI_OneHeroDetailPanel", Scene.Instance.uiLayer2D);
                    _oneHeroDetaildedInfoPanel = panelObj.GetComponent<OneHeroDetailedInfoPanel>();
                    _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayForward();
                }
                // Runs on every SHOW, so an already open single-hero panel is refreshed; it looks
                // the hero up with currentHeroTplID through GetHeroByPetid.
                _oneHeroDetaildedInfoPanel.UpdateOneHeroDetailedInfo<HeroData>(HeroManager.instance.GetHeroByPetid(currentHeroTplID));
                break;
            case HeroNotes.UPDATE_ONE_HERO_DETAIL_PANEL:
                if (_oneHeroDetaildedInfoPanel != null)
                {
                    _oneHeroDetaildedInfoPanel.UpdateOneHeroDetailedInfo<HeroData>(HeroManager.instance.GetHeroByPetid((int)notification.Body));
                }
                break;
            case HeroNotes.HIDE_ONE_HERO_DETAIL_PANEL:
                if (_oneHeroDetaildedInfoPanel != null)
                {
                    // Here the detail panel slides back only when the skill panel is closed; the
                    // atlas panel is not checked.
                    if (_skillItemPanel == null && _heroDetailedInfoPanel != null)
                    {
                        _heroDetailedInfoPanel.GetComponentInChildren<TweenPosition>().PlayReverse();
                    }
                    Pool.Recycle(_oneHeroDetaildedInfoPanel.gameObject);
                    _oneHeroDetaildedInfoPanel = null;
                }
                break;

            // 获取魂石来源
            case HeroNotes.SHOW_HERO_SOULSTONE_SOURCE:
                if (_getSoulStonePanel == null)
                {
                    // The body is an object[] of {hero template ID, bool}. The ID also becomes
                    // currentHeroTplID, and the bool goes to the panel. Both are read only when
                    // the panel is created.
                    currentHeroTplID = (int)((object[])notification.Body)[0];
                    panelObj = Pool.Get("GUI_GetSoulStone", Scene.Instance.uiLayer2D);
                    _getSoulStonePanel = panelObj.GetComponent<GetSoulStonePanel>();
                    _getSoulStonePanel.UpdateSoulStonePanel((bool)((object[])notification.Body)[1]);
                }
                break;
            case HeroNotes.HIDE_HERO_SOULSTONE_SOURCE:
                if (_getSoulStonePanel != null)
                {
                    _getSoulStonePanel.ToClosePanel();
                    _getSoulStonePanel = null;
                }
                break;
            // UPDATE_COIN_EXCHANGE reaches only the skill panel, which redraws its points.
            case HeroNotes.UPDATE_COIN_EXCHANGE:
                if (_skillItemPanel != null)
                {
                    _skillItemPanel.UpdatePoint();
                }
                break;
            case DotaNotes.EXTERNAL_EXIT_DOTA:
                // EXTERNAL_EXIT_DOTA only switches the camera back to the town view; no panel
                // fields change.
                CameraControl.instance.Change(CameraData.Type.Town);
                break;
        }
    }
}
