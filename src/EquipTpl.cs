/*
 * Computes the stats that one equipment slot gives a hero. EquipTplItem rows, held in the EquipTpl
 * asset, carry per-grade template values. EquipData keeps baseEquipID, one template ID per grade,
 * and picks the current row through HeroManager using the grade in its EquipDynamicData. Assigning
 * an enabled EquipDynamicData runs _ResetBaseData, which gets the enchant level from
 * EnchantingManager, derives stats from the row and the hero type, then scales them by enchant
 * level into cached fields that the public getters return. BuildEquipData makes a per-hero copy
 * that shares the same baseEquipID list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Per-hero, per-slot state for one equipment: the owning hero, the grade, the enchant experience
/// and a 1-based slot position.
/// </summary>
public class EquipDynamicData
{
    public HeroData hero;//英雄的模型资源
    public int grade;
    public int enchantExp;
    public int position = 1;
    /// <summary>
    /// Converts the 1-based position to a 0-based index, so position 1 gives 0.
    /// </summary>
    public int positionIndex
    {
        get
        {
            return position - 1;
        }
    }
    /// <summary>
    /// Grades 0 and 1 both map to index 0, so equipment that isn't activated reads the first
    /// template; grade 3 gives index 2.
    /// </summary>
    public int gradeIndex
    {
        get
        {
            return grade - 1 < 0 ? 0 : grade - 1;//0级装备定义为1级装备
        }
    }
    /// <summary>
    /// True only when the hero and its dynamic data exist and this grade is at least the hero's
    /// grade; with a hero at grade 2, equip grade 1 is disabled, while equip grades 2 and 3 are
    /// enabled.
    /// </summary>
    public bool isEnabled
    {
        get
        {
            return hero!=null && hero.dynamicData != null && !(grade < hero.dynamicData.grade);
        }
    }
    //grade is the equip grade
    //position is the equip position
}

[System.Serializable]
public class EquipData
{
    #region 强化有效等级对应数值
    /// <summary>
    /// Indexed by enchant level and passed as the second argument of GetNearestInt; only levels 1
    /// to 5 are read, and levels above 5 fall outside the six entries.
    /// </summary>
    static int[] ENCH_BY_LV = { 100, 120, 140, 160, 180, 200 };
    #endregion
    private EquipDynamicData _dynamicData;
    public EquipDynamicData dynamicData
    {
        get
        {
            return _dynamicData;
        }
        set
        {
            // Recomputes only when a different object is assigned and that object is enabled;
            // reassigning the same object, or assigning a disabled one, keeps the previously
            // cached stats.
            if (_dynamicData != value)
            {
                _dynamicData = value;
                if (_dynamicData.isEnabled)
                {
                    _ResetBaseData();
                }
            }
        }
    }

    private int _maxHealth;
    private int _maxEnergy;
    private int _attack;
    private int _magic;
    private int _defense;
    private int _antiMagic;
    private int _phyCrit;
    private int _magicCrit;
    private int _hpSpeed;
    private int _mpSpeed;
    private int _phyPen;
    private int _magicPen;
    private int _vampire;
    private int _cure;
    private int _dodge;
    private int _energyCostDec;
    private int _attackDistance;
    private int _attackSpeed;
    private int _moveSpeed;

    private int _enchLv;//装备强化等级
    public int enchLv
    {
        get
        {
            return _enchLv;
        }
    }

    /// <summary>
    /// One template ID per grade, indexed by EquipDynamicData.gradeIndex; BuildEquipData passes
    /// this same list reference on to the copies it builds.
    /// </summary>
    public List<int> baseEquipID;
    private void _ResetBaseData()
    {
        // _enchLv has to be set first, because the strength, intelligence and agility getters read
        // it while the _Calc methods run, and _CalcEnch reads it afterwards.
        _enchLv = EnchantingManager.instance.GetEnchantingLevel(_dynamicData.enchantExp, tpl.gradeColor);
        // Other hero types skip the base calculation, so the fields keep their earlier values
        // before _CalcEnch scales them.
        switch (type)
        {
            case Hero.Type.Strength:
                _CalcStrength();
                break;
            case Hero.Type.Intelligence:
                _CalcIntelligence();
                break;
            case Hero.Type.Agility:
                _CalcAgility();
                break;
            default:
                break;
        }
        _CalcEnch();
    }

    private void _CalcEnch()
    {
        #region
        // At enchant level 0 the base values are left unchanged.
        if (_enchLv == 0)
            return;
        // Each stat is replaced by GetNearestInt of itself and the table entry for the current
        // level; stats derived from strength, intelligence or agility therefore carry both the
        // scaling done inside those getters and this one.
        _maxHealth= EnchantingManager.instance.GetNearestInt(_maxHealth, ENCH_BY_LV[_enchLv]);//最大生命
        _maxEnergy = EnchantingManager.instance.GetNearestInt(_maxEnergy, ENCH_BY_LV[_enchLv]);//初始怒气(30 = 与这个装备的强化等级有关)
        _attack = EnchantingManager.instance.GetNearestInt(_attack, ENCH_BY_LV[_enchLv]);//物理攻击
        _magic = EnchantingManager.instance.GetNearestInt(_magic, ENCH_BY_LV[_enchLv]);//法术攻击
        _defense = EnchantingManager.instance.GetNearestInt(_defense, ENCH_BY_LV[_enchLv]);//护甲（物理防御）
        _antiMagic = EnchantingManager.instance.GetNearestInt(_antiMagic, ENCH_BY_LV[_enchLv]);//魔抗
        _phyCrit = EnchantingManager.instance.GetNearestInt(_phyCrit, ENCH_BY_LV[_enchLv]);//物理暴击几率
        _magicCrit = EnchantingManager.instance.GetNearestInt(_magicCrit, ENCH_BY_LV[_enchLv]);//法术暴击几率
        _hpSpeed = EnchantingManager.instance.GetNearestInt(_hpSpeed, ENCH_BY_LV[_enchLv]);//生命恢复
        _mpSpeed = EnchantingManager.instance.GetNearestInt(_mpSpeed, ENCH_BY_LV[_enchLv]);//魔法恢复
        _phyPen = EnchantingManager.instance.GetNearestInt(_phyPen, ENCH_BY_LV[_enchLv]);//物理穿透
        _magicPen = EnchantingManager.instance.GetNearestInt(_magicPen, ENCH_BY_LV[_enchLv]);//法术穿透
        _vampire = EnchantingManager.instance.GetNearestInt(_vampire, ENCH_BY_LV[_enchLv]);//吸血
        _cure = EnchantingManager.instance.GetNearestInt(_cure, ENCH_BY_LV[_enchLv]);//恢复（治疗量加）
        _dodge = EnchantingManager.instance.GetNearestInt(_dodge, ENCH_BY_LV[_enchLv]);//闪避
        _energyCostDec = EnchantingManager.instance.GetNearestInt(_energyCostDec, ENCH_BY_LV[_enchLv]);//魔法消耗减免
        _attackDistance = EnchantingManager.instance.GetNearestInt(_attackDistance, ENCH_BY_LV[_enchLv]);//攻击距离
        _attackSpeed = EnchantingManager.instance.GetNearestInt(_attackSpeed, ENCH_BY_LV[_enchLv]);//攻击速度
        _moveSpeed = EnchantingManager.instance.GetNearestInt(_moveSpeed, ENCH_BY_LV[_enchLv]);//移动速度
        #endregion
    }

    /// <summary>
    /// Agility formula. The three _Calc methods differ only in _attack; here it is tpl.attack +
    /// agility*1.4, truncated, so attack 50 with agility 10 gives 64. Integer division in _defense
    /// drops remainders: agility 20 and strength 10 add 20/14 + 10/7 = 1 + 1.
    /// </summary>
    private void _CalcAgility()
    {
        _maxHealth = tpl.maxhealth + strength * 18;
        _maxEnergy = tpl.maxenergy;
        _attack = (int)(tpl.attack + agility * 1.4f);
        _magic = (int)(tpl.magic + intelligence* 2.4f);
        _defense = tpl.defense+agility/14+strength/7;
        _antiMagic = (int)(tpl.antimagic +intelligence *0.1f);
        _phyCrit = (int)(tpl.phycrit+ agility * 0.4f);
        _magicCrit = tpl.magiccrit;
        _hpSpeed = tpl.hpspeed;
        _mpSpeed = tpl.mpspeed;
        _phyPen = tpl.phypen;
        _magicPen = tpl.magicpen;
        _vampire = tpl.vampire;
        _cure = tpl.cure;
        _dodge = tpl.dodge;
        _energyCostDec = tpl.energycostdec;
        _attackDistance = tpl.attackdistance;
        _attackSpeed = tpl.attackspeed;
        _moveSpeed = tpl.movespeed;
    }
    /// <summary>
    /// Intelligence formula: _attack adds intelligence once plus agility*0.4, so 50 + 10 + 20*0.4
    /// gives 68; every other stat matches _CalcAgility.
    /// </summary>
    private void _CalcIntelligence()
    {
        _maxHealth = tpl.maxhealth + strength * 18;
        _maxEnergy = tpl.maxenergy;
        _attack = (int)(tpl.attack+intelligence*1+agility*0.4f );
        _magic = (int)(tpl.magic + intelligence * 2.4f);
        _defense = tpl.defense + agility / 14 + strength / 7;
        _antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
        _phyCrit = (int)(tpl.phycrit + agility * 0.4f);
        _magicCrit = tpl.magiccrit;
        _hpSpeed = tpl.hpspeed;
        _mpSpeed = tpl.mpspeed;
        _phyPen = tpl.phypen;
        _magicPen = tpl.magicpen;
        _vampire = tpl.vampire;
        _cure = tpl.cure;
        _dodge = tpl.dodge;
        _energyCostDec = tpl.energycostdec;
        _attackDistance = tpl.attackdistance;
        _attackSpeed = tpl.attackspeed;
        _moveSpeed = tpl.movespeed;
    }
    /// <summary>
    /// Strength formula: _attack adds strength once plus agility*0.4, and every other stat matches
    /// _CalcAgility. In all three methods strength*18 feeds _maxHealth, so strength 5 adds 90.
    /// </summary>
    private void _CalcStrength()
    {
        _maxHealth = tpl.maxhealth + strength * 18;
        _maxEnergy = tpl.maxenergy;
        _attack = (int)(tpl.attack + strength * 1 + agility * 0.4f);
        _magic = (int)(tpl.magic + intelligence * 2.4f);
        _defense = tpl.defense + agility / 14 + strength / 7;
        _antiMagic = (int)(tpl.antimagic + intelligence * 0.1f);
        _phyCrit = (int)(tpl.phycrit + agility * 0.4f);
        _magicCrit = tpl.magiccrit;
        _hpSpeed = tpl.hpspeed;
        _mpSpeed = tpl.mpspeed;
        _phyPen = tpl.phypen;
        _magicPen = tpl.magicpen;
        _vampire = tpl.vampire;
        _cure = tpl.cure;
        _dodge = tpl.dodge;
        _energyCostDec = tpl.energycostdec;
        _attackDistance = tpl.attackdistance;
        _attackSpeed = tpl.attackspeed;
        _moveSpeed = tpl.movespeed;
    }

    /// <summary>
    /// Looked up again on every access from the grade index, so it follows changes to
    /// dynamicData.grade, but the cached stats only follow once _ResetBaseData runs again;
    /// dynamicData must be set before this is read.
    /// </summary>
    public EquipTplItem tpl
    {
        get
        {
            return HeroManager.instance.GetEquipTpl(baseEquipID[dynamicData.gradeIndex]);
        }
    }

    /// <summary>
    /// With three IDs, grade 0 gives baseEquipID[0], grade 1 gives [1], grade 2 gives [2], and
    /// grade 3 (index 2, with no index 3) gives null.
    /// </summary>
    public EquipTplItem nextTpl//用于显示的下一阶
    {
        get
        {
            if (dynamicData.gradeIndex + 1 < baseEquipID.Count)//从Index=0计算，下一阶是绿装
            {
                if (dynamicData.grade == 0)//如果装备未激活，那么用于显示的下一阶应该是白装
                {
                    return HeroManager.instance.GetEquipTpl(baseEquipID[0]);
                }
                else//如果装备已激活，那么用于显示的下一阶是绿装
                    return HeroManager.instance.GetEquipTpl(baseEquipID[dynamicData.gradeIndex+1]);
            }
            else
                return null;
        }
    }

    public string name
    {
        get
        {
            return tpl.name;
        }
    }

    public string desc
    {
        get
        {
            return tpl.desc;
        }
    }

    public string icon
    {
        get
        {
            // The template stores the icon as an int, which is converted to a string here.
            return tpl.icon.ToString();
        }
    }

    /// <summary>
    /// Returns the template's strength scaled by the current enchant level when that level is above
    /// 0, or 0 when there is no enabled dynamic data; intelligence and agility below follow the
    /// same rule. _enchLv comes from the last _ResetBaseData call.
    /// </summary>
    public int strength
    {
        get
        {
            if (_enchLv > 0)
                return dynamicData != null && dynamicData.isEnabled ? EnchantingManager.instance.GetNearestInt(tpl.strength, ENCH_BY_LV[_enchLv]) : 0;
            else
                return dynamicData != null && dynamicData.isEnabled ? tpl.strength : 0;
        }
    }
    public int intelligence
    {
        get
        {
            if(_enchLv>0)
                 return dynamicData != null && dynamicData.isEnabled ? EnchantingManager.instance.GetNearestInt(tpl.intelligence,ENCH_BY_LV[_enchLv]) : 0;
            else
                return dynamicData != null && dynamicData.isEnabled ? tpl.intelligence : 0;
        }
    }
    public int agility
    {
        get
        {
            if (_enchLv > 0)
                return dynamicData != null && dynamicData.isEnabled ? EnchantingManager.instance.GetNearestInt(tpl.agility,ENCH_BY_LV[_enchLv]) : 0;
            else
                return dynamicData != null && dynamicData.isEnabled ? tpl.agility : 0;
            
        }
    }
    public List<LvupItem> lvupItems
    {
        get
        {
            return tpl.lvupNeedItems;
        }
    }

    /// <summary>
    /// Null whenever nextTpl is null, which happens at the last grade in baseEquipID.
    /// </summary>
    public List<LvupItem> nextLvupItems
    {
        get
        {
            return nextTpl!=null?nextTpl.lvupNeedItems:null;
        }
    }
    /// <summary>
    /// 装备的等级由HeroData.grade，和enchantlevel 决定 而非和 tplRequireLevel 决定
    /// </summary>
    public int forgingLevel
    {
        get
        {
            return tpl.forginglevel;
        }
    }
    public int forgingCost
    {
        get
        {
            return tpl.forgingcost;
        }

    }

    /// <summary>
    /// These stat getters return the cached fields, which stay 0 until an enabled dynamicData is
    /// first assigned.
    /// </summary>
    public int maxHealth
    {
        get
        {
            return _maxHealth;
        }
    }
    public int maxEnergy
    {
        get
        {
            return _maxEnergy;
        }
    }
    public int attack
    {
        get
        {
            return _attack;
        }
    }
    public int magic
    {
        get
        {
            return _magic;
        }
    }
    public int defense
    {
        get
        {
            return _defense;
        }
    }
    public int antiMagic
    {
        get
        {
            return _antiMagic;
        }
    }
    public int phyCrit
    {
        get
        {
            return _phyCrit;
        }
    }
    public int magicCrit
    {
        get
        {
            return _magicCrit;
        }
    }
    public int hpSpeed
    {
        get
        {
            return _hpSpeed;
        }
    }
    public int mpSpeed
    {
        get
        {
            return _mpSpeed;
        }
    }
    public int phyPen
    {
        get
        {
            return _phyPen;
        }
    }
    public int magicPen
    {
        get
        {
            return _magicPen;
        }
    }
    public int vampire
    {
        get
        {
            return _vampire;
        }
    }
    public int cure
    {
        get
        {
            return _cure;
        }
    }
    public int dodge
    {
        get
        {
            return _dodge;
        }
    }
    public int energyCostDec
    {
        get
        {
            return _energyCostDec;
        }
    }
    public int attackDistance
    {
        get
        {
            return _attackDistance;
        }
    }
    public int attackSpeed
    {
        get
        {
            return _attackSpeed;
        }
    }
    public int moveSpeed
    {
        get
        {
            return _moveSpeed;
        }
    }
    /// <summary>
    /// Set only through BuildEquipData, and it decides which _Calc method runs.
    /// </summary>
    private Hero.Type _type;
    public Hero.Type type {
        get { return _type; }
    }

    /// <summary>
    /// Creates a fresh EquipData that carries the given type and the same baseEquipID list
    /// reference; its dynamicData is null, so its stats stay 0 until one is assigned.
    /// </summary>
    public EquipData BuildEquipData(Hero.Type type)
    {
        return new EquipData() { 
            _type = type,
            baseEquipID= baseEquipID
        };
    }
}

/// <summary>
/// One upgrade requirement, a template ID and a count, parsed from EquipTplItem.lvup_need_items.
/// </summary>
public class LvupItem
{
    public int tplID;
    public int count;
}

/// <summary>
/// Asset holding the array of equipment template rows.
/// </summary>
public class EquipTpl : ScriptableObject
{
    public EquipTplItem[] tpls;
}

//装备的资源文件就是一个排列文件
[System.Serializable]
public class EquipTplItem
{
    public int id;
    //基础
    public string name;

    public string desc;

    public int icon;//图标

    public int strength;//力量

    public int intelligence;//智力

    public int agility;//敏捷

    public int maxhealth;//最大生命

    public int maxenergy;//初始怒气(30 = 与这个装备的强化等级有关)

    public int attack;//物理攻击

    public int magic;//法术攻击

    public int defense;//护甲（物理防御）

    public int antimagic;//魔抗

    public int phycrit;//物理暴击几率

    public int magiccrit;//法术暴击几率

    public int hpspeed;//生命恢复

    public int mpspeed;//魔法恢复

    public int phypen;//物理穿透

    public int magicpen;//法术穿透

    public int vampire;//吸血

    public int cure;//恢复（治疗量加）

    public int dodge;//闪避

    public int energycostdec;//魔法消耗减免

    public int attackdistance;//攻击距离

    public int attackspeed;//攻击速度

    public int movespeed;//移动速度

    /// <summary>
    /// forgingcost and forginglevel are passed on unchanged by EquipData.forgingCost and
    /// EquipData.forgingLevel.
    /// </summary>
    public int forgingcost;

    public int forginglevel;

    public int lvup_need_coin;

    public string lvup_need_items;

    /// <summary>
    /// Passed together with the enchant experience to EnchantingManager.GetEnchantingLevel to get
    /// the enchant level.
    /// </summary>
    public int gradeColor;

    private List<LvupItem> _lvupNeedItems;

    public List<LvupItem> lvupNeedItems
    {
        get
        {
            // Parsed once on first access and cached even when empty, so later changes to
            // lvup_need_items are not picked up.
            if (_lvupNeedItems == null)
            {
                _lvupNeedItems = new List<LvupItem>();
                //转换lvup_need_items
                if (lvup_need_items.Length >= 4)
                {
                    // Drops two characters from each end and splits on "},{", so
                    // "[{1001,2},{1002,5}]" becomes "1001,2},{1002,5" and then the items (1001, 2)
                    // and (1002, 5).
                    string str = lvup_need_items.Substring(2, lvup_need_items.Length - 4);
                    string[] items = Regex.Split(str, "},{");
                    for (int id = 0; id < items.Length; id++)
                    {
                        string[] parts = Regex.Split(items[id], ",");
                        // Each item needs at least two comma-separated integers, since int.Parse
                        // throws FormatException on text that isn't a number.
                        _lvupNeedItems.Add(new LvupItem() { tplID = int.Parse(parts[0]), count = int.Parse(parts[1]) });
                    }
                }
            }
            return _lvupNeedItems;
        }
    }
}
