/*
 * Shows one hero equipment slot for forging: its name, stats with any enchanting bonus, required
 * level, star rating, and one button whose action depends on the slot state. Init(object[]) stores
 * the hero id and slot and then calls Init(); the mediator also calls Init() alone to refresh
 * after backpack or hero changes. Init() picks one of three states. If the equipment is at the
 * hero's grade, the button closes the panel. If ItemManager reports the equipment present, the
 * button sends the equip request. Otherwise the button is hidden and the second forging panel
 * opens at once.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine;
using JZWLEngine.Managers;

public class ForgingPanel : Panel	
{
	#region EditorScrips
	
	public UILabel equipmentNameLable;
	public UILabel equipmentPropertiesLable;
	public UILabel equipmentDescLable;
	public UILabel equipmentNeedLevelLable;
		
	public UISprite equipmentSprite;
	public UISprite icon;
	
	public UISprite propBackground;
	
	/// <summary>
	/// Extra space between the bottom of the properties background and the description label.
	/// </summary>
	public int descLabelOffset;
	/// <summary>
	/// Padding added to the properties label height to size its background.
	/// </summary>
	public int propLabelOffset;
	
	public Phalanx stars;
	#endregion
	
	#region Fields
		
	private string _heroLevelNotEnough;
	private string _heroGradeNotEnough;
	
	/// <summary>
	/// Target position for MoveBack; only SetCurrentPosition writes it.
	/// </summary>
	private Vector3 _OldVector3;
	# endregion
	
	#region Properties
	
	public UISprite backgroundSprite;
	public UIButton forgingBtn;
	public UILabel forgingBtnLabel;
	/// <summary>
	/// State flags set by Init and read by the button handler. _hasForged is checked first, so it
	/// wins when both flags are true.
	/// </summary>
	private bool _hasForged = false;
	private bool _hasEquipment = false;
	
	private int _heroId = 0;
	private int _equipmentPos = 0;

	/// <summary>
	/// True after Init(object[]). The equip branch clears it, so later argument-less refreshes
	/// cannot enter the already-forged branch until the panel is opened again with arguments.
	/// </summary>
	private bool _ifNeedTransferLabel = true;
	
	/// <summary>
	/// The mediator reads this to lay the two panels out side by side.
	/// </summary>
	public float width
	{ 
		get
		{
			return backgroundSprite.width;		
		}
	}
	
	public int heroId 
	{
		get 
		{
			return _heroId;
		}
		
		private set
		{
			_heroId = value;
		}
	}
	
	public int equipmentPos 
	{
		get 
		{
			return _equipmentPos;
		}
		
		private set
		{
			_equipmentPos = value;
		}
	}
	# endregion
	
	#region Public Methods
	
	public void Init(object[] args)
	{
		heroId = (int)args[0];
		equipmentPos = (int)args[1];
		_ifNeedTransferLabel = true;
		Init();
	}
	
	public void Init()
	{
		EquipData equipDataClicked = HeroManager.instance.GetEquipData(heroId,equipmentPos);
		EquipTplItem itemTpl;
		
		// Comparing the equipment's grade with the hero's grade chooses the template: equal grades
		// show tpl, and differing grades show nextTpl. ParsePropertiesString repeats the same
		// choice, so the two must stay in step.
		int _currentHeroGrade = HeroManager.instance.GetHeroByPetid(heroId).dynamicData.grade;
		int _equipmentHeroGrade = HeroManager.instance.GetEquipData(_heroId,equipmentPos).dynamicData.grade;
		int currentHeroLevel = HeroManager.instance.GetHeroByPetid(_heroId).dynamicData.level;
		if (_equipmentHeroGrade == _currentHeroGrade) {
			itemTpl = equipDataClicked.tpl;
		} else {
			itemTpl = equipDataClicked.nextTpl;
		}
		
		// When the grades differ, the name gets ItemManager.GetGoodsNum for that slot's equipment
		// in parentheses, e.g. Name(3).
		string suffix = _equipmentHeroGrade == _currentHeroGrade ? string.Empty : "(" + ItemManager.instance.GetGoodsNum(ItemManager.instance.GetEquipmentGoodsId(heroId,equipmentPos)) + ")";
		equipmentNameLable.text = itemTpl.name + suffix;
		
		equipmentDescLable.text = itemTpl.desc;
		// An NGUI colour tag that applies to the label text after it: green when the hero level
		// meets the template's forging level, red otherwise.
		string cmpString = currentHeroLevel >= itemTpl.forginglevel ? "[00FF00]" : "[FF0000]";
		equipmentNeedLevelLable.text = cmpString + OTManager.Get("forging_need_hero_level",new string[]{itemTpl.forginglevel.ToString()});
		
		icon.spriteName = itemTpl.icon.ToString();
		equipmentSprite.color = ItemManager.instance.GetEquipColor(itemTpl.gradeColor);

		equipmentPropertiesLable.text = ParsePropertiesString(_heroId,_equipmentPos);
		// Layout order matters. The properties text is set first so its height is known, then the
		// background grows to that height, and then the description label is placed below the
		// background.
		propBackground.height = equipmentPropertiesLable.height + propLabelOffset;
		
		equipmentDescLable.transform.localPosition = new Vector3(equipmentDescLable.transform.localPosition.x,
		                                                         propBackground.transform.localPosition.y  - propBackground.height - descLabelOffset,
		                                                         equipmentDescLable.transform.localPosition.z);
		
		stars.gameObject.SetActive(false);
		if(_currentHeroGrade == _equipmentHeroGrade && _ifNeedTransferLabel){
			_hasForged = true;
			if (equipDataClicked.dynamicData.enchantExp > 0) {
				// The enchant experience is converted to a level using the template's grade
				// colour, and the stars show that level as one row of that many items.
				int enchantingLevelFull = EnchantingManager.instance.GetEnchantingLevel(equipDataClicked.dynamicData.enchantExp,itemTpl.gradeColor);
				stars.gameObject.SetActive(true);
				stars.Reset(enchantingLevelFull,1,enchantingLevelFull);
			} else {
				stars.gameObject.SetActive(false);
			}
			forgingBtnLabel.text = OTManager.Get("forging_confirm");
		} else if (ItemManager.instance.IfHasEquipment(heroId,equipmentPos)) {
			forgingBtnLabel.text = OTManager.Get("forging_equip");
			forgingBtn.gameObject.SetActive(true);
			_hasEquipment = true;
			_hasForged = false;
			_ifNeedTransferLabel = false;
		} else {
			forgingBtnLabel.text = OTManager.Get("forging_formula");
			forgingBtn.gameObject.SetActive(false);
			_hasForged = false;
			_hasEquipment = false;
			// With nothing to equip, the second panel opens at once. This runs on every Init that
			// lands here, but the mediator ignores repeated show requests while that panel is
			// open.
			_OnClickForgingBtn(forgingBtn.gameObject);
		}
	}
	
	public void Move(float d, Vector3 v)
	{
		TweenPosition.Begin(gameObject,d,v);
	}
	
	public void MoveBack()
	{
		TweenPosition.Begin(gameObject,0.2f, _OldVector3);
	}
	#endregion
	
	
	#region 重写
	protected override void _Init() 
	{
		base._Init();
		_heroLevelNotEnough =  OTManager.Get("forging_hero_level_not_enough");
		_heroGradeNotEnough = OTManager.Get("forging_hero_grade_not_enough");
		_RegisterButtonEvents();
	}
	
	protected virtual void _Dispose()
	{
		_RemoveButtonEvents();
    }
	#endregion
	
	
	#region Button Delegates
	private void _OnClickCloseBtn(GameObject go)
	{
		Audio.PlayClickClose();
		facade.SendNotification(EquipmentStrengthenNotes.STRENGTHEN_HIDE_FORGING_PANEL);
	}
	
	public void OnClickConfirmAndForgingBtn()
	{
		_OnClickConfirmAndForgingBtn(forgingBtn.gameObject);
	}
	
	private void _OnClickConfirmAndForgingBtn(GameObject go)
	{
		if(_hasForged)
		{
			_OnClickCloseBtn(go);
		}
		else if(_hasEquipment)
		{
			_OnClickEquip(go);
		}
		else
		{
			_OnClickForgingBtn(go);
		}
	}

	private void _OnClickEquip(GameObject go)
	{
			JZLog.Log("request equip!!!");
			// Both checks run before anything is sent. The first failure shows its hint and stops,
			// so a hero short on level never sees the grade hint.
			if(!ItemManager.instance.IsForgingLevelEnough(heroId,equipmentPos))
			{
				Hint.Show(_heroLevelNotEnough);
				return;
			}
			
			if(!ItemManager.instance.IsForgingGradeEnough(heroId,equipmentPos))
			{
				Hint.Show(_heroGradeNotEnough);
				return;
			}
			
			// ItemManager.pos is written before the notification, so it already holds this slot
			// when the command and proxy run.
			ItemManager.instance.pos = equipmentPos;
			// The slot is boxed as a byte because the proxy unboxes args[1] as byte. Under default
			// unchecked arithmetic, values above 255 would wrap, e.g. 256 becomes 0.
			facade.SendNotification(EquipmentStrengthenNotes.STRENGTHEN_EQUIP,new object[]{heroId, (byte)equipmentPos});
	}
	
	private void _OnClickForgingBtn(GameObject go)
	{
			Audio.PlayClickOk();
			facade.SendNotification(EquipmentStrengthenNotes.STRENGTHEN_SHOW_FORGING_PANEL_REAL,new object[]{heroId,equipmentPos});
	}
	#endregion
	
	#region 数据处理
	
	/// <summary>
	/// Builds one line per non-zero stat in a fixed order, joined by newlines with none before the
	/// first. For example, strength 10 and attack 5 with no enchanting give two lines, localized
	/// strength name +10 and localized attack name +5. All-zero stats give an empty string.
	/// </summary>
	private string ParsePropertiesString(int heroId,int pos)
	{
		EquipTplItem equipmentItem;
		EquipData equipDataClicked = HeroManager.instance.GetEquipData(heroId,pos);
		int _currentHeroGrade = HeroManager.instance.GetHeroByPetid(heroId).dynamicData.grade;
		int _equipmentHeroGrade = HeroManager.instance.GetEquipData(heroId,equipmentPos).dynamicData.grade;
		if (_equipmentHeroGrade == _currentHeroGrade) {
			equipmentItem = equipDataClicked.tpl;
		} else {
			equipmentItem = equipDataClicked.nextTpl;
		}


		// The enchanting level comes from the slot's enchant experience and the chosen template's
		// grade colour; zero or less means no bonus text.
		var enchantingLevel = EnchantingManager.instance.GetEnchantingLevel(HeroManager.instance.GetEquipData(heroId,equipmentPos).dynamicData.enchantExp,equipmentItem.gradeColor);
		
		
				
		string propertiesString = string.Empty;
		
		if(equipmentItem.strength != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_strength") + "+" + equipmentItem.strength + _GetExtraString(equipmentItem.strength,enchantingLevel);
		}
		
		if(equipmentItem.intelligence != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_intelligence") + "+" + equipmentItem.intelligence + _GetExtraString(equipmentItem.intelligence,enchantingLevel);
		}
		
		if(equipmentItem.agility != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_agility") + "+" + equipmentItem.agility + _GetExtraString(equipmentItem.agility,enchantingLevel);
		}
				
		if(equipmentItem.maxhealth != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString +=  OTManager.Get("Hero_maxhealth") + "+" + equipmentItem.maxhealth + _GetExtraString(equipmentItem.maxhealth,enchantingLevel);
		}
		
		if(equipmentItem.maxenergy != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_maxengenergy") + "+" + equipmentItem.maxenergy + _GetExtraString(equipmentItem.maxenergy,enchantingLevel);
		}
		
		if(equipmentItem.attack != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_attack") + "+" + equipmentItem.attack + _GetExtraString(equipmentItem.attack,enchantingLevel);
		}
		
		if(equipmentItem.magic != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_magic") + "+" + equipmentItem.magic + _GetExtraString(equipmentItem.magic,enchantingLevel);
		}
		
		if(equipmentItem.defense != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_defense") + "+" + equipmentItem.defense + _GetExtraString(equipmentItem.defense,enchantingLevel);
		}
		
		if(equipmentItem.antimagic != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_anti_magic") + "+" + equipmentItem.antimagic + _GetExtraString(equipmentItem.antimagic,enchantingLevel);
		}
		
		if(equipmentItem.phycrit != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_phy_crit") + "+" + equipmentItem.phycrit + _GetExtraString(equipmentItem.phycrit,enchantingLevel);
		}
		
		if(equipmentItem.magiccrit != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_magic_crit") + "+" + equipmentItem.magiccrit + _GetExtraString(equipmentItem.magiccrit,enchantingLevel);
		}
		
		if(equipmentItem.hpspeed != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_hpspeed") + "+" + equipmentItem.hpspeed + _GetExtraString(equipmentItem.hpspeed,enchantingLevel);
		}
		
		if(equipmentItem.mpspeed != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_mpspeed") + "+" + equipmentItem.mpspeed + _GetExtraString(equipmentItem.mpspeed,enchantingLevel);
		}
		
		if(equipmentItem.phypen != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_phy_pen") + "+" + equipmentItem.phypen + _GetExtraString(equipmentItem.phypen,enchantingLevel);
		}
		
		if(equipmentItem.magicpen != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_magic_pen") + "+" + equipmentItem.magicpen + _GetExtraString(equipmentItem.magicpen,enchantingLevel);
		}
		
		if(equipmentItem.vampire != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_vampire") + "+" + equipmentItem.vampire + _GetExtraString(equipmentItem.vampire,enchantingLevel);
		}
		
		if(equipmentItem.cure != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			// Cure and energy cost reduction show a percent sign after both the base value and the
			// bonus.
			propertiesString += OTManager.Get("Hero_cure") + "+" + equipmentItem.cure + "%" + _GetExtraString(equipmentItem.cure,enchantingLevel,"%");
		}
		
		if(equipmentItem.dodge != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_dodge") + "+" + equipmentItem.dodge + _GetExtraString(equipmentItem.dodge,enchantingLevel);
		}
				
		if(equipmentItem.energycostdec != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_energy_cost_dec") + "+" + equipmentItem.energycostdec + "%" + _GetExtraString(equipmentItem.energycostdec,enchantingLevel,"%");
		}
		
		if(equipmentItem.attackdistance != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString += OTManager.Get("Hero_attack_distance") + "+" + equipmentItem.attackdistance + _GetExtraString(equipmentItem.attackdistance,enchantingLevel);
		}
		
		if(equipmentItem.attackspeed != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString +=  OTManager.Get("Hero_attack_speed") + "+" + equipmentItem.attackspeed + _GetExtraString(equipmentItem.attackspeed,enchantingLevel);
		}
		
		if(equipmentItem.movespeed != 0)
		{
			propertiesString += propertiesString == string.Empty ? string.Empty : "\n";
			propertiesString +=  OTManager.Get("Hero_move_speed") + "+" + equipmentItem.movespeed + _GetExtraString(equipmentItem.movespeed,enchantingLevel);
		}
		
		return propertiesString;
	}
	
	private string _GetExtraString(int originalValue,int enchantingLevel,string extra = "")
	{
		// Levels of zero or less add nothing. Otherwise the base value times 100 and the level
		// times 0.2 go to GetNearestInt; e.g. value 10 at level 2 passes 1000 and 0.4. The result
		// is shown in green between NGUI colour tags.
		if (enchantingLevel <= 0) {return string.Empty;}
		return "+[00FF00]" + EnchantingManager.instance.GetNearestInt(originalValue * 100,enchantingLevel*0.2f) + extra + "[-]";	
	}
	
	private void SetCurrentPosition()
	{
		_OldVector3 = transform.localPosition;
	}
	#endregion
	
	#region Button Method
	private void _RegisterButtonEvents()
	{
		// Paired with _RemoveButtonEvents. Clicking the mask closes the panel the same way the
		// close button does.
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick += _OnClickConfirmAndForgingBtn;
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickCloseBtn;
	}
	
	private void _RemoveButtonEvents()
	{
		Pool.GetComponent<UIEventListener>(forgingBtn).onClick -= _OnClickConfirmAndForgingBtn;
		Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickCloseBtn;
	}
	#endregion	
}
