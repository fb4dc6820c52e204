/*
 * Runs the equipment enchanting screen: the player picks a hero, then one of six equipment slots,
 * then materials from the backpack, and the panel shows the level, the progress bar and the gold
 * and diamond costs before sending enchant requests through EnchantingProxy. Every screen change
 * goes through UpdateEnchantingPanel, which switches on an EnchantState. Some click handlers call
 * it directly and others send an "UPDATE_ENCHANTING_PANEL" notification carrying the state and the
 * hero id. The fields _heroData, _selectEquipIndex, _equipTplItem, the per-exp cost rates and
 * _materialList are shared across states, so order matters: Select_Hero must run before
 * Select_Equip, and Select_BackPack before Select_Material.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/**
 *	锻造界面
 * 
 **/
public class EnchantingPanel : Panel {

    /// <summary>
    /// 界面状态
    /// </summary>
    public enum EnchantState {
        /// <summary>
        /// Initial and default state. It clears the portrait, hides the slots, the backpack and the
        /// progress area, and leaves the "select hero" prompt showing.
        /// </summary>
        Not_Select_Hero,                        //没有选择任何英雄
        /// <summary>
        /// Loads _heroData from the stored hero id and redraws all six slots. A non-zero id must
        /// have been passed now or on an earlier call.
        /// </summary>
        Select_Hero,                            //选择了英雄，没有选择装备
        /// <summary>
        /// Handled by Select_Equip, which reads _heroData and _selectEquipIndex, so both must
        /// already be set.
        /// </summary>
        Select_Equip,                           //选择了装备
        /// <summary>
        /// Fills the material grid and clears every material already chosen in the proxy.
        /// </summary>
        Select_BackPack,                        //选择背包中的物品
        /// <summary>
        /// Only shows an auto-hiding notice; the rest of the panel is left as it was.
        /// </summary>
        Select_Mismatch_Condition_Equip,        //选择了不能锻造的装备
        /// <summary>
        /// Refreshes the cost, progress and level labels from the proxy's chosen materials. It
        /// reads _equipTplItem and _materialList, which are set by Select_Equip and
        /// Select_BackPack.
        /// </summary>
        Select_Material,                        //选择了吃的材料
        /// <summary>
        /// Only shows an auto-hiding notice asking for materials.
        /// </summary>
        No_Select_Material,                     //没有选择材料
        /// <summary>
        /// Only shows an auto-hiding notice.
        /// </summary>
        Enchanting_Exp_Full,                    //强化经验达到上限
        /// <summary>
        /// Reloads the hero, redraws the slots and reruns Select_Equip so the labels reflect the
        /// new exp.
        /// </summary>
        Enchanting_Success                      //强化成功
    }

    /// <summary>
    /// When the backpack list is sorted, goods of type CONSUMABLE with this subtype go before all
    /// other goods.
    /// </summary>
    private const int               ENCHANT_MAT_SUBTYPE = 2;    // 强化材料subtype

    public HeroPhoto                heroPhoto;                  //英雄头像
    public UILabel                  txtHeroName;                //英雄名字
    public UIButton                 btnEnchanting;              //强化按钮
    public UIButton                 btnSelectHero;              //选择英雄状态下的英雄按钮
    public UIButton                 btnQuickEnchant;            //一键强化按钮
    public GameObject               goQuickEnchantParent;       //一键强化按钮父对象
    public UILabel                  txtDiamondCost;             //钻石消耗
    public UIButton                 btnClose;                   //关闭按钮
    public UIButton                 btnWebClose;                //web关闭按钮
    public UILabel                  txtCurrentEnchantingLevel;  //当前强化等级
    public UILabel                  txtNextEnchantingLevel;     //下一级强化等级
    public UILabel                  txtEquipName;               //装备名字
    public UILabel                  txtEquipLevel;              //装备强化等级
    public UILabel                  txtEquipInfo;               //装备信息
    public GameObject               goEquipDesParent;           //装备描述父对象
    public UILabel                  txtNotice;                  //强化提示
    public GameObject               goNoticeParent;             //提示父对象
    public UILabel                  txtCost;                    //材料消耗文本(如果没有选择材料的时候，显示"每次强化需要100金币")
    public UILabel                  txtBackPackDes;             //背包里还有××材料
    /// <summary>
    /// Each entry is one slot. The index in this list is also the index into _heroData.equips and
    /// the byte sent with enchant requests. Select_Hero and Enchanting_Success index entries 0 to 5
    /// directly.
    /// </summary>
    public List<EquipDetail>        equips;                     //装备信息
    public Phalanx                  phalanx;                    //背包中的物品
    public ProgressAnimationPlayer  slider;                     //强化进度条
    public UILabel                  txtEnchantingProcess;       //强化进度文本
    public GameObject               enchantingParent;           //强化信息和文字父对象
    public GameObject               enchantingProcessParent;    //强化进度文本父对象
    /// <summary>
    /// Position of txtCost while the chosen materials give exp and the gold icon is shown.
    /// </summary>
    public Vector3                  hasMaterialCostPos = new Vector3(365,-200,0);            //选择了材料背包中的物品的文本位置
    /// <summary>
    /// Position of txtCost when no material exp is chosen; the gold icon is hidden in that case.
    /// </summary>
    public Vector3                  noMaterialCostPos = new Vector3(345,-200,0);             //没有选择背包中的物品的文本位置
    /// <summary>
    /// Colour of the floating "+exp" label made by _ShowEnchantingExp.
    /// </summary>
    public Color                    _noticeColor;               //+exp颜色
    public GameObject               goIcon;                     //金币icon
    public UIButton                 btnHelp;                    //帮助
    /// <summary>
    /// Colour of each property's base value in txtEquipInfo.
    /// </summary>
    public Color32                  desColor;                   //描述字体颜色
    /// <summary>
    /// Colour of the "+bonus" part appended when the equip has an enchant level above zero.
    /// </summary>
    public Color32                  addColor;                   //增加字体颜色

    /// <summary>
    /// Overwritten only when UpdateEnchantingPanel receives a non-zero id, so calls that pass 0
    /// keep the last chosen hero.
    /// </summary>
    private int                     _selectHeroId;              //选择的英雄Id
    /// <summary>
    /// Read by the click handlers and most states, so those paths expect a hero to have been
    /// selected first.
    /// </summary>
    private HeroData                _heroData;                  //选择英雄的全部数据
    /// <summary>
    /// Set by _OnClickEquip and starts at 0. It indexes both equips and _heroData.equips.
    /// </summary>
    private int                     _selectEquipIndex;          //选择的装备
    private string                  equipProperty;              //备份
    /// <summary>
    /// Maps a fixed display key (3 to 20) to a property's localized name and value. It is rebuilt
    /// for each selected equip.
    /// </summary>
    private Dictionary<int, SingleProperty> _addSingleEquipProperty;    //单个属性
    /// <summary>
    /// Reused buffer for the property text; it is emptied at the start of each _ShowEquipProperty.
    /// </summary>
    private StringBuilder           _allEquipData;                      //全部属性
    /// <summary>
    /// In Select_Equip this holds the selected equip's level from its stored exp. The slot loops
    /// also write it once per enabled slot.
    /// </summary>
    private int                     _equipEnchantingLevel;              //装备强化等级
    /// <summary>
    /// Level derived from proxy.currentEquipExp in Select_Material, so it can differ from
    /// _equipEnchantingLevel once materials are added.
    /// </summary>
    private int                     _tempEquipEnchantingLevel;          //当前缓存装备强化等级
    /// <summary>
    /// Gold per point of exp, taken from the enchanting template for the equip's gradeColor. For
    /// example, 200 exp at a rate of 5 costs 1000 gold.
    /// </summary>
    private int                     _perExpCostMoney;           //每1强化经验消耗金币
    /// <summary>
    /// Diamonds per point of exp, used for quick enchanting. For example, 600 missing exp at a rate
    /// of 2 costs 1200 diamonds.
    /// </summary>
    private int                     _perExpCostDiamond;         //每1强化经验消耗钻石
    /// <summary>
    /// Template of the selected equip, looked up through the hero's current gradeIndex. The slot
    /// loops overwrite it, and Select_Equip sets it back for the selected slot.
    /// </summary>
    private EquipTplItem            _equipTplItem;              //当前装备tpl
    /// <summary>
    /// Backpack goods in display order. Entry i is drawn in phalanx.items[i], and
    /// _ShowEnchantingMaterial relies on that to find the selected item's cell.
    /// </summary>
    private List<ItemGoods>         _materialList;              //材料列表

    #region Life Cycle

    /// <summary>
    /// Resets the selection fields and subscribes the click handlers through each object's
    /// UIEventListener; every += here has a matching -= in _Dispose. It also hides the web close
    /// button when one is assigned and shows the normal close button.
    /// </summary>
    protected override void _Init() {
        _selectHeroId = 0;
        _selectEquipIndex = 0;
        _equipEnchantingLevel = 0;
        equipProperty = string.Empty;
        _addSingleEquipProperty = new Dictionary<int, SingleProperty>();
        _allEquipData = new StringBuilder();

        // All slot buttons share one handler, which works out the slot from the GameObject it
        // receives.
        equips.ForEach(item => {
            Pool.GetComponent<UIEventListener>(item.btnParent).onClick += _OnClickEquip;
        });

        Pool.GetComponent<UIEventListener>(btnEnchanting).onClick += _OnEnchantingClick;
        Pool.GetComponent<UIEventListener>(btnQuickEnchant).onClick += _OnQuickEnchantingClick;
        Pool.GetComponent<UIEventListener>(btnSelectHero).onClick += _OnHeroIconClick;
        Pool.GetComponent<UIEventListener>(heroPhoto).onClick += _OnHeroIconClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnCloseBtnClick;
        Pool.GetComponent<UIEventListener>(txtBackPackDes).onClick += _OnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick += _OnHelpClick;
        
		// Unity's bool conversion is false for an unassigned or destroyed object, so this button
		// is optional.
		if(btnWebClose)
			btnWebClose.gameObject.SetActive(false);
		btnClose.gameObject.SetActive(true);
	}

    /// <summary>
    /// Looked up through the facade on every access instead of being cached.
    /// </summary>
    private EnchantingProxy proxy {
        get {
            return Facade.Instance.RetrieveProxy(EnchantingProxy.NAME) as EnchantingProxy;
        }
    }

    /// <summary>
    /// Cancels any pending notice hide, clears the proxy's chosen materials and drops the cached
    /// references. The handlers are removed because a later _Init on the same objects would
    /// otherwise add a second copy of each one.
    /// </summary>
    protected override void _Dispose () {
        if (IsInvoking("_HideNotice"))
            CancelInvoke("_HideNotice");

        proxy.ClearAllMaterials();

        _equipTplItem = null;
        _materialList = null;

        equips.ForEach(item => {
            Pool.GetComponent<UIEventListener>(item.btnParent).onClick -= _OnClickEquip;
        });
        
        Pool.GetComponent<UIEventListener>(btnEnchanting).onClick -= _OnEnchantingClick;
        Pool.GetComponent<UIEventListener>(btnQuickEnchant).onClick -= _OnQuickEnchantingClick;
        Pool.GetComponent<UIEventListener>(btnSelectHero).onClick -= _OnHeroIconClick;
        Pool.GetComponent<UIEventListener>(heroPhoto).onClick -= _OnHeroIconClick;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnCloseBtnClick;
        Pool.GetComponent<UIEventListener>(txtBackPackDes).onClick -= _OnBackPackClick;
        Pool.GetComponent<UIEventListener>(btnHelp).onClick -= _OnHelpClick;
    }

    #endregion

    #region UI Event

    /// <summary>
    /// Only sends a notification; the rules panel is shown by whatever handles that name.
    /// </summary>
    private void _OnHelpClick (GameObject go) {
        Facade.Instance.SendNotification ("SHOW_ENCHANTING_RULE_PANEL"); //显示锻造规则面板
    }

    /// <summary>
    /// 一键强化按钮点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void _OnQuickEnchantingClick(GameObject go) {

        // The diamond cost is (all exp up to the cap minus the equip's current exp) times the
        // diamond rate. For example, a cap of 1000, current exp of 400 and a rate of 2 need 1200
        // diamonds. It does not depend on chosen materials and matches txtDiamondCost in
        // Select_Equip.
        if(PlayerManager.me.playerDiamond < ((proxy.currentEnchatingEquip.GetAllExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp)  * _perExpCostDiamond))
        {
            Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough();
            return;
        }

        // Quick enchant sends mode 2, while the normal button sends mode 1. The slot index is cast
        // to byte.
        proxy.SendEnchantingEquip(2, _heroData.tplID, (byte)_selectEquipIndex);
    }

    /// <summary>
    /// 装备按钮点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void _OnClickEquip(GameObject go) {

        // Find returns the EquipDetail whose button object is the sender, and IndexOf turns it
        // into the slot index.
        _selectEquipIndex = equips.IndexOf(equips.Find(item => item.btnParent.gameObject == go));

        //对点击的装备进行进行严格锻造条件判断，选择的装备只有强化类实物品分类中的3级及3级以上品质装备(金色以上)才可以进行强化
        EquipTplItem equipTpl = HeroManager.instance.GetEquipTpl(_heroData.equips[_selectEquipIndex].baseEquipID[_heroData.dynamicData.gradeIndex]);

        // Templates whose gradeColor is below 2 get a notice locally and no notification is sent.
        // _selectEquipIndex was already changed above.
        if(equipTpl.gradeColor < 2)
        {
            UpdateEnchantingPanel(EnchantState.Select_Mismatch_Condition_Equip,_selectHeroId);
            return;
        }

        // The payload is the state followed by the hero id, in the same order as
        // UpdateEnchantingPanel's parameters.
        Facade.Instance.SendNotification("UPDATE_ENCHANTING_PANEL", 
                                         new object[] { EnchantState.Select_Equip, _selectHeroId});

    }

    /// <summary>
    /// 背包中的物品点击事件
    /// </summary>
    private void _OnBackPackClick(GameObject go) {
        // Same payload pattern as the equip click, with the backpack state.
        Facade.Instance.SendNotification("UPDATE_ENCHANTING_PANEL", 
                                         new object[] { EnchantState.Select_BackPack, _selectHeroId});
    }

    /// <summary>
    /// 强化按钮点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void _OnEnchantingClick(GameObject go) {
        // With no exp from chosen materials, it shows a notice and stops. Passing 0 as the id
        // keeps the stored hero.
        if(proxy.GetAllMaterialsExp() <= 0)
        {
            UpdateEnchantingPanel(EnchantState.No_Select_Material,0);
            return;
        }

        // Gold needed is min(material exp, exp left to the cap) times the gold rate. For example,
        // 300 material exp with 200 left and a rate of 5 gives 200 × 5 = 1000 gold. The same
        // expression fills txtCost in Select_Material.
        if (PlayerManager.me.playerCoin < ((proxy.GetAllMaterialsExp() <= proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp ? 
                                            proxy.GetAllMaterialsExp() : proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) * _perExpCostMoney))
        {
            Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowMoneyNotEnough();
            return;
        }

        // Normal enchant uses mode 1 and the selected slot index as a byte.
        proxy.SendEnchantingEquip(1, _heroData.tplID, (byte)_selectEquipIndex);
    }

    /// <summary>
    /// 关闭锻造界面
    /// </summary>
    /// <param name="go">Go.</param>
    private void _OnCloseBtnClick(GameObject go) {
        // Closing is done by the handler of this notification, not by the panel itself.
        Facade.Instance.SendNotification("HIDE_ENCHANTING_PANEL");
    }

    /// <summary>
    /// 显示选择英雄面板
    /// </summary>
    /// <param name="go">Go.</param>
    private void _OnHeroIconClick(GameObject go) {
        // The notification name must match its handler's string exactly.
        Facade.Instance.SendNotification("SHOW_ENCHATING_SELECT_HERO_PANEL");
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// 更新锻造界面状态
    /// </summary>
    /// <param name="state">State.</param>
    public void UpdateEnchantingPanel(EnchantState state = EnchantState.Not_Select_Hero, int selectHeroId = 0) {

        if(selectHeroId != 0) {
            _selectHeroId = selectHeroId;
        }

        switch(state) {
        case EnchantState.Not_Select_Hero:

            // Clears the portrait with zero star and grade and a background sprite.
            heroPhoto.UpdateContent(0, 0,"BG19");

            equips.ForEach(item => {
                item.btnParent.gameObject.SetActive(false);
            });

            goEquipDesParent.SetActive(false);
            phalanx.gameObject.SetActive(false);
            txtBackPackDes.gameObject.SetActive(false);
            goEquipDesParent.gameObject.SetActive(false);
            enchantingParent.gameObject.SetActive(false);
            enchantingProcessParent.gameObject.SetActive(false);
            // The notice text is set directly instead of through _ShowNotice, so it stays visible
            // with no auto-hide.
            goNoticeParent.SetActive(true);
            goQuickEnchantParent.SetActive(false);

            txtNotice.text = OTManager.Get("select_hero");
            txtHeroName.text = string.Empty;
            break;
        case EnchantState.Select_Hero:

            // Looks the hero up by the stored id with GetHeroByPetid.
            _heroData = HeroManager.instance.GetHeroByPetid(_selectHeroId);
            heroPhoto.UpdateContent(_heroData.dynamicData.star,_heroData.dynamicData.grade,_heroData.icon);
            // Fixed at six slots. Alpha goes back to 1 here, undoing the 0.5 dimming that
            // Select_Equip applies to unselected slots.
            for (int i = 0;i < 6;i++) {
                equips[i].btnParent.gameObject.SetActive(true);
                equips[i].widget.alpha = 1;
                // Enabled slots show the template icon on all four button sprites, so the image
                // does not change on hover or press. Disabled slots get a placeholder sprite and a
                // disabled button.
                if(_heroData.equips[i].dynamicData.isEnabled) {
                    _equipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[i].baseEquipID[_heroData.dynamicData.gradeIndex]);
                    equips[i].imgFrame.color = ItemManager.instance.GetEquipColor(_equipTplItem.gradeColor);
                    equips[i].imgIcon.spriteName = _equipTplItem.icon.ToString();
                    equips[i].btnParent.normalSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.hoverSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.pressedSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.disabledSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.isEnabled = true;

                    // The star row shows one star per enchant level and is hidden at level 0.
                    _equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[i].dynamicData.enchantExp,_equipTplItem.gradeColor);
                    if(_equipEnchantingLevel > 0) {
                        equips[i].starPhalanx.gameObject.SetActive(true);
                        equips[i].starPhalanx.Reset(_equipEnchantingLevel,1,_equipEnchantingLevel);
                    }else{
                        equips[i].starPhalanx.gameObject.SetActive(false);
                    }

                }else{
                    equips[i].imgFrame.spriteName = "BG01";
                    equips[i].imgIcon.spriteName = "gocha";
                    equips[i].btnParent.normalSprite = "gocha";
                    equips[i].btnParent.hoverSprite = "gocha";
                    equips[i].btnParent.pressedSprite = "gocha";
                    equips[i].btnParent.disabledSprite = "gocha";
                    equips[i].btnParent.isEnabled = false;
                    equips[i].starPhalanx.gameObject.SetActive(false);
                    // Disabled slots use the frame colour for grade 0.
                    equips[i].imgFrame.color = ItemManager.instance.GetEquipColor(0);
                }
            }

            goEquipDesParent.SetActive(true);
            phalanx.gameObject.SetActive(false);
            txtBackPackDes.gameObject.SetActive(false);
            goEquipDesParent.gameObject.SetActive(false);
            enchantingParent.gameObject.SetActive(false);
            enchantingProcessParent.gameObject.SetActive(false);
            goQuickEnchantParent.SetActive(false);

            // Passing false keeps the "select equip" prompt up until another notice replaces it.
            _ShowNotice(OTManager.Get("select_equip"),false);

            txtHeroName.text = _heroData.name;
            break;
        case EnchantState.Select_Equip:
            Select_Equip();
            break;
        case EnchantState.Select_BackPack:
            txtBackPackDes.gameObject.SetActive(false);
            phalanx.gameObject.SetActive(true);

            // Any goods with positive enchantingExp can be used as material.
            _materialList = ItemManager.instance.goods.FindAll(item => item.goodsEntity.enchantingExp > 0);
            // Dedicated materials come first, then goods in ascending exp. For example, a
            // dedicated material worth 500 comes before other goods worth 10, and among the other
            // goods 10 comes before 500.
            _materialList.Sort((ItemGoods l, ItemGoods r) => {
                bool bl = l.goodsType == ItemGoods.GoodsType.CONSUMABLE && l.goodsEntity.subtype == ENCHANT_MAT_SUBTYPE;
                bool br = r.goodsType == ItemGoods.GoodsType.CONSUMABLE && r.goodsEntity.subtype == ENCHANT_MAT_SUBTYPE;

                if ( bl && !br)
                    return -1;
                if (!bl && br)
                    return 1;

                // 低经验装备靠前
                return l.goodsEntity.enchantingExp.CompareTo(r.goodsEntity.enchantingExp);
            });

            // With integer division this gives ceil(count / 6) rows and min(count, 6) columns. For
            // example, 13 items give 3 rows of 6, and 4 items give 1 row of 4. With 0 items,
            // (−1)/6 truncates to 0, giving 1 row and 0 columns.
            int count = _materialList.Count;
            phalanx.Reset((count - 1) / 6 + 1, count >= 6 ? 6 : count, count);

            for(int i = 0;i < count;i++) {
                // Relies on Reset having created at least count items in phalanx.items.
                phalanx.items[i].GetComponent<EnchantingMaterialItem>().UpdateEnchantingMaterialItem(_materialList[i]);
            }

            // Opening the grid always starts with no materials chosen.
            proxy.ClearAllMaterials();

            break;
        case EnchantState.Select_Material:

            // The notice box is hidden while materials are being chosen.
            goNoticeParent.SetActive(false);
            if(proxy.GetAllMaterialsExp() > 0){
                // Uses the same min(material exp, exp left) × gold rate expression as
                // _OnEnchantingClick, so the label matches the check made on enchanting.
                txtCost.text = (((proxy.GetAllMaterialsExp() <= proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp ? 
                                proxy.GetAllMaterialsExp() : proxy.GetCurrentEquipAllEnchantingExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp) * _perExpCostMoney) + string.Empty);
                txtCost.transform.localPosition = hasMaterialCostPos;
                goIcon.SetActive(true);
            }else{
                txtCost.text = OTManager.Get("no_material_add");
                txtCost.transform.localPosition = noMaterialCostPos;
                goIcon.SetActive(false);
            }
            
            // When a material has just been picked, it plays the flying icon and the floating
            // "+exp" label.
            if(proxy.currentSelectMaterial != null) {
                _ShowEnchantingMaterial();
                _ShowEnchantingExp(proxy.currentSelectMaterial.goodsEntity.enchantingExp.ToString());
            }

            // Computed from proxy.currentEquipExp rather than from the stored equip exp.
            _tempEquipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(proxy.currentEquipExp, _equipTplItem.gradeColor);
            // Below the cap, the bar shows progress within the level. It is animated only when the
            // level exp does not exceed that level's maximum.
            if(proxy.currentEquipExp < proxy.GetCurrentEquipAllEnchantingExp()) {
                if(proxy.GetCurrentLevelExp() <= EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor,
                                                                                                           EnchantingManager.instance.GetEnchantingLevel(proxy.currentEquipExp,_equipTplItem.gradeColor))) {
                    slider.AddAndPlay((float)proxy.GetCurrentLevelExp() / (float)EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor,_tempEquipEnchantingLevel),false);
                }

                txtEnchantingProcess.text = proxy.GetCurrentLevelExp() + "/" + EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor,_tempEquipEnchantingLevel);
                txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + _tempEquipEnchantingLevel);
                txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + (_tempEquipEnchantingLevel + 1));

            }else if(proxy.currentEquipExp >= proxy.GetCurrentEquipAllEnchantingExp()) {
                slider.AddAndPlay(1f,false);

                int _nextLevelMaxEnchantingExp = EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor,_tempEquipEnchantingLevel - 1);
                txtEnchantingProcess.text = _nextLevelMaxEnchantingExp + "/" + _nextLevelMaxEnchantingExp;
                txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + (_tempEquipEnchantingLevel - 1));
                txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + _tempEquipEnchantingLevel);
            }

            break;
            
        case EnchantState.Enchanting_Success:
            // Reloads the hero by passing _heroData.tplID to GetHeroByPetid.
            _heroData = HeroManager.instance.GetHeroByPetid(_heroData.tplID);

            _ShowNotice(OTManager.Get("enchanting_success"));
            // Redraws the slots as in Select_Hero. The cost rates set in this loop end up from the
            // last enabled slot, and Select_Equip below recomputes them for the selected slot.
            for (int i = 0;i < 6;i++) {
                equips[i].btnParent.gameObject.SetActive(true);
                if(_heroData.equips[i].dynamicData.isEnabled) {
                    _equipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[i].baseEquipID[_heroData.dynamicData.gradeIndex]);
                    equips[i].imgFrame.color = ItemManager.instance.GetEquipColor(_equipTplItem.gradeColor);
                    equips[i].imgIcon.spriteName = _equipTplItem.icon.ToString();
                    equips[i].btnParent.normalSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.hoverSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.pressedSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.disabledSprite = _equipTplItem.icon.ToString();
                    equips[i].btnParent.isEnabled = true;

                    _equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[i].dynamicData.enchantExp,_equipTplItem.gradeColor);
                    _perExpCostMoney = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).enchanting_cost;
                    _perExpCostDiamond = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).diamond_cost;
                    if(_equipEnchantingLevel > 0) {
                        equips[i].starPhalanx.gameObject.SetActive(true);
                        equips[i].starPhalanx.Reset(_equipEnchantingLevel,1,_equipEnchantingLevel);
                    }else{
                        equips[i].starPhalanx.gameObject.SetActive(false);
                    }
                }else{
                    equips[i].imgFrame.spriteName = "BG01";
                    equips[i].imgIcon.spriteName = "gocha";
                    equips[i].btnParent.normalSprite = "gocha";
                    equips[i].btnParent.hoverSprite = "gocha";
                    equips[i].btnParent.pressedSprite = "gocha";
                    equips[i].btnParent.disabledSprite = "gocha";
                    equips[i].btnParent.isEnabled = false;
                    equips[i].starPhalanx.gameObject.SetActive(false);
                }
            }

            // Redraws the selected equip's labels from the reloaded exp.
            Select_Equip();

            break;
        case EnchantState.Select_Mismatch_Condition_Equip:

            _ShowNotice(OTManager.Get("select_mismatch_condition_equip"));
            break;
        case EnchantState.Enchanting_Exp_Full:
			_ShowNotice(OTManager.Get("enchanting_exp_full"));
            break;
        case EnchantState.No_Select_Material:
            _ShowNotice(OTManager.Get("no_material_add"));
            break;
        default:
            break;
        }
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="notice">Notice.</param>
    private void _ShowNotice(string notice, bool isAutoHide = true) {
        if(IsInvoking("_HideNotice"))
            CancelInvoke("_HideNotice");

        goNoticeParent.SetActive(true);
        txtNotice.text = notice;

        // Invoke calls the method by name, so the string must stay equal to the method's name.
        if(isAutoHide)
            Invoke("_HideNotice", 1.0f);
    }

    /// <summary>
    /// Shared by the Select_Equip and Enchanting_Success states. It clears the chosen materials,
    /// shows the equip panels, and derives the template, cost rates and level for the selected
    /// slot. It passes these to the proxy, dims the other slots and then branches on whether the
    /// level is at its maximum.
    /// </summary>
    private void Select_Equip() {
        proxy.ClearAllMaterials();
        txtBackPackDes.gameObject.SetActive(true);
        phalanx.gameObject.SetActive(false);
        goEquipDesParent.gameObject.SetActive(true);
        enchantingParent.gameObject.SetActive(true);
        enchantingProcessParent.gameObject.SetActive(true);
        goNoticeParent.SetActive(true);
        goIcon.SetActive(false);
        // No materials are chosen after the clear above, so the cost text uses the no-material
        // position.
        txtCost.transform.localPosition = noMaterialCostPos;
        
        if(IsInvoking("_HideNotice"))
            CancelInvoke("_HideNotice");

        // The equip id comes from baseEquipID at the hero's current gradeIndex.
        _equipTplItem = HeroManager.instance.GetEquipTpl(_heroData.equips[_selectEquipIndex].baseEquipID[_heroData.dynamicData.gradeIndex]);
        _perExpCostMoney = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).enchanting_cost;
        _perExpCostDiamond = EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).diamond_cost;
        _equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[_selectEquipIndex].dynamicData.enchantExp,_equipTplItem.gradeColor);

        txtEquipName.text = _equipTplItem.name;
        txtEquipLevel.text = OTManager.Get("enchant_level" + _equipEnchantingLevel);

        // The proxy receives this equip's template and exp before its level exp and total exp are
        // read below.
        proxy.SetCurrentEquipInfo(EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor),
            _heroData.equips[_selectEquipIndex].dynamicData.enchantExp);

        // Only the selected slot stays at full alpha; the others drop to 0.5.
        for (int i = 0;i < equips.Count;i++) {
            if(_selectEquipIndex != i) {
                equips[i].widget.alpha = 0.5f;
            }else{
                equips[i].widget.alpha = 1;
            }
        }

        // At the template's maximum level it hides quick enchant, empties the bar and shows the
        // max-level text in three labels. It also turns off the backpack label's collider, so
        // _OnBackPackClick cannot fire.
        if(_equipEnchantingLevel == EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).GetMaxEnchantingLevel()) {
            goQuickEnchantParent.SetActive(false);
            slider.AddAndPlay(0f,false);

            txtCurrentEnchantingLevel.text = string.Empty;
            txtNextEnchantingLevel.text = string.Empty;
            txtEnchantingProcess.text = OTManager.Get("max_enchanting_level");
            txtNotice.text = OTManager.Get("max_enchanting_level");
            txtBackPackDes.text = OTManager.Get("max_enchanting_level");

            txtBackPackDes.collider.enabled = false;
            enchantingParent.SetActive(false);
        }else{
            // Quick enchant is shown only when the VIP template at the player's VIP level has
            // can_quick_enchanting above 0.
            goQuickEnchantParent.SetActive(TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].can_quick_enchanting > 0);
            txtNotice.text = OTManager.Get("select_material");
            // The label divides by GetNeedEnchantingExp()[level], while the bar below divides by
            // GetCurrentLevelMaxChantingExp for the same level.
            txtEnchantingProcess.text = proxy.GetCurrentLevelExp() + "/" + EnchantingManager.instance.GetEnchantingTpl(_equipTplItem.gradeColor).GetNeedEnchantingExp()[_equipEnchantingLevel];
            slider.AddAndPlay((float)proxy.GetCurrentLevelExp()/(float)EnchantingManager.instance.GetCurrentLevelMaxChantingExp(_equipTplItem.gradeColor,_equipEnchantingLevel),false);
            txtCurrentEnchantingLevel.text = OTManager.Get("enchant_level" + _equipEnchantingLevel);
            txtNextEnchantingLevel.text = OTManager.Get("enchant_level" + (_equipEnchantingLevel + 1));
            txtBackPackDes.text = OTManager.Get("get_material");
            txtBackPackDes.collider.enabled = true;
        }

        // Replaces any earlier cost text, because the material clear above left nothing chosen.
        txtCost.text = OTManager.Get("no_material_add");
        // Shows the diamond cost checked by _OnQuickEnchantingClick: (total exp − current exp) ×
        // diamond rate.
        txtDiamondCost.text = ((proxy.currentEnchatingEquip.GetAllExp() - _heroData.equips[_selectEquipIndex].dynamicData.enchantExp)  * _perExpCostDiamond) + string.Empty;
        // _ShowEquipProperty reads the dictionary built by this call, so the two calls must stay
        // in this order.
        _SingleEquipProperty(_selectEquipIndex);
        _ShowEquipProperty();

    }

    /// <summary>
    /// 隐藏提示
    /// </summary>
    private void _HideNotice() {
        // Runs from the timed Invoke in _ShowNotice and from nothing else in this class.
        goNoticeParent.SetActive(false);
        txtNotice.text = string.Empty;
    }

    /// <summary>
    /// 加载和设置单个装备
    /// </summary>
    /// <param name="equipId">Equip identifier.</param>
    private void _SingleEquipProperty(int equipId) {
        // Values come from the equip's own tpl, not from _equipTplItem. A new dictionary is made
        // on each call, so the fixed keys 3 to 20 never collide.
        EquipData _equipData = _heroData.equips[equipId];
        _addSingleEquipProperty = new Dictionary<int, SingleProperty>();
        _CreateSingleEquipProperty(3,HeroManager.OtherAddProperty.strength.ToString(),_equipData.tpl.strength);
        _CreateSingleEquipProperty(4,HeroManager.OtherAddProperty.intelligence.ToString(),_equipData.tpl.intelligence);
        _CreateSingleEquipProperty(5,HeroManager.OtherAddProperty.agility.ToString(),_equipData.tpl.agility);
        _CreateSingleEquipProperty(6,HeroManager.OtherAddProperty.maxhealth.ToString(),_equipData.tpl.maxhealth);
        _CreateSingleEquipProperty(7,HeroManager.OtherAddProperty.attack.ToString(),_equipData.tpl.attack);
        _CreateSingleEquipProperty(8,HeroManager.OtherAddProperty.magic.ToString(),_equipData.tpl.magic);
        _CreateSingleEquipProperty(9,HeroManager.OtherAddProperty.defense.ToString(),_equipData.tpl.defense);
        _CreateSingleEquipProperty(10,HeroManager.OtherAddProperty.anti_magic.ToString(),_equipData.tpl.antimagic);
        _CreateSingleEquipProperty(11,HeroManager.OtherAddProperty.phy_crit.ToString(),_equipData.tpl.phycrit);
        _CreateSingleEquipProperty(12,HeroManager.OtherAddProperty.magic_crit.ToString(),_equipData.tpl.magiccrit);
        _CreateSingleEquipProperty(13,HeroManager.OtherAddProperty.hpspeed.ToString(),_equipData.tpl.hpspeed);
        _CreateSingleEquipProperty(14,HeroManager.OtherAddProperty.mpspeed.ToString(),_equipData.tpl.mpspeed);
        _CreateSingleEquipProperty(15,HeroManager.OtherAddProperty.phy_pen.ToString(),_equipData.tpl.phypen);
        _CreateSingleEquipProperty(16,HeroManager.OtherAddProperty.magic_pen.ToString(),_equipData.tpl.magicpen);
        _CreateSingleEquipProperty(17,HeroManager.OtherAddProperty.vampire.ToString(),_equipData.tpl.vampire);
        _CreateSingleEquipProperty(18,HeroManager.OtherAddProperty.cure.ToString(),_equipData.tpl.cure);
        _CreateSingleEquipProperty(19,HeroManager.OtherAddProperty.dodge.ToString(),_equipData.tpl.dodge);
        _CreateSingleEquipProperty(20,HeroManager.OtherAddProperty.energy_cost_dec.ToString(),_equipData.tpl.energycostdec);
    }

    /// <summary>
    /// Looks up the display name as "Hero_" plus the property name. Dictionary.Add throws on a
    /// repeated index, which the fresh dictionary in _SingleEquipProperty avoids.
    /// </summary>
    private void _CreateSingleEquipProperty(int index,string name,int property) {
        SingleProperty _singleProperty = new SingleProperty();
        _singleProperty.singlePropertyName = OTManager.Get("Hero_" + name);
        _singleProperty.singleEquipProperty = property;
        _addSingleEquipProperty.Add(index,_singleProperty);
    }

    /// <summary>
    /// 加载和设置装备
    /// </summary>
    private void _ShowEquipProperty() {
        // Properties with value 0 are skipped. Each line is a black "name:" followed by the value
        // in desColor. Above level 0 it also adds "+" and GetNearestInt(value × 100, 0.2 × level)
        // in addColor; level 3, for example, passes 0.6.
        txtEquipInfo.text = string.Empty;
        // Remove from 0 over the full Length empties the reused builder.
        _allEquipData.Remove(0, _allEquipData.Length);

        foreach (int key in _addSingleEquipProperty.Keys) {
            if(_addSingleEquipProperty[key].singleEquipProperty != 0) {
                if(_equipEnchantingLevel == 0) {
                    _allEquipData.Append(UIUtil.GetColorCode(Color.black, _addSingleEquipProperty[key].singlePropertyName + ":"));
                    _allEquipData.Append(UIUtil.GetColorCode(desColor, _addSingleEquipProperty[key].singleEquipProperty.ToString()) + '\n');
                }else{
                    _allEquipData.Append(UIUtil.GetColorCode(Color.black, _addSingleEquipProperty[key].singlePropertyName + ":"));
                    _allEquipData.Append(UIUtil.GetColorCode(desColor, _addSingleEquipProperty[key].singleEquipProperty.ToString()));
                    _allEquipData.Append(UIUtil.GetColorCode(addColor, "+" + EnchantingManager.instance.GetNearestInt
                        (_addSingleEquipProperty[key].singleEquipProperty * 100, 0.2f * _equipEnchantingLevel).ToString()) + '\n');
                }
            }
        }

        txtEquipInfo.text = _allEquipData.ToString();
    }

    /// <summary>
    /// 显示强化经验
    /// </summary>
    /// <param name="exp">Exp.</param>
    private void _ShowEnchantingExp(string exp) {
        // Clones the progress label slightly above it and styles it as a 40-point "+exp" text in
        // _noticeColor. The clone is moved upward by iTween for 1 second and destroyed after the
        // same second.
        UILabel expLabel = UnityEngine.Object.Instantiate(txtEnchantingProcess, 
                                                            txtEnchantingProcess.transform.position + 0.1f * Vector3.up, txtEnchantingProcess.transform.rotation) as UILabel;
        // The clone is placed under the same parent, with the same scale, so it lines up with the
        // progress label.
        expLabel.transform.parent = txtEnchantingProcess.transform.parent;
        expLabel.transform.localScale = txtEnchantingProcess.transform.localScale;
        expLabel.alpha = 1;
        expLabel.color = _noticeColor;
        expLabel.SetDimensions(expLabel.width,40);
        expLabel.fontSize = 40;
        expLabel.text = "+" + exp;
        iTween.MoveTo(expLabel.gameObject, new Vector3(txtEnchantingProcess.transform.position.x,txtEnchantingProcess.transform.position.y + .2f,txtEnchantingProcess.transform.position.z),1f);
        UnityEngine.Object.Destroy(expLabel.gameObject, 1f);
    }

    /// <summary>
    /// 显示选中的强化材料效果
    /// </summary>
    private void _ShowEnchantingMaterial() {
        // Takes a pooled effect under the grid and places it on the selected material's cell,
        // found through its index in _materialList. The selected material must therefore be in
        // that list. The effect flies toward the progress label and is destroyed after 0.5
        // seconds.
        GameObject selectMat = Pool.Get("GUI_SelectMaterial", phalanx.transform);
        selectMat.transform.position = phalanx.items[_materialList.IndexOf(proxy.currentSelectMaterial)].transform.position;
        selectMat.transform.localScale = Vector3.one;

        selectMat.GetComponent<SelectMaterial>().UpdateSelectMaterial(proxy.currentSelectMaterial.goodsEntity.icon, proxy.currentSelectMaterial.goodsEntity.quality);
        selectMat.GetComponent<SelectMaterial>().PlayTween(selectMat.transform, txtEnchantingProcess.transform);

        UnityEngine.Object.Destroy(selectMat.gameObject, 0.5f);
    }

    #endregion

    #region Class

    /// <summary>
    /// 装备
    /// </summary>
    [Serializable]
    public class EquipDetail
    {
        /// <summary>
        /// Select_Equip sets this alpha to 1 for the selected slot and 0.5 for the others.
        /// </summary>
        public UIWidget widget;             //装备透明度
        public UIButton btnParent;          //装备按钮
        public UISprite imgIcon;            //装备Icon
        public UISprite imgFrame;           //装备边框
        /// <summary>
        /// Reset with the enchant level for both the count and the total, so one star appears per
        /// level.
        /// </summary>
        public Phalanx starPhalanx;         //装备等级
    }
    #endregion
}
