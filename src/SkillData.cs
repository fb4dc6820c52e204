/*
 * Holds one skill's SkillDynamicData and the stat bonus it grants, parsed from the skill template
 * for its level. Assigning a different dynamicData looks up the template by heroID and position,
 * then reads a property code and value. The value is stored in the matching field. If strength,
 * intelligence or agility is then nonzero, derived bonuses are added based on the owning hero's
 * type. Values are kept at 100 times their size, and the public stat getters divide by 100 with
 * truncation.
 */
using System;

[Serializable]
public class SkillData
{
    private SkillDynamicData _dynamicData;

    private int _strength;
    private int _intelligence;
    private int _agility;
    private int _maxhealth;
    private int _attack;
    private int _magic;
    private int _defense;
    private int _anti_magic;
    private int _phy_crit;
    private int _magic_crit;
    private int _hpspeed;
    private int _mpspeed;
    private int _phy_pen;
    private int _magic_pen;
    private int _vampire;
    private int _cure;
    private int _dodge;
    private int _energy_cost_dec;

    #region 参数设置
    public SkillData()
    {

    }

    public SkillDynamicData dynamicData
    {
        get { return _dynamicData; }
        set
        {
            if (_dynamicData != value)
            {
                _dynamicData = value;

                _ResetBaseData();
            }
        }
    }

    /// <summary>
    /// Looked up on every access, so name, desc, cost and the other template-backed members all
    /// need dynamicData set first.
    /// </summary>
    public SkillTplItem tpl
    {
        get { return HeroManager.instance.GetSkillTpl(_dynamicData.heroID, _dynamicData.position); }
    }

    public string name { get { return tpl.name; } }
    public string desc { get { return tpl.desc; } }
    public string icon { get { return tpl.icon.ToString(); } }

    /// <summary>
    /// Example: base_lvup_coin 100, coin_bylv 50 and level 3 give 250.
    /// </summary>
    public int costOfUpSkill { get { return tpl.base_lvup_coin + tpl.coin_bylv * _dynamicData.level; } }

    public string detailDesc
    {
        get
        {
            return tpl.ReturnDetailDesc(_dynamicData.level);
        }
    }

    public string hurt
    {
        get { return tpl.hurt; }
    }

    /// <summary>
    ///获取加成  
    /// </summary>
    public string[] skill_property_add
    {
        get
        { 
            return tpl.ReturnSkillPropertyAdd(_dynamicData.level);
        }
    }

	/// <summary>
	/// Stored values are in hundredths: 250 reads as 2 and -150 as -1, since the cast truncates
	/// toward zero.
	/// </summary>
	public int strength {get{return (int)(_strength * 0.01f);}}
	public int intelligence {get{return (int)(_intelligence * 0.01f);}}
	public int agility {get{return (int)(_agility * 0.01f);}}
	public int maxhealth {get{return (int)(_maxhealth * 0.01f);}}
	public int attack {get{return (int)(_attack * 0.01f);}}
	public int magic {get{return (int)(_magic * 0.01f);}}
	public int defense {get{return (int)(_defense * 0.01f);}}
	public int anti_magic {get{return (int)(_anti_magic * 0.01f);}}
	public int phy_crit {get{return (int)(_phy_crit * 0.01f);}}
	public int magic_crit {get{return (int)(_magic_crit * 0.01f);}}
	public int hpspeed {get{return (int)(_hpspeed * 0.01f);}}
	public int mpspeed {get{return (int)(_mpspeed * 0.01f);}}
	public int phy_pen {get{return (int)(_phy_pen * 0.01f);}}
	public int magic_pen {get{return (int)(_magic_pen * 0.01f);}}
	public int vampire {get{return (int)(_vampire * 0.01f);}}
	public int cure {get{return (int)(_cure * 0.01f);}}
	public int dodge {get{return (int)(_dodge * 0.01f);}}
    public int energy_cost_dec { get { return (int)(_energy_cost_dec * 0.01f); } }
    #endregion

    #region base property
    private void _ResetBaseData()
    {
        // v[0] is a property code and v[1] its value. An empty code leaves every field as it was,
        // and a code with no case is ignored.
        string[] v = skill_property_add;
        if (!string.IsNullOrEmpty(v[0]))
        {
            // Fields are not cleared before parsing, so values from an earlier dynamicData stay
            // unless the same code overwrites them.
            switch (int.Parse(v[0]))
            {
                case 5:
                    _agility = int.Parse(v[1]);
                    break;
                case 10:
                    _anti_magic = int.Parse(v[1]);
                    break;
                case 7:
                    _attack = int.Parse(v[1]);
                    break;
                case 18:
                    _cure = int.Parse(v[1]);
                    break;
                case 9:
                    _defense = int.Parse(v[1]);
                    break;

                case 19:
                    _dodge = int.Parse(v[1]);
                    break;
                case 20:
                    _energy_cost_dec = int.Parse(v[1]);
                    break;
                case 13:
                    _hpspeed = int.Parse(v[1]);
                    break;
                case 4:
                    _intelligence = int.Parse(v[1]);
                    break;
                case 8:
                    _magic = int.Parse(v[1]);
                    break;
                case 12:
                    _magic_crit = int.Parse(v[1]);
                    break;
                case 16:
                    _magic_pen = int.Parse(v[1]);
                    break;
                case 6:
                    _maxhealth = int.Parse(v[1]);
                    break;
                case 14:
                    _mpspeed = int.Parse(v[1]);
                    break;
                case 11:
                    _phy_crit = int.Parse(v[1]);
                    break;
                case 15:
                    _phy_pen = int.Parse(v[1]);
                    break;
                case 3:
                    _strength = int.Parse(v[1]);
                    break;
                case 17:
                    _vampire = int.Parse(v[1]);
                    break;
            }

                // Derived bonuses are added only when a primary attribute is nonzero, using the
                // type of the hero found by heroID.
                if (_agility != 0 || _intelligence != 0 || _strength != 0)
                {
                    HeroData heroData = HeroManager.instance.GetAllHeroByPetid(_dynamicData.heroID);

                    switch (heroData.type)
                    {
                        case Hero.Type.Agility:

                            _CalcAgility();

                            break;
                        case Hero.Type.Intelligence:

                            _CalcIntelligence();

                            break;
                        case Hero.Type.Strength:

                            _CalcStrength();

                            break;
                    }
                }
        }
    }

    private void _CalcStrength()
    {
        // Works on the hundredths values, so the scale carries through: _strength 500 adds 9000 to
        // _maxhealth, which reads as 90, that is 5 × 18. Here attack, magic and defense
        // accumulate, while anti-magic and physical crit are overwritten.
        _maxhealth += _strength * 18;
        _attack += (int)(_strength * 1 + _agility * 0.4f);
        _magic += (int)(_intelligence * 2.4f);
        _defense += _agility / 14 + _strength / 7;
        _anti_magic = (int)(_intelligence * 0.1f);
        _phy_crit = (int)(_agility * 0.4f);
    }

    private void _CalcIntelligence()
    {
        _maxhealth += _strength * 18;
        _attack += (int)(_intelligence * 1 + _agility * 0.4f);
        // Magic and physical crit are overwritten here; health, attack, defense and anti-magic
        // accumulate.
        _magic = (int)(_intelligence * 2.4f);
        _defense += _agility / 14 + _strength / 7;
        _anti_magic += (int)(_intelligence * 0.1f);
        _phy_crit = (int)(_agility * 0.4f);
    }

    private void _CalcAgility()
    {
        _maxhealth += _strength * 18;
        // Only health accumulates here; the other five are overwritten.
        _attack = (int)(_agility * 1.4f);
        _magic = (int)(_intelligence * 2.4f);
        _defense = _agility / 14 + _strength / 7;
        _anti_magic = (int)(_intelligence * 0.1f);
        _phy_crit = (int)(_agility * 0.4f);
    }
    #endregion
}

/// <summary>
/// heroID and position select the template; level selects its description and property bonus.
/// </summary>
public class SkillDynamicData
{
    public int heroID;
    public int position;
    public int level;
}
