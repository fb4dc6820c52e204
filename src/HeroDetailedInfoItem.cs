/*
 * Drives a hero detail screen. UpdateHeroDetailedInfoItem loads one hero and fills in six
 * equipment slots, stars, type icon, name with grade text, fight power, level experience and
 * soul-stone progress, and it turns the advance and evolution hint effects on or off. The click
 * handlers registered in Awake either send PureMVC notifications that open other panels, or check
 * grade, equipment, soul stones and coins before asking HeroProxy to advance or evolve. A protocol
 * listener reacts to equip results by floating stat labels and flashing the slot. The flags
 * _isDetail, _isSkill and _isAltas, together with three background sprites, make the detail, skill
 * and atlas panels toggle so that at most one is shown. ShowAdvanceFx stores a pooled effect in
 * _goFx, and the Show coroutine recycles it after its delays, so ShowAdvanceFx has to run before
 * Show.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;

/// <summary>
/// The refresh and advance-check loops run i from 0 to 5 and index the slot lists directly, so
/// every per-slot list below needs at least six entries in matching slot order.
/// </summary>
public class HeroDetailedInfoItem : MonoBehaviour
{
    /// <summary>
    /// The selected and unselected background sprite names for the detail, skill and atlas tab
    /// buttons.
    /// </summary>
    private const string CHOOSE_SPRITE_NAME = "BT02", NO_CHOOSE_SPRITE_NAME = "BT06";
    /// <summary>
    /// At MAX_GRADE the advance click only shows a hint and the advance effect stays off. At
    /// MAX_STAR the soul-stone bar is drawn full and evolution is refused.
    /// </summary>
    private const int MAX_GRADE = 10, MAX_STAR = 5;

    /// <summary>
    /// Multiplier for the coin cost of evolution, which is (star + 1) * COSTOFEVOLUTION. For
    /// example, a 2-star hero costs 3 * 100000 = 300000 coins.
    /// </summary>
    public const int COSTOFEVOLUTION = 100000;
    /// <summary>
    /// At this level the experience label shows a notice text, and the experience table is not
    /// read.
    /// </summary>
    private const int MAX_LEVEL = 80;
    
    /// <summary>
    /// One sprite per star. The number of entries decides how many stars are drawn.
    /// </summary>
    public List<UISprite> pngStartList;
    public UISprite pngHeroType;
    public UILabel txtHeroName;

    /// <summary>
    /// Six slot buttons. The shared click handler finds the slot number with IndexOf on this list.
    /// </summary>
    public List<UIButton> btnEquitMent;
    public List<UISprite> pngEquitMenGrade;
    public List<UISprite> pngEquitMengState;
    public List<UILabel> EquitTextState;
    /// <summary>
    /// Shows the enchanting level of an equipped slot, and is hidden when the slot's enchant
    /// experience is 0.
    /// </summary>
    public List<Phalanx> pngEquipStars;

    public UILabel         txtFightPower;
    public UILabel         txtLevel;
    public UILabel         txtExperience;
    public UISprite        pngEvolutionExperience;
    public UILabel         txtEvolutionPercent;

    public UIButton         btnExperienceUp;
    public UIButton         btnAdvance;//进阶
    public UIButton         btnGetTheSoulTone;//获取魂石
    public UIButton         btnEvolution;//进化
    public UIButton         btnDetaild;
    public UIButton         btnSkillUp;
    public UIButton         btnAltas;
    public UIButton         btnClose;
    public UISprite         spDetaildBg;
	public UISprite         spSkillUpBg;
	public UISprite         imgAltasBg;

    public UILabel          txtAdvance;

    public GameObject       goAdvanceFX;
    public GameObject       goEvolutionFX;
    public GameObject       goHeroAnimationHeroPos;

	/// <summary>
	/// Set only by UpdateHeroDetailedInfoItem. Almost every handler reads it, so a refresh must
	/// happen before any button is used.
	/// </summary>
	private HeroData        _heroData;
    /// <summary>
    /// Effect spawned by ShowAdvanceFx and recycled at the end of Show.
    /// </summary>
    private GameObject      _goFx;
    private int             _equipEnchantingLevel;

    /// <summary>
    /// Recomputed on each refresh. It stays true only when all six slots are equipped.
    /// </summary>
    private bool _canAdvance;

    /// <summary>
    /// Holds the six flying button clones made by Advance. Each entry is nulled once its delayed
    /// Destroy is scheduled, and Close destroys any entry still set.
    /// </summary>
    private GameObject[]    btnEquitMentClone = new GameObject[6];

    /// <summary>
    /// The most recent slot flash effect. It is recycled by the flash coroutine, by StopFx or by
    /// OnDestroy.
    /// </summary>
    private GameObject      _equipFX;

    private UITexture       _texture;

    /// <summary>
    /// Colours used for a slot's state text and marker, one per state: can equip, owned but not yet
    /// usable, can forge, and none.
    /// </summary>
    public Color canEquip;
    public Color hasEquip;
    public Color canForgin;
    public Color noEquip;

    /// <summary>
    /// Together with _isFirstChange, this makes the power tween play only on later refreshes whose
    /// power differs from the last value shown.
    /// </summary>
    private int _oldPower;
    
    /// <summary>
    /// True means the matching panel is not shown, so the next click on its button will show it.
    /// </summary>
    private bool _isDetail = true;
    private bool _isSkill = true;
    private bool _isAltas = true;

	/// <summary>
	/// Localized "max" text for the soul-stone label, loaded once in Awake.
	/// </summary>
	private string _txtMax = string.Empty;
    public float moveTime = 1f;
    private bool _isFirstChange = true;

    /// <summary>
    /// Looked up from the Facade each time it is read, not cached.
    /// </summary>
    public HeroProxy proxy { get { return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy; } }

    void Awake()
    {
        // All three tab backgrounds start unselected to match the three flags being true.
        spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;

		_txtMax = OTManager.Get("Hero_max_star");

        // All six equipment buttons share one handler. OnDestroy removes each handler added here.
        btnEquitMent.ForEach(item => Pool.GetComponent<UIEventListener>(item).onClick += _OnEquitMentClick);
        Pool.GetComponent<UIEventListener>(btnExperienceUp).onClick += _OnExperienceUpClick;
        Pool.GetComponent<UIEventListener>(btnAdvance).onClick += _OnAdvanceClick;
        Pool.GetComponent<UIEventListener>(btnGetTheSoulTone).onClick += _OnGetTheSoulTonesClick;
        Pool.GetComponent<UIEventListener>(btnEvolution).onClick += _OnEvolutionClick;
        Pool.GetComponent<UIEventListener>(btnDetaild).onClick += _OnDetailClick;
        Pool.GetComponent<UIEventListener>(btnSkillUp).onClick += _OnSkillUpClick;
        Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick += _OnHeroClick;
        Pool.GetComponent<UIEventListener>(btnAltas).onClick += _OnClickAltas;

        // Equip results arrive on this protocol id and are handled by _OnEquipComplete. OnDestroy
        // removes the same listener.
        ProtocolManager.AddListener(15536, _OnEquipComplete);

        _canAdvance = true;
    }

    void OnDestroy()
    {
        ProtocolManager.RemoveListener(15536, _OnEquipComplete);
        // Subscribed in _SingleEquipFlash. It is removed here so the static event no longer refers
        // to this destroyed component.
        ForgingPanelReal.StopFxEvent -= StopFx;
        btnEquitMent.ForEach(item => Pool.GetComponent<UIEventListener>(item).onClick -= _OnEquitMentClick);
        Pool.GetComponent<UIEventListener>(btnExperienceUp).onClick -= _OnExperienceUpClick;
        Pool.GetComponent<UIEventListener>(btnAdvance).onClick -= _OnAdvanceClick;
        Pool.GetComponent<UIEventListener>(btnGetTheSoulTone).onClick -= _OnGetTheSoulTonesClick;
        Pool.GetComponent<UIEventListener>(btnEvolution).onClick -= _OnEvolutionClick;
        Pool.GetComponent<UIEventListener>(btnDetaild).onClick -= _OnDetailClick;
        Pool.GetComponent<UIEventListener>(btnSkillUp).onClick -= _OnSkillUpClick;
        Pool.GetComponent<UIEventListener>(goHeroAnimationHeroPos).onClick -= _OnHeroClick;
        Pool.GetComponent<UIEventListener>(btnAltas).onClick -= _OnClickAltas;

        // Returns a flash effect that may still be showing to the pool.
        if (_equipFX != null)
        {
            Pool.Recycle(_equipFX);
        }

        _texture = null;
    }

    void OnEnable()
    {
        // The shared hero camera renders the model shown in goHeroAnimationHeroPos, so it is
        // active only while this component is enabled.
        HeroAnimationCamera.Instance.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        // Unity's overloaded null check means the camera object is not touched after it has been
        // destroyed.
        if (HeroAnimationCamera.Instance.gameObject != null)
        {
            HeroAnimationCamera.Instance.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// 展示某个装备提升的属性
    /// </summary>
    private void _SingleEquipProperty(int equipId)
    {
        // Builds a map from display order (keys 3 to 20) to a localized stat name and value, then
        // shows the nonzero ones as floating labels.
        EquipData _equipData = _heroData.equips[equipId];
        Dictionary<int, SingleProperty> addSingleEquipProperty = new Dictionary<int,SingleProperty>();

		// For an enabled slot, strength, intelligence and agility add the template values for the
		// hero's current grade to the equipment's own values. All other stats come from the
		// equipment data alone.
		if (_heroData.equips[equipId].dynamicData.isEnabled)
		{
			EquipTplItem equipData = HeroManager.instance.GetEquipTpl(_heroData.equips[equipId].baseEquipID[_heroData.dynamicData.gradeIndex]);
			_CreateSingleEquipProperty(3, HeroManager.OtherAddProperty.strength.ToString(), _equipData.strength + equipData.strength, ref addSingleEquipProperty);
			_CreateSingleEquipProperty(4, HeroManager.OtherAddProperty.intelligence.ToString(), _equipData.intelligence + equipData.intelligence, ref addSingleEquipProperty);
			_CreateSingleEquipProperty(5, HeroManager.OtherAddProperty.agility.ToString(), _equipData.agility + equipData.agility, ref addSingleEquipProperty);
		}
		else
		{
			_CreateSingleEquipProperty(3, HeroManager.OtherAddProperty.strength.ToString(), _equipData.strength, ref addSingleEquipProperty);
	        _CreateSingleEquipProperty(4, HeroManager.OtherAddProperty.intelligence.ToString(), _equipData.intelligence, ref addSingleEquipProperty);
	        _CreateSingleEquipProperty(5, HeroManager.OtherAddProperty.agility.ToString(), _equipData.agility, ref addSingleEquipProperty);
		}
        _CreateSingleEquipProperty(6, HeroManager.OtherAddProperty.maxhealth.ToString(), _equipData.maxHealth, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(7, HeroManager.OtherAddProperty.attack.ToString(), _equipData.attack, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(8, HeroManager.OtherAddProperty.magic.ToString(), _equipData.magic, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(9, HeroManager.OtherAddProperty.defense.ToString(), _equipData.defense, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(10, HeroManager.OtherAddProperty.anti_magic.ToString(), _equipData.antiMagic, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(11, HeroManager.OtherAddProperty.phy_crit.ToString(), _equipData.phyCrit, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(12, HeroManager.OtherAddProperty.magic_crit.ToString(), _equipData.magicCrit, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(13, HeroManager.OtherAddProperty.hpspeed.ToString(), _equipData.hpSpeed, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(14, HeroManager.OtherAddProperty.mpspeed.ToString(), _equipData.mpSpeed, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(15, HeroManager.OtherAddProperty.phy_pen.ToString(), _equipData.phyPen, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(16, HeroManager.OtherAddProperty.magic_pen.ToString(), _equipData.magicPen, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(17, HeroManager.OtherAddProperty.vampire.ToString(), _equipData.vampire, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(18, HeroManager.OtherAddProperty.cure.ToString(), _equipData.cure, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(19, HeroManager.OtherAddProperty.dodge.ToString(), _equipData.dodge, ref addSingleEquipProperty);
        _CreateSingleEquipProperty(20, HeroManager.OtherAddProperty.energy_cost_dec.ToString(), _equipData.energyCostDec, ref addSingleEquipProperty);

        // Runs as a coroutine so the labels appear one after another rather than all at once.
        StartCoroutine(_SingleEquipLabelShow(addSingleEquipProperty));
    }

    /// <summary>
    /// 某个装备提升的一种属性
    /// </summary>
    private void _CreateSingleEquipProperty(int index, string name, int property, ref Dictionary<int, SingleProperty> addSingleEquipProperty)
    {
        SingleProperty _singleEquipProperty = new SingleProperty();
        // The localization key is "Hero_" plus the enum name, for example "Hero_strength".
        _singleEquipProperty.singlePropertyName = OTManager.Get("Hero_" + name);
        _singleEquipProperty.singleEquipProperty = property;

        // Dictionary.Add throws on a repeated key. Each caller above uses a different index, 3
        // through 20.
        addSingleEquipProperty.Add(index, _singleEquipProperty);
    }

    private IEnumerator _SingleEquipLabelShow(Dictionary<int, SingleProperty> singleDictionary)
    {
        foreach (int key in singleDictionary.Keys)
        {
            // Zero stats are skipped and add no delay. Each shown label waits 0.4 s before the
            // next.
            if (singleDictionary[key].singleEquipProperty != 0)
            {
                _PropertyLabelShow(singleDictionary[key].singlePropertyName, singleDictionary[key].singleEquipProperty);
                yield return new WaitForSeconds(0.4f);
            }
        }

        yield return new WaitForSeconds(0.15f);
    }

    private void _PropertyLabelShow(string name, int property)
    {
        // The hidden txtAdvance label is cloned as a template, with the same parent and scale, so
        // the copy appears where txtAdvance sits.
        UILabel txtProperty = Instantiate(txtAdvance, txtAdvance.transform.position, txtAdvance.transform.rotation) as UILabel;
        txtProperty.transform.parent = txtAdvance.transform.parent;
        txtProperty.transform.localScale = txtAdvance.transform.localScale;
        txtProperty.alpha = 1;
        txtProperty.text = name + "+" + property;

        // Floats 0.6 world units upward over 4 s, and is destroyed at the same moment the move
        // ends.
        iTween.MoveTo(txtProperty.gameObject, new Vector3(txtAdvance.transform.position.x, txtAdvance.transform.position.y + 0.6f, txtAdvance.transform.position.z), 4f);
        Destroy(txtProperty.gameObject, 4);
    }

    private void _OnEquipComplete(params object[] args)
    {
        // Only result code 0 shows the stat gains and the flash. The slot comes from
        // ItemManager.instance.pos, not from the message.
        int result = (int)args[0];
        if (result == 0)
        {
            _SingleEquipProperty(ItemManager.instance.pos);

            StartCoroutine(_SingleEquipFlash(ItemManager.instance.pos));
        }
    }

    private IEnumerator _SingleEquipFlash(int index)
    {
        // The flash is parented to the slot's button so it appears on that slot.
        _equipFX = Pool.Get("EquipFX", btnEquitMent[index].transform);

        // The handler is removed before being added, so it is registered at most once; OnDestroy removes it.
        ForgingPanelReal.StopFxEvent -= StopFx;
        ForgingPanelReal.StopFxEvent += StopFx;

        // The flash lasts 1 s unless StopFx recycles it earlier.
        yield return new WaitForSeconds(1f);

        Pool.Recycle(_equipFX);
    }

    private void StopFx()
    {
        if (_equipFX != null)
        {
            Pool.Recycle(_equipFX);
        }
    }

    public void UpdateHeroDetailedInfoItem(int heroTplID)
    {
        // -1 marks that no hero was loaded before. It is used below to decide whether the 3D model
        // must be rebuilt.
        int lastHeroTplId = -1;

        if (_heroData != null)
        {
            lastHeroTplId = _heroData.tplID;
        }

        // The lookup is done with the heroTplID argument. The same value is passed on to
        // CreateAnimationHero and IsForgingGradeEnough.
        _heroData = HeroManager.instance.GetHeroByPetid(heroTplID);

        // The texture is found once and then cached.
        if (_texture == null)
        {
            _texture = goHeroAnimationHeroPos.GetComponent<UITexture>();
        }

        _texture.gameObject.SetActive(true);

        if (!HeroAnimationCamera.Instance.gameObject.activeSelf)
        {
            HeroAnimationCamera.Instance.gameObject.SetActive(true);
        }

        // The hero model is shown by drawing the camera's render texture on this UI texture.
        _texture.mainTexture = HeroAnimationCamera.Instance.heroCamera.camera.targetTexture;

        // The model is rebuilt only on the first load or when a different hero is shown.
        // Refreshing the same hero keeps the current model.
        if (lastHeroTplId != _heroData.tplID || lastHeroTplId == -1)
        {
            HeroAnimationCamera.Instance.CreateAnimationHero(heroTplID);
        }

        // Reset here and cleared by any unequipped slot in the loop below.
        _canAdvance = true;

        for (int i = 0; i < 6; i++)
        {
            // The slot icon comes from the equipment template for the hero's current grade index,
            // whether or not the slot is equipped.
            EquipTplItem equipTemplate = HeroManager.instance.GetEquipTpl(_heroData.equips[i].baseEquipID[_heroData.dynamicData.gradeIndex]);
            UIUtil.SetButtonSpriteName(btnEquitMent[i], equipTemplate.icon.ToString());

            // An equipped slot hides its state marker and text, shows the button in white, and
            // colours the grade frame from the template's grade colour.
            if (_heroData.equips[i].dynamicData.isEnabled)
            {
                pngEquitMengState[i].gameObject.SetActive(false);
                EquitTextState[i].gameObject.SetActive(false);

                UIUtil.SetButtonColor(btnEquitMent[i], Color.white);
                
                pngEquitMenGrade[i].color = ItemManager.instance.GetEquipColor(equipTemplate.gradeColor);
                _equipEnchantingLevel = EnchantingManager.instance.GetEnchantingLevel(_heroData.equips[i].dynamicData.enchantExp, equipTemplate.gradeColor);

                // Stars are shown only when enchant experience is above 0, with the level computed
                // from that experience and the grade colour.
                if (_heroData.equips[i].dynamicData.enchantExp > 0) //强化等级显示
                {
                    pngEquipStars[i].gameObject.SetActive(true);                    
                    pngEquipStars[i].Reset(_equipEnchantingLevel, 1, _equipEnchantingLevel);
                }
                else
                {
                    pngEquipStars[i].gameObject.SetActive(false);     
                }
            }
            else
            {
                // An unequipped slot is grayed out, uses grade colour 0, and shows one of four
                // state texts.
                pngEquipStars[i].gameObject.SetActive(false);

                EquitTextState[i].gameObject.SetActive(true);
                pngEquitMenGrade[i].color = ItemManager.instance.GetEquipColor(0);
                UIUtil.SetButtonColor(btnEquitMent[i], UIUtil.GrayColor);

                // The state is chosen in this order: owned and meeting the forging level and grade
                // gives "can equip"; owned but not meeting them gives "cannot equip"; not owned
                // but with enough materials gives "can forge"; otherwise "no equip".
                if (ItemManager.instance.IfHasEquipment(_heroData.tplID, i)) //可装备
                {
                    if (ItemManager.instance.IsForgingLevelEnough(_heroData.tplID, i) && ItemManager.instance.IsForgingGradeEnough(heroTplID, i))
                    {
                        EquitTextState[i].text = OTManager.Get("Hero_can_equip");
                        EquitTextState[i].color = canEquip;

                        pngEquitMengState[i].gameObject.SetActive(true);
                        pngEquitMengState[i].color = canEquip;
                    }
                    else
                    {
                        EquitTextState[i].text = OTManager.Get("Hero_can_not_equip");
                        EquitTextState[i].color = hasEquip;

                        pngEquitMengState[i].gameObject.SetActive(true);
                        pngEquitMengState[i].color = hasEquip;
                    }
                }
                else if (ItemManager.instance.IsForgingMaterialsEnough(_heroData.tplID, i)) //可锻造
                {
                    EquitTextState[i].text = OTManager.Get("Hero_can_forgin");
                    EquitTextState[i].color = canForgin;

                    pngEquitMengState[i].color = canForgin;
                }
                else
                {
                    EquitTextState[i].text = OTManager.Get("Hero_no_equip");
                    EquitTextState[i].color = noEquip;
                    pngEquitMengState[i].gameObject.SetActive(false);
                    pngEquitMengState[i].color = noEquip;
                }

                _canAdvance = false;
            }
        }

        //如果可以进阶  提示动画  否则  关闭动装
        if (_canAdvance && _heroData.dynamicData.grade < MAX_GRADE)
        {
            goAdvanceFX.GetComponent<UISprite>().enabled = true;
            goAdvanceFX.animation.Play();
        }
        else
        {
            goAdvanceFX.GetComponent<UISprite>().enabled = false;
        }
        
        for (int i = 0; i < pngStartList.Count; i++)
        {
            // For example, star 3 with five sprites makes indices 0 to 2 "StarFull" and 3 to 4
            // "StarEmpty".
            pngStartList[i].spriteName = i < _heroData.dynamicData.star ? "StarFull" : "StarEmpty";
        }

        // A type not listed here leaves the icon from the previous hero unchanged.
        switch (_heroData.type)
        {
            case Hero.Type.Agility:
                pngHeroType.spriteName = "Agility";
                break;
            case Hero.Type.Intelligence:
                pngHeroType.spriteName = "Intelligence";
                break;
            case Hero.Type.Strength:
                pngHeroType.spriteName = "Strength";
                break;
        }

        int gradeLevel = _heroData.dynamicData.grade;
        string stages = HeroManager.instance.ShowGradeTxtByLevel(gradeLevel);
        // The name is wrapped in an NGUI black colour tag, and the grade text follows it.
        txtHeroName.text = string.Format("[000000]{0}[-]{1}", _heroData.name, stages);

        txtFightPower.text = _heroData.power.ToString();
        // The first refresh only records the power. Later refreshes tween the label when the value
        // has changed.
        if (!_isFirstChange && _oldPower != _heroData.power)
        {
            _PlayFightPowerAnimation();
        }
        _isFirstChange = false;
        _oldPower = _heroData.power;

        txtLevel.text = _heroData.dynamicData.level.ToString();

        if (_heroData.dynamicData.level == MAX_LEVEL)
        {
            txtExperience.text = OTManager.Get("Hero_full_exp_notice");
        }
        else
        {
            // The amount needed for this level is the difference of consecutive table entries. For
            // example, level 3 with a table starting [100, 250, 450] needs 450 - 250 = 200. Level
            // 1 uses the first entry as it is.
            int needExp = _heroData.experienceLevel[_heroData.dynamicData.level - 1] - (_heroData.dynamicData.level == 1 ? 0 : _heroData.experienceLevel[_heroData.dynamicData.level - 2]);
            txtExperience.text = _heroData.experienceForShow + "/" + needExp.ToString();
        }

        if (_heroData.dynamicData.star == MAX_STAR)
        {
            pngEvolutionExperience.fillAmount = 1;
            txtEvolutionPercent.text = _txtMax;
        }
        else
        {
            // The cast to float avoids integer division. For example, 30 stones against 60 needed
            // gives a fill of 0.5, and owning more than needed gives a value above 1.
            pngEvolutionExperience.fillAmount = ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) / (float)_heroData.needSoulStone[_heroData.dynamicData.star];
            txtEvolutionPercent.text = ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) + "/" + _heroData.needSoulStone[_heroData.dynamicData.star];
        }

        // The evolution hint animates when the hero is below MAX_STAR and has enough stones for
        // the next star.
        if (_heroData.dynamicData.star < MAX_STAR && ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) >= _heroData.needSoulStone[_heroData.dynamicData.star])
        {
            goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = true;
            goEvolutionFX.animation.Play();
        }
        else
        {
            goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = false;
        }
    }


    private void _OnHeroClick(GameObject go)
    {
        // Clicks on the model are disabled until the random animation ends. Invoke uses the
        // duration returned by PlayRandAnimation to turn the collider back on.
        goHeroAnimationHeroPos.collider.enabled = false;
        Invoke("_SetAnimationClickEnable", HeroAnimationCamera.Instance.PlayRandAnimation());
    }

    private void _SetAnimationClickEnable()
    {
        goHeroAnimationHeroPos.collider.enabled = true;
    }
    //帮助界面按钮的回调
    public void OnEquipMentClick(int index)
    {
        _OnEquitMentClick(btnEquitMent[index].gameObject);
    }


	private void _OnEquitMentClick(GameObject go)
    {
        Audio.PlayClip("EquipItem");

        // The slot index is found by matching the clicked button in btnEquitMent, and IndexOf
        // returns -1 for an object not in the list. The panel receives the hero tplID and that
        // index.
        object[] args = { _heroData.tplID, btnEquitMent.IndexOf(go.GetComponent<UIButton>())};
        Facade.Instance.SendNotification("STRENGTHEN_SHOW_FORGING_PANEL", args);
    }

    private void _OnExperienceUpClick(GameObject go)
    {
        Audio.PlayClickOk();

        Facade.Instance.SendNotification("SHOW_HERO_UPEXPERIENCE_PANEL", _heroData.tplID);
    }

    public void OnAdvanceClick()
    {
        _OnAdvanceClick(btnAdvance.gameObject);
    }

	private void _OnAdvanceClick(GameObject go)
    {
        // At the grade cap only a hint is shown.
        if (_heroData.dynamicData.grade == MAX_GRADE)
        {
            Hint.Show(OTManager.Get("Hero_max_advance_limit"));
            return;
        }

        bool isCanAdvance = true;

        // Advancing needs every slot's equipment grade to be at least the hero's grade. The first
        // slot below it stops the check.
        for (int i = 0; i < 6; i++)
        {
            if (_heroData.equips[i].dynamicData.grade < _heroData.dynamicData.grade)
            {
                isCanAdvance = false;
                break;
            }
        }

        if (isCanAdvance)
        {
            Audio.PlayClickOk();
            // The advance request itself is sent from AdvanceLableShow, which Advance starts.
            StartCoroutine(Advance());
        }
        else
        {
            Hint.Show(OTManager.Get("Hero_advance_limit"));
        }
    }

	private void _OnGetTheSoulTonesClick(GameObject go)
    {
        Audio.PlayClickOk();

        Facade.Instance.SendNotification("SHOW_HERO_SOULSTONE_SOURCE", new object[] { _heroData.tplID, true });
    }

	private void _OnEvolutionClick(GameObject go)
    {
        // 5 matches MAX_STAR here.
        if (_heroData.dynamicData.star == 5)
        {
            Hint.Show(OTManager.Get("Hero_max_star"));
            return;
        }

        // The stone check happens before the confirm dialog, and the coin check happens inside the
        // dialog's callback. The callback works out the price again at the moment the player
        // confirms.
        if (ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) >= _heroData.needSoulStone[_heroData.dynamicData.star])
        {
            Audio.PlayClickOk();

            // The alert text takes the coin cost (star + 1) * COSTOFEVOLUTION as its format
            // argument.
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("Hero_evolution_limit", ((_heroData.dynamicData.star + 1) * COSTOFEVOLUTION).ToString()), delegate
            {
                if (PlayerManager.me.playerCoin >= (_heroData.dynamicData.star + 1) * COSTOFEVOLUTION)
                {
                    proxy.ApplyEvolution(_heroData.tplID);
                }
                else
                {
                    Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowMoneyNotEnough(string.Empty);
                }
            });
        }
        else
        {
            Hint.Show(OTManager.Get("Hero_soulstone_limit"));
        }
    }

	private void _OnDetailClick(GameObject go)
    {
        Audio.PlayClickOk();

        // Showing the detail panel first hides the skill and atlas panels, then marks only the
        // detail tab as selected and the other two as closed.
        if (_isDetail)
        {
			Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
            Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
            Facade.Instance.SendNotification("SHOW_ONE_HERO_DETAIL_PANEL", _heroData.tplID);
            
            _isSkill = true;
            _isDetail = false;
			_isAltas = true;
            spDetaildBg.spriteName = CHOOSE_SPRITE_NAME;
			spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
			imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
        }
        else
        {
            // Closing sends hide for all three panels, but only the detail flag and sprite are
            // reset. The other two are already in the closed state when detail is open.
            Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
            Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
            Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");

            _isDetail = true;
            spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
        }
    }

    private void _OnShowHeroAltasClick(GameObject go)
    {
        Facade.Instance.SendNotification("SHOW_HERO_ALTAS_PANEL");
    }

    public void OnClickAltas()
    {
        _OnClickAltas(btnAltas.gameObject);
    }

	private void _OnClickAltas(GameObject go)
	{
		Audio.PlayClickOk();

		// Same toggle pattern as _OnDetailClick, with the atlas panel as the one shown.
		if (_isAltas)
		{
            Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
            Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
			Facade.Instance.SendNotification("SHOW_HERO_ALTAS_PANEL");

			_isAltas = false;
			_isSkill = true;
			_isDetail = true;
            
			spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
			spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
			imgAltasBg.spriteName = CHOOSE_SPRITE_NAME;
		}
		else
		{
            Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
            Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
            Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
			_isAltas = true;

			imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		}
	}
    public void OnSkillUpClick()
    {
        _OnSkillUpClick(btnSkillUp.gameObject);
    }

	private void _OnSkillUpClick(GameObject go)
    {
        Audio.PlayClickOk();

        // Same toggle pattern as _OnDetailClick, with the skill panel as the one shown and the
        // hero tplID passed along.
        if (_isSkill)
        {
            Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
            Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
            Facade.Instance.SendNotification("SHOW_HERO_SKILL_PANEL", _heroData.tplID);

            _isDetail = true;
            _isSkill = false;
			_isAltas = true;

			spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
            spSkillUpBg.spriteName = CHOOSE_SPRITE_NAME;
			imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
        }
        else
        {
            Facade.Instance.SendNotification("HIDE_HERO_SKILL_PANEL");
            Facade.Instance.SendNotification("HIDE_ONE_HERO_DETAIL_PANEL");
            Facade.Instance.SendNotification("HIDE_HERO_ALTAS_PANEL");
            _isSkill = true;
            spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
        }
    }
    public void Close()
    {
        // Destroys any flying clones from an advance that has not finished.
        foreach (GameObject go in btnEquitMentClone)
        {
            if (go != null)
            {
                Destroy(go);
            }
        }

        if (goHeroAnimationHeroPos.transform.childCount != 0)
        {
            // Destroy is deferred to the end of the frame, so childCount and the child indices
            // stay stable while this loop runs.
            for (int i = 0; i < goHeroAnimationHeroPos.transform.childCount; i++)
            {
                Destroy(goHeroAnimationHeroPos.transform.GetChild(i).gameObject);
            }
        }
    }

    /// <summary>
    /// 当打开关闭系统界面时调用
    /// </summary>
    public void ResetMark()
    {
		// Puts all three panels back into the closed state, matching the sprites set in Awake.
		_isDetail = true;
		_isSkill = true;
		_isAltas = true;

        spDetaildBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		spSkillUpBg.spriteName = NO_CHOOSE_SPRITE_NAME;
		imgAltasBg.spriteName = NO_CHOOSE_SPRITE_NAME;
    }
    
    /// <summary>
    /// 进阶，等级突破，进化的ＦＸ控制
    /// </summary>
    public void ShowAdvanceFx(int id, byte type)
    {
        // The effect is placed at the model's origin and kept in _goFx so Show can recycle it
        // later.
        _goFx = Pool.Get("FX_Advanced", goHeroAnimationHeroPos.transform);
        _goFx.transform.localPosition = Vector3.zero;

        // Type 1 plays the advance sound. Type 2 plays the evolution sound and re-checks the
        // evolution hint, since the star count or stone count may have changed.
        if (type == 1)//进阶
        {
            Audio.PlayClip("Advance");
        }
        else if (type == 2)//进化
        {
            Audio.PlayClip("Evolution");

            if (_heroData.dynamicData.star < MAX_STAR && ItemManager.instance.GetGoodsNum(_heroData.soulStoneTplID) >= _heroData.needSoulStone[_heroData.dynamicData.star])
            {
                goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = true;
                goEvolutionFX.animation.Play();
            }
            else
            {
                goEvolutionFX.gameObject.GetComponent<UISprite>().enabled = false;
            }
        }
    }
    
    public IEnumerator Show(int id, byte type, bool isShow = false)
    {
        // The first 3 s delay comes before the success panel, and the second comes before the
        // effect is recycled. In total _goFx stays out for 6 s.
        yield return new WaitForSeconds(3f);

        if (type == 1)//进阶
        {
            // The success panel gets fresh data looked up by id, not the cached _heroData.
            Pool.Get("GUI_AdvanceSuccessPanel", Scene.Instance.uiLayer2D).GetComponent<AdvanceSuccessPanel>().UpdateAdvanceSuccessPanel(HeroManager.instance.GetHeroByPetid(id));

            // The tutorial is requested only when it has not been passed, the grade is still below
            // MAX_GRADE, and the hero template is 10009.
            if (!GuideModule.IsToturialPassed(ToturialType.First_Advance_Complete)
                && _heroData.dynamicData.grade < MAX_GRADE && _heroData.dynamicData.tplID == 10009)//第一个英雄进阶成功2级突破后提示
            {
                Facade.Instance.SendNotification("SHOW_TOTURIAL", new object[] { ToturialType.First_Advance_Complete, 0});
            }
        }
        else if (type == 2)//进化
        {
            Pool.Get("GUI_EvolutionSuccessPanel", Scene.Instance.uiLayer2D).GetComponent<EvolutionSuccessPanel>().UpdateEvolutionSuccessPanel(HeroManager.instance.GetHeroByPetid(id));
        }

        yield return new WaitForSeconds(3f);

        Pool.Recycle(_goFx);
    }

    private void _PlayFightPowerAnimation()
    {
        // Adds a ping-pong scale tween to 1.3 and removes it after two 0.4 s legs, so each change
        // in power pulses once.
        TweenScale _animation = txtFightPower.gameObject.AddComponent<TweenScale>();
        _animation.to = new Vector3(1.3f, 1.3f, 1);
        _animation.duration = 0.4f;
        _animation.style = UITweener.Style.PingPong;
        Destroy(_animation, _animation.duration * 2f);
    }
    
    /// <summary>
    /// 进阶动画表现
    /// </summary>
    IEnumerator Advance()
    {
        for (int i = 0; i < btnEquitMent.Count; i++)
        {
            // Each slot button is copied through the pool at the same place and parent, and its
            // sprites are given depth 15 so the copies draw above the panel.
            btnEquitMentClone[i] = Pool.Get(btnEquitMent[i].gameObject, btnEquitMent[i].transform.position, btnEquitMent[i].transform.rotation);
            btnEquitMentClone[i].transform.parent = btnEquitMent[i].transform.parent;
            btnEquitMentClone[i].transform.localScale = btnEquitMent[i].transform.localScale;

            UISprite[] uisp = btnEquitMentClone[i].GetComponentsInChildren<UISprite>();
            foreach (UISprite sp in uisp)
            {
                sp.depth = 15;
            }
        }

		// Started after all clones exist. It sends the advance request and shows the stat labels
		// while the clones fly.
		StartCoroutine(AdvanceLableShow());

        for (int i = 0; i < btnEquitMentClone.Length; i++)
        {
            // Each clone moves to the model and scales to 1 over moveTime, then is destroyed. The
            // entry is nulled so Close does not destroy it again. Clones start 0.1 s apart.
            iTween.MoveTo(btnEquitMentClone[i], goHeroAnimationHeroPos.transform.position, moveTime);
            iTween.ScaleTo(btnEquitMentClone[i], Vector3.one, moveTime);
            Destroy(btnEquitMentClone[i], moveTime);
            btnEquitMentClone[i] = null;

            yield return new WaitForSeconds(0.1f);
        }
    }
	private IEnumerator AdvanceLableShow()
	{
        // The property gains are read from _heroData before ApplyAdvance is called, so they
        // reflect the data as it is at that moment.
        Dictionary<int, AllProperty> _addEquipsProperty = HeroManager.instance.GetHeroAllPropertyData(_heroData);

        proxy.ApplyAdvance(_heroData.tplID);
		Facade.Instance.SendNotification("UPDATE_SKILL_CONTENT");
        goAdvanceFX.GetComponent<UISprite>().enabled = false;

        foreach (int keys in _addEquipsProperty.Keys)
        {
            // As in _SingleEquipLabelShow, zero gains are skipped and each shown label waits 0.4
            // s.
            if (_addEquipsProperty[keys].equipsProperty != 0)
            {
                _PropertyLabelShow(_addEquipsProperty[keys].heroPropertyName, _addEquipsProperty[keys].equipsProperty);
                yield return new WaitForSeconds(0.4f);
            }
        }

        yield return new WaitForSeconds(0.1f);
	}
}
