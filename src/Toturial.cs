/*
 * Runs a guided tutorial overlay. Show looks up a ToturialData entry by type and step, may end the
 * tutorial or pause the game, and then lays out the skip button. Update waits for a left mouse
 * release. A release inside the skip button's rect ends the tutorial. A release inside the step's
 * hit rect hides the overlay, performs the click the player was pointed at by calling a panel
 * method or sending a notification, and records the step to the server. After that action it
 * either restores the time scale or asks for the next tutorial step through a SHOW_TOTURIAL
 * notification, sometimes jumping ahead when the guide hero's state shows that steps are already
 * done.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;
using JZWLEngine.Managers;
using NetProtocol;
using System.Linq;

public class Toturial:BaseToturial
{
    /// <summary>
    /// Used as the Learn_Equip step to jump to when the guide hero's slot at index 3 is already
    /// enabled; with value 10 it lands on the step that closes the hero panels.
    /// </summary>
    public const int DIAMONDCOUNT = 10;

    public ToturialType type;
    public ToturialType nextType = ToturialType.None;
    
    /// <summary>
    /// 右下角btn提示按钮 （关闭提示且下一步进入新手流程）
    /// </summary>
    public UISprite  imgAcrossToturial;
    /// <summary>
    /// 手
    /// </summary>
    public UIAnchor anchorHand; 
    /// <summary>
    /// 圈
    /// </summary>
    public UIAnchor anchorCircle;

    /// <summary>
    /// Hit area of the skip button, compared against the pointer in this transform's local space;
    /// it is set to _disableHitRect whenever the current entry has no skip button.
    /// </summary>
    protected Rect _accrossToturialBtnHitRect;
    protected Rect accrossToturialBtnHitRect { get { return _accrossToturialBtnHitRect;} }

    /// <summary>
    /// Declared with new, so it hides rather than overrides the base Awake and must call base.Awake
    /// itself first. Both rects start as _disableHitRect, so clicks before the first Show are
    /// compared only against that rect.
    /// </summary>
    protected new void Awake()
    {
        base.Awake();
        hasMask = false;
        isPopup = false;
        justHide = true;
        _hitRect = _disableHitRect;

        _accrossToturialBtnHitRect = _disableHitRect;
    }
    
    /// <summary>
    /// Resets both hit rects before the base cleanup runs, so the overlay returns to the same rect
    /// state that Awake sets.
    /// </summary>
    protected override void _Dispose()
    {
        _hitRect = _disableHitRect;

        _accrossToturialBtnHitRect = _disableHitRect;
        base._Dispose();
    }
    
    /// <summary>
    /// Finds the entry in toturialData with List.Find, which returns the first match in list order.
    /// A positive step must match both type and step. A step of 0 or less matches the type alone,
    /// so Show(type) returns whichever entry of that type comes first, even if its step is not 0.
    /// When nothing matches, it returns null and logs an error naming the type and step.
    /// </summary>
    public ToturialData GetToturialData(ToturialType type, int step = 0)
    {

        ToturialData result = null;
        if (step > 0)
        {
            result = toturialData.Find(td => { return td.type == type && td.step == step; });
        }
        else
        {
            result = toturialData.Find(td => { return td.type == type; });
        }

        if(result == null)
        {
            JZLog.LogError("向导 " + type +" : "+ step + " 不存在");
        }
        return result;
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="type">显示的向导类型</param>
    /// <param name="step">显示向导的"step"</param>
    public void Show(ToturialType type,int step = 0)
    {

        // A null here has already been logged once inside GetToturialData, so a missing entry
        // produces two error lines.
        ToturialData data = GetToturialData(type, step);

        if(data != null)
        {

            // Some entries end the tutorial as soon as they open. This notification carries the
            // type, unlike the skip button in Update, which sends none.
            if (data.overToturialAtOpen)
                Facade.Instance.SendNotification("OVER_TOTURIAL", type);
            // These three types freeze the game by setting Time.timeScale to 0 while the prompt
            // shows. Update sets it back to 1 when the step is clicked, and for these types it
            // does not request a next tutorial.
            if(type == ToturialType.Learn_fight|| 
                type == ToturialType.Fight_End  || 
                type == ToturialType.Copy_fight_energy_full)
                Time.timeScale = 0;
            _InitUI(data);
        }
        else
        {
            JZLog.LogError("错误：不存在需要显示的向导！");
        }
    }

    /// <summary>
    /// Runs the base layout first, then shows or hides the skip button according to
    /// isAccossToturialEnable, re-anchors it when shown, and builds its hit rect centred on its
    /// local position. For example, localPosition (300, -200) with a 120 by 60 sprite gives
    /// Rect(240, -230, 120, 60), which covers x 240 to 360 and y -230 to -170. With the button
    /// disabled, the rect reverts to _disableHitRect.
    /// </summary>
    protected override void _InitUI(ToturialData data)
    {
        base._InitUI(data);
        
        
        // The skip sprite is optional. Without it, the skip rect keeps its previous value, which
        // is _disableHitRect after Awake or _Dispose.
        if (imgAcrossToturial != null)
        {
            // The button's active state follows each entry, so a step without a skip button hides
            // a button that an earlier step turned on.
            imgAcrossToturial.gameObject.SetActive(data.isAccossToturialEnable);
            if (data.isAccossToturialEnable) 
                imgAcrossToturial.GetComponent<UIAnchor>().UIAnchorStart();
            Vector3 pos = imgAcrossToturial.transform.localPosition;
            // Sprite width and height are integers, so the halving is integer division: an odd
            // width of 121 puts the left edge at pos.x - 60.
            _accrossToturialBtnHitRect = data.isAccossToturialEnable ? new Rect(pos.x - imgAcrossToturial.width / 2, pos.y - imgAcrossToturial.height / 2, imgAcrossToturial.width, imgAcrossToturial.height) : _disableHitRect;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Each frame this checks for a left-button release. It maps the pointer from screen to
        // world through the 2D UI camera, then into this transform's local space before testing
        // the rects. The skip rect is tested first, so a release over both areas only ends the
        // tutorial.
        if (Input.GetMouseButtonUp(0)
            && accrossToturialBtnHitRect.Contains(transform.InverseTransformPoint(Scene.Instance.uiCamera2D.ScreenToWorldPoint(Input.mousePosition))))
        {
            Facade.Instance.SendNotification("OVER_TOTURIAL");
        }

        else if (Input.GetMouseButtonUp(0) 
            && _hitRect.Contains(transform.InverseTransformPoint(Scene.Instance.uiCamera2D.ScreenToWorldPoint(Input.mousePosition))))
        {
            // Hides the overlay before acting. The rest of the block still reads _data, so the
            // step's action, the over-at-close check and the next-step request all use the entry
            // that was just clicked.
            Facade.Instance.SendNotification("HIDE_TOTURIAL");

            Debug.Log ("------------_data.Type:" + _data.type + " --------------- _data.step" + _data.step);

            // Dispatches on the entry's type and then on its step. Most cases send the matching
            // guide action record and then perform the click the overlay pointed at. A step with
            // no case here gets only the common handling after the switch.
            switch (_data.type)
            {
                // Learn_fight steps 0 to 5 only record ACTION2 through ACTION7. This is one of the
                // paused types, so after the switch time is restored instead of a next step being
                // chained.
                case ToturialType.Learn_fight:
                    switch (_data.step)
                    {
                        case 0:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION2);
                            break;
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION3);
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION4);
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION5);
                            break;
                        case 4:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION6);
                            break;
                        case 5:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION7);
                            break;
                      
                    }
                    break;
                case ToturialType.Lottery_1:
                    switch (_data.step)
                    {
                        // Lottery_1 walks through the lottery: open it, draw, close the goods
                        // display and open the gold lottery, then close the lottery.
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION11);
                            Facade.Instance.SendNotification("SHOW_LOTTERY");
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION12);
                            // Sends the draw request as message 23002 with goodsId 1 and
                            // isToturialLottery set to 1. Lottery_2 sends the same message with
                            // goodsId 3.
                            ProtocolManager.Send(23002, new LotteryUp { goodsId = 1, isToturialLottery = 1 });
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION15);
                            Audio.PlayClip("Close");
                            Facade.Instance.SendNotification("HIDE_LOTTERYGOODS");
                            Facade.Instance.SendNotification("SHOW_GOLD_LOTTERY");
                            break;
                        case 4:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION16);
                            Facade.Instance.SendNotification("HIDE_LOTTERY");
                            break;
                    }
                    break;
                case ToturialType.Lottery_2:
                    switch (_data.step)
                    {
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION30);
                            Facade.Instance.SendNotification("SHOW_LOTTERY");
                            // Invoke finds _ShowGoldLottery by its name string, so renaming that
                            // method breaks this call without a compile error. The 0.2 second
                            // delay is counted in scaled time and starts after SHOW_LOTTERY has
                            // been sent.
                            Invoke("_ShowGoldLottery", 0.2f);
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION31);
                            ProtocolManager.Send(23002, new LotteryUp { goodsId = 3, isToturialLottery = 1 });
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION34);
                            Audio.PlayClip("Close");
                            Facade.Instance.SendNotification("HIDE_LOTTERYGOODS");
                            break;
                        case 4:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION35);
                            Facade.Instance.SendNotification("HIDE_LOTTERY");
                            break;
                    }
                    break;
                // Copy_fight_entry opens the battle map, shows the level panel, opens the
                // formation, clicks the first item of firstPhalanx and of secondPhalanx, and then
                // presses fight.
                case ToturialType.Copy_fight_entry:
                    switch (_data.step)
                    {
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION17);
                            _ShowBattlePanel();
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION18);

                            Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL");
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION19);

                            // Clears team 1 in PlayerPrefs by saving an empty list before the
                            // formation module is added.
                            HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, new List<int>()); ;
                            // Adds a formation module of type 1. Confirming it enters the copy
                            // fight for turns[0] of the first chapter in the Normal chapter group.
                            // Copy_fight_entry_0 to _3 use turns[1] to turns[4] in the same way.
                            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 1, onConfirm = () => {
                                Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[0]);
                                
                            } });
                            break;
                        case 4:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION20);
                            // Requires the formation panel to be open with at least one item in
                            // firstPhalanx; the GetPanel result is used without a null check.
                            UIUtil.GetPanel<FormationPanel>().firstPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();

                            break;

                        case 5:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION21);

                            UIUtil.GetPanel<FormationPanel>().secondPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                            
                            break;
                        case 6:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION22);

                            UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                            
                            break;



                            
                    }
                    break;
                // Fight_End has no step switch. Any step records ACTION8, builds the new-hero text
                // from the first guide hero, and then chains two pooled panels by callbacks.
                // ACTION10 and DOTA_REPLAY_OVER are sent only when the animation panel's callback
                // fires, not at the moment of this click.
                case ToturialType.Fight_End:
                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION8);
                    // The guide hero is found by taking the first guide template item, looking up
                    // its goods entity, and using that entity's subtype as the pet id.
                    HeroData heroData = HeroManager.instance.GetAllHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);
                    string text = OTManager.Get("Hero_get_single_new_hero", new string[] { heroData.name }); 
                    Pool.Get("GUI_GetNewHeroPanel", Scene.Instance.uiLayer2D, null).GetComponent<GetNewHeroPanel>().UpdateGetNewHeroPanel(heroData.tplID, text, () =>
                    {
                        Pool.Get("GUI_NewHeroAnimationPanel", Scene.Instance.uiLayer2D, null).GetComponent<NewHeroAnimationPanel>().SetHeroInfo(heroData.tplID, () =>
                            {
                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION10);
                                Facade.Instance.SendNotification("DOTA_REPLAY_OVER");
                            }
                        );
                    });
                    break;
                // Set_PVP_Team records no guide actions. Step 2 adds a formation of type 2 with
                // quitWithoutTeamSetting set, and confirming it refreshes the PVP panel and shows
                // Fight_End step 4. Steps 3 to 5 click the first item in the first, second and
                // third phalanx.
                case ToturialType.Set_PVP_Team:
                    switch (_data.step)
                    {
                        case 1:
                            Facade.Instance.SendNotification("SHOW_PVP_PANEL");
                            break;
                        case 2:
                            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 2, onConfirm = () =>
                            {
                                    Facade.Instance.SendNotification("UPADAE_PVP_PANEL");
                                    // Chained steps are requested as an object array of type then
                                    // step; every next-step request below uses the same form.
                                    Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.Fight_End, 4 });
                            }, quitWithoutTeamSetting = true });
                            break;
                        case 3:
                            UIUtil.GetPanel<FormationPanel>().firstPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                            break;
                        case 4:
                            UIUtil.GetPanel<FormationPanel>().secondPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                            break;
                        case 5:
                            UIUtil.GetPanel<FormationPanel>().thirdPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                            break;
                    }
                    break;
                
                // First_Hero_Advance steps 1 to 3 open the right bar, the hero panel and the guide
                // hero's detail without recording anything. Step 4 records ACTION73 and presses
                // advance on the detail item.
                case ToturialType.First_Hero_Advance:
               {
                    switch (_data.step)
                        {
                        
                        case 1:
                            _ShowRightBar();
                            break;
                        case 2:
                            _ShowHeroPanel();
                            break;       
                        case 3:
                            //第一个英雄头像点击
                            FirstHeroClick();
                            break;

                        case 4:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION73);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnAdvanceClick();

                            break;




                    }
                   
                break;
                }

                // Learn_Skill_LevelUp step 0 presses Next on the copy reward panel, steps 1 to 3
                // reach the guide hero's detail, and step 4 opens skill upgrade. Steps 5 to 7
                // press add on the first skill item, step 8 presses add on the second, and step 9
                // takes a GUI_ExchangeCoin object from the pool. The chaining code after the
                // switch picks which of steps 5 onward is shown.
                case ToturialType.Learn_Skill_LevelUp:


                     switch (_data.step)
                        {
                        case 0:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION80);
                            _OnClickNext();
                            break;
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION81);
                            _ShowRightBar();
                            break;

                        case 2:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION82);
                            _ShowHeroPanel();
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION83);
                            FirstHeroClick();
                            break;

                        case 4:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION84);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnSkillUpClick();
                            break;
                        case 5:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION85);
                            UIUtil.GetPanel<SkillItemPanel>().phalanx.items[0].GetComponent<SkillInfo>().OnClickBtnAdd();
                            break;

                        case 6:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION86);
                            UIUtil.GetPanel<SkillItemPanel>().phalanx.items[0].GetComponent<SkillInfo>().OnClickBtnAdd();
                            break;
                        
                        case 7:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION87);
                            UIUtil.GetPanel<SkillItemPanel>().phalanx.items[0].GetComponent<SkillInfo>().OnClickBtnAdd();
                            break;

                        case 8:
                    
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION88);
                            UIUtil.GetPanel<SkillItemPanel>().phalanx.items[1].GetComponent<SkillInfo>().OnClickBtnAdd();
                            break;

                        case 9:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION89);

                            // The pooled object is parented to the 2D UI layer; the return value
                            // is not kept.
                            Pool.Get("GUI_ExchangeCoin", Scene.Instance.uiLayer2D, null);
                            break;
                        }
                    break;
                // Learn_Equip steps 4, 6 and 8 open equipment slots 4, 0 and 3 on the detail
                // panel, and each is followed by a step that confirms forging. Step 10 closes the
                // detail, atlas and hero panels. The chaining code after the switch skips to 6, 8
                // or 10 when those slots are already enabled.
                case ToturialType.Learn_Equip:
                    switch (_data.step)
                        {
                       
                        case 1:
                           
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION42);
                            _ShowRightBar();
                            break;

                        case 2:
                            
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION43);
                            _ShowHeroPanel();
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION44);
                            FirstHeroClick();
                            break;

                        case 4:
                          
                     
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION45);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(4);
                    
                            break;
                        case 5:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION46);
                        

                            UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();

                       
                            break;

                        case 6:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION47);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(0);
                       
                    
                            break;
                        
                        case 7:
                           
                      
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION48);
                            UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();

                       
                            break;

                        

                        case 8:
                            
                          
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION49);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(3);
                       
                            break;
                        
                        case 9:

                           
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION50);
                            UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();

                       
                            break;


                        case 10:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION51);
                            Facade.Instance.SendNotification("HIDE_ALLHERO_DETAIL_PANEL");
                            Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
                            Facade.Instance.SendNotification("HIDE_HERO_PANEL");
                            break;

                    }
                        break;

                //新英雄来了
                case ToturialType.Get_New_Hero:
                    switch (_data.step)
                    {
                        case 1:
                            Audio.PlayClickOk();
                            Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");
                            break;
                        case 2:
                            Audio.PlayClickOk();
                            Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
                            Facade.Instance.SendNotification("HIDE_BACKPACK");
                            Facade.Instance.SendNotification("SHOW_HERO_PANEL");
                            break;
                        case 3:
                            Audio.PlayClickOk();

                            // Unlike FirstHeroClick, this clicks whichever hero is first in
                            // getPhalanx rather than searching for the guide hero.
                            UIUtil.GetPanel<HeroPanel>().getPhalanx.items[0].GetComponent<GetHeroItem>().OnClickBtnRead();

                            break;
                    }
                    break;
                // Uses the proxy's currentFullEnergyHeroIndex to pick the hero skill item in
                // DotaUI and trigger its button. This is a paused type, so the click runs at time
                // scale 0 and time is restored to 1 after the switch.
                case ToturialType.Copy_fight_energy_full:
                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION24);
                    DotaProxy dotaProxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
                    UIUtil.GetPanel<DotaUI>().phalanx.Get(dotaProxy.currentFullEnergyHeroIndex).GetComponent<HeroSkillItem>().OnClickBtn();
                    break;
                case ToturialType.Copy_fight_enery_exit:
                    switch (_data.step)
                    {
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION29);
                            Audio.PlayClickOk();
                            UIUtil.GetPanel<BattlePanel>().OnClickBtnClose();
                            break;
                    }
                    break;
                // Copy_fight_entry_0 step 0 removes the third guide hero from saved team 1 before
                // opening the battle map. Step 2 then saves only the first two guide heroes, and
                // step 3 clicks the first item of thirdPhalanx.
                case ToturialType.Copy_fight_entry_0:
                    switch (_data.step)
                    {
                        case 0:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION36);
                            // RemoveAll drops every occurrence of the third guide hero's id, so
                            // duplicates are removed too; if the id is absent, the list is saved
                            // back unchanged.
                            List <int> ids = HeroManager.instance.GetTeamIDsFromPlayerPrefs(1);
                            ids.RemoveAll(item => item == ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype);
                            HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, ids); ;
                            _ShowBattlePanel();
                            break;
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION37);
                            Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_1");
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION38);
                            // Overwrites team 1 with the first two guide heroes' ids, in template
                            // order, before adding a formation that enters turns[1].
                            HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1, 
                                new List<int>(){ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, 
                                ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype,
                                });

                            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 1, onConfirm = () => {
                                Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[1]);
                            } });
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION39);
                            UIUtil.GetPanel<FormationPanel>().thirdPhalanx.items[0].GetComponent<FormationItem>().OnClickFormationItem();
                            break;
                        case 4:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION40);
                            UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                            break;
                    }
                    break; 
                
                // Copy_fight_entry_1, _2 and _3 have the same shape. Step 0 opens the battle map
                // without recording. Step 1 shows the numbered level panel. Step 2 saves all three
                // guide heroes as team 1 and adds a formation entering turns[2], turns[3] or
                // turns[4]. Step 3 presses fight. The chaining code skips step 0 when the battle
                // panel is already open.
                case ToturialType.Copy_fight_entry_1:
                    switch (_data.step)
                    {
                        case 0:
                            _ShowBattlePanel();
                            break;
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION52);
                            Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_2");
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION53);
                            HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1,
                                new List<int>(){ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, 
                                ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype,
                                ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype,
                                });

                            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 1, onConfirm = () => {
                                Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[2]);
                            } });
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION54);
                            UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                            break;
                    }
                    break;

                //第一次穿备

                case ToturialType.Learn_Equip_0:
                    switch (_data.step)
                    {
                        case 1:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION56);
                            _ShowRightBar();
                            break;

                        case 2:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION57);
                            _ShowHeroPanel();
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION58);
                            FirstHeroClick();
                            break;

                        case 4:


                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION59);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(1);
                            break;
                        case 5:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION60);


                            UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();


                            break;

                        case 6:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION61);
                            Facade.Instance.SendNotification("HIDE_ALLHERO_DETAIL_PANEL");
                            Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
                            Facade.Instance.SendNotification("HIDE_HERO_PANEL");
                            break;
                    }
                    break; 
                case ToturialType.Copy_fight_entry_2:
                    switch (_data.step)
                    {
                        case 0:
                            _ShowBattlePanel();
                            break;
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION62);
                            Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_3");
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION63);
                            HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1,
                                new List<int>(){ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, 
                                ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype,
                                ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype,
                                });

                            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 1, onConfirm = () => {
                                Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[3]);
                            } });
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION64);
                            UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                            break;
                    }
                    break;

                //第二次穿备装

                case ToturialType.Learn_Equip_1:
                    switch (_data.step)
                    {

                        case 1:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION66);
                            _ShowRightBar();
                            break;

                        case 2:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION67);
                            _ShowHeroPanel();
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION68);
                            FirstHeroClick();
                            break;

                        case 4:


                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION69);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(2);
                            break;
                        case 5:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION70);


                            UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();


                            break;

                        case 6:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION71);
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().heroDetailedInfoItem.OnEquipMentClick(5);
                            break;

                        case 7:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION72);
                            UIUtil.GetPanel<ForgingPanel>().OnClickConfirmAndForgingBtn();


                            break;
                    }
                    break; 
                case ToturialType.Copy_fight_entry_3:
                    switch (_data.step)
                    {
                        case 0:
                            _ShowBattlePanel();
                            break;
                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION76);
                            Facade.Instance.SendNotification("TOTURIAL_SHOW_BATTLE_LEVEL_PANEL_4");
                            break;
                        case 2:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION77);
                            HeroManager.instance.SaveTeamIDsFromPlayerPrefs(1,
                                new List<int>(){ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype, 
                                ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[1].id).subtype,
                                ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[2].id).subtype,
                                });

                            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() { type = 1, onConfirm = () => {
                                Facade.Instance.SendNotification("BOOK_ENTER_COPY_FIGHT", BookManager.instance.chapters.Find(item => item.type == DotaType.Normal).chapters[0].turns[4]);
                            } });
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION78);
                            UIUtil.GetPanel<FormationPanel>().OnClickBtnFight();
                            break;
                    }
                    break;
                //玩家点击兑换按钮进行兑换

                case ToturialType.Learn_Exchange_Coin:

                    switch (_data.step)
                    {
                        case 0:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION90);
                            UIUtil.GetPanel<CoinExchangePanel>().OnClickBtnCancel();
                            UIUtil.GetPanel<HeroDetailedInfoPanel>().OnBtnCloseClick();
                            UIUtil.GetPanel<HeroPanel>().OnClickBtnClose();
                            if (UIUtil.GetPanel<BattlePanel>() != null)
                            {
                                UIUtil.GetPanel<BattlePanel>().OnClickBtnClose();
                            }
                            
                            break;

                        case 1:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION91);
                            _ShowRightBar();
                            break;

                        case 2:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION92);
                            Audio.PlayClickOk();
                            Facade.Instance.SendNotification("SHOW_TASK_PANEL", 2);
                            break;
                        case 3:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION93);
                            // Index 1 is the second item in the task panel's list, so the list
                            // needs at least two items.
                            UIUtil.GetPanel<TaskPanel>().phalanx.items[1].GetComponent<Taskitems>().OnClickRead();
                            break;

                        case 4:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION94);
                            UIUtil.GetPanel<AlertPanel>().OnClickOkBtn();
                            break;
                        case 5:
                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION95);
                            Facade.Instance.SendNotification("HIDE_TASK_PANEL");
                            break;

                        case 6:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION96);
                            UIUtil.GetPanel<TownUI>().center.GetComponent<TownTopBar>().OnClickBtnAddCoin();
                            break;
                        case 7:

                            _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION97);
                            UIUtil.GetPanel<CoinExchangePanel>().OnClickBtnOK();
                            break;
                    
                    }

                    break; 
                
                // First_Advance_Complete closes AdvanceSuccessPanel only when GetPanel finds one.
                case ToturialType.First_Advance_Complete:

                    switch (_data.step)
                        {
                            case 0:

                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION74);

                                if (UIUtil.GetPanel<AdvanceSuccessPanel>() != null)
                                {

                                    UIUtil.GetPanel<AdvanceSuccessPanel>().OnCloseClick();
                                }
                                break;
                        }
                    break;

                case ToturialType.Learn_Equip_1_End:

                    switch (_data.step)
                        {
                            case 0:

                                _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION75);
                                Facade.Instance.SendNotification("HIDE_ALLHERO_DETAIL_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
                                Facade.Instance.SendNotification("HIDE_HERO_PANEL");

                                break;
                        }
                    break;
                // Each _end type records its own action and then presses Next on the copy reward
                // panel through _OnClickNext.
                case ToturialType.Copy_fight_entry_end:

                        _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION28);
                        _OnClickNext();
                    break;

                case ToturialType.Copy_fight_entry_0_end:

                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION41);
                    _OnClickNext();
                    break;
                case ToturialType.Copy_fight_entry_1_end:
                
                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION55);
                    _OnClickNext();
                    break;
                case ToturialType.Copy_fight_entry_2_end:
                
                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION65);
                    _OnClickNext();
                    break;
                case ToturialType.Copy_fight_entry_3_end:
  
                    _SendGuideActionRecord(GuideActionRecord.GuideAction.ACTION80);
                    _OnClickNext();
                    break;
                    
            }
            
            // Runs after every step's action, so one entry can both act and end the tutorial when
            // closed; this notification carries the type.
            if (_data.overToturialAtClose)
                Facade.Instance.SendNotification("OVER_TOTURIAL", _data.type);
            // The three paused types restore time here and skip chaining entirely, because the
            // next branch is an else-if; any nextType on their entries is not followed from this
            // method.
            if (_data.type == ToturialType.Learn_fight || 
                _data.type == ToturialType.Fight_End  || 
                _data.type == ToturialType.Copy_fight_energy_full)
                Time.timeScale = 1;
            else if (_data.nextType != ToturialType.None)
            {
                // When chaining to step 0 of Copy_fight_entry_1 to _3, that step would only open
                // the battle map. If BattlePanel already exists, the request goes straight to step
                // 1.
                if ((_data.nextType == ToturialType.Copy_fight_entry_1||
                    _data.nextType == ToturialType.Copy_fight_entry_2||
                    _data.nextType == ToturialType.Copy_fight_entry_3)
                    && _data.nextStep==0)
                {
                    if(UIUtil.GetPanel<BattlePanel>() == null)
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                    }
                    else
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep +1});
                    }
                }
                else if(_data.nextType == ToturialType.Learn_Equip && _data.nextStep==4)
                {
                    // The guide hero is looked up by pet id here, and its equips list needs at
                    // least five entries for the index 4 check.
                    HeroData heroData = HeroManager.instance.GetHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);


                    if (heroData.equips[3].dynamicData.isEnabled == true)
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, DIAMONDCOUNT });
                    }
                    else if (heroData.equips[0].dynamicData.isEnabled == true)
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 8 });
                    }
                    else if (heroData.equips[4].dynamicData.isEnabled == true)
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 6 });
                    }
                    else
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                    }
                
                
                }
                else if (_data.nextType == ToturialType.Learn_Equip_0 && _data.nextStep == 4)
                {
                    HeroData heroData = HeroManager.instance.GetHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);

                    if (heroData.equips[1].dynamicData.isEnabled == true)
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 6 });
                    }
                    else
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                    }
                }
                else if (_data.nextType == ToturialType.Learn_Equip_1 && _data.nextStep == 4)
                {
                    HeroData heroData = HeroManager.instance.GetHeroByPetid(ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype);


                    if (heroData.equips[2].dynamicData.isEnabled == true)
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, 6 });
                    }
                
                
                    else
                    {
                        Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                    }
                }
                else if (_data.nextType == ToturialType.Learn_Skill_LevelUp && _data.nextStep == 5)
                {

                    //计算之前玩家升级了几次

                    List<HeroData> heroesList = (Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy).GetFilterHeroes(HeroProxy.FilterType.All);

                    int skillLvCount;
      
                    skillLvCount = heroesList[0].dynamicData.skillLvs[0] - 1 + heroesList[0].dynamicData.skillLvs[1] - 1;
                
                    Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep + skillLvCount });


                }
                else
                {
                    // Default case: requests exactly the entry's nextType and nextStep.
                    Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { _data.nextType, _data.nextStep });
                }
            }
    }
    }
    //显示英雄界面
    private static void _ShowHeroPanel()
    {
        // Plays the click sound, hides the town right bar and the backpack, then shows the hero
        // panel. It is static and uses no instance state.
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("HIDE_TOWNUI_RIGHT_BAR");
        Facade.Instance.SendNotification("HIDE_BACKPACK");
        Facade.Instance.SendNotification("SHOW_HERO_PANEL");

    }

    //显示副本战斗界面
    private void _ShowBattlePanel()
    {
        // Enters the book module with false, then asks BookProxy to go to the Normal copy with
        // true. Used by step 0 or 1 of the copy-fight types.
        Audio.PlayClickOk();
        
        BookModule.EnterIn(false);
        BookProxy bookProxy = Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;

        bookProxy.GotoCopy(DotaType.Normal,true);
    }

    //显示右边栏
    private void _ShowRightBar()
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("SHOW_TOWNUI_RIGHT_BAR");

    }

    //点击向导英雄的头像
    private void FirstHeroClick()
    {
        // Scans the hero panel's getPhalanx for the item whose hero tplID equals the first guide
        // hero's goods subtype, and clicks only the first match. If nothing matches, nothing is
        // clicked. HeroPanel must be open.
        HeroPanel heroPanel = UIUtil.GetPanel<HeroPanel>();
        int guideHeroTplID = ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype;
        for (int i = 0; i < heroPanel.getPhalanx.items.Count; i++)
        {
            GetHeroItem heroItem = heroPanel.getPhalanx.items[i].GetComponent<GetHeroItem>();
            if (heroItem.currentHeroData.dynamicData.tplID == guideHeroTplID)
            {
                heroItem.OnClickBtnRead();
                break;
            }
        }
    }

    private void _OnClickNext()
    {
        // Plays the click sound and presses Next on CopyDotaReward, so that panel must be open
        // when an _end step or Learn_Skill_LevelUp step 0 is clicked.
        Audio.PlayClickOk();
        UIUtil.GetPanel<CopyDotaReward>().OnClickBtnNext();
    }

    //显示金币抽奖
    private void _ShowGoldLottery()
    {
        // Reached by name through Invoke from Lottery_2 step 1.
        Facade.Instance.SendNotification("SHOW_GOLD_LOTTERY");
    }


    /// <summary>
    /// Public entry point so other code can record a guide step through the same message path.
    /// </summary>
    public void SendGuideActionRecord(GuideActionRecord.GuideAction guideStep)
    {
        _SendGuideActionRecord(guideStep);
    }

    private void _SendGuideActionRecord(GuideActionRecord.GuideAction guideStep)
    {
        // Sends message 66001 with the action enum cast to short, so values outside the 16-bit
        // range would wrap.
        ProtocolManager.instance.SendMessage(66001, new Record_guide_actionUp { step = (short)guideStep });
    }
}
