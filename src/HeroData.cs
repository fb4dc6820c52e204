/*
 * Holds a hero template's stat tables and, once a HeroDynamicData is attached, the hero's computed
 * stats. Setting dynamicData to a different reference runs _ResetBaseData. That method computes
 * the primary attributes from the grade, star and level indices, then computes the derived stats
 * through the _Calc method that matches type. The stat properties only return these cached values,
 * so they stay as they are until dynamicData is reassigned. power, experienceForShow and
 * lvupProgress read dynamicData directly on each access.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public class HeroData : UnityEngine.ScriptableObject
{
	#region content data
	private HeroDynamicData _dynamicData;
	private int _moveDistance;
	public string name;
    public string desc;
    public int queue;
    public int birthSoulStone;
    public int baseStar;
    public Hero.Type type;

	public int tplID;
    
	public string icon;
    public string heroAtlas;
    public string faceBookHeroDes;
    public string faceBookHeroPicUrl;
    
    public List<int> needSoulStone;
    
    public int soulStoneTplID;
    
    /// <summary>
    /// The growup lists are indexed by dynamicData.starIndex in _ResetBaseData.
    /// </summary>
    public List<int> strengthGrowup;
    public List<int> intelligenceGrowup;
    public List<int> agilityGrowup;
    public List<int> strengthLevel;
    public List<int> intelligenceLevel;
    public List<int> agilityLevel;
    /// <summary>
    /// Cumulative experience thresholds indexed by levelIndex, read by experienceForShow and
    /// lvupProgress.
    /// </summary>
    public List<int> experienceLevel;
	/// <summary>
	/// The base lists are indexed by dynamicData.gradeIndex, so each needs an entry for every grade
	/// in use.
	/// </summary>
	public List<int> baseStrength;
	public List<int> baseIntelligence;
	public List<int> baseAgility;
	public List<int> baseMaxHealth;
    public List<int> baseMaxEnergy;
	public List<int> baseAttack;
	public List<int> baseMagic;
	public List<int> baseDefense;
	public List<int> baseAntiMagic;
	public List<int> basePhyCrit;
	public List<int> baseMagicCrit;
	public List<int> baseHpSpeed;
	public List<int> baseMpSpeed;
	public List<int> basePhyPen;
	public List<int> baseMagicPen;
	public List<int> baseVampire;
	public List<int> baseCure;
	public List<int> baseDodge;
    public List<int> baseEnergyCostDec;
    public List<int> baseAttackDistance;
    public List<int> baseAttackSpeed;
    public List<int> baseMoveSpeed;
    #endregion

    #region base property
    /// <summary>
    /// These start at 1 and keep that value until a dynamicData is attached. Derived stats also
    /// keep their old values when type matches no case.
    /// </summary>
    private int _strength = 1;
	private int _intelligence = 1;
	private int _agility = 1;
	private int _maxHealth = 1;
    private int _maxEnergy = 1;
	private int _attack = 1;
	private int _magic = 1;
	private int _defense = 1;
	private int _antiMagic = 1;
	private int _phyCrit = 1;
	private int _magicCrit = 1;
	private int _hpSpeed = 1;
	private int _mpSpeed = 1;
	private int _phyPen = 1;
	private int _magicPen = 1;
	private int _vampire = 1;
	private int _cure = 1;
    private int _dodge = 1;
    private int _energyCostDec = 1;
    private int _attackDistance = 1;
    private int _attackSpeed = 1;
    private int _moveSpeed = 1;
    private int _superActionDistance = 1;

    /// <summary>
    /// Raw move range; moveDistance scales it by 0.0001, so 100 becomes 0.01.
    /// </summary>
    public int baseMoveDistance = 100;
    public int baseSuperActionDistance = 400;

    public List<EquipData> equips = new List<EquipData>();
    public List<SkillData> skills = new List<SkillData>();

    #endregion

    public HeroData()
    {

    }
    /// <summary>
    /// Shared by all instances and returned by defaultHeroAtlas.
    /// </summary>
    static string _defaultHeroAtlas = "3000";

    #region
    public HeroDynamicData dynamicData
    {
        get { return _dynamicData; }
        set
        {
            // Only a different reference triggers a recompute. Reassigning the same object after
            // changing its fields does nothing, so the stats stay as they were.
            if (_dynamicData != value)
            {
                _dynamicData = value;
                _ResetBaseData();
            }
        }
    }
    #endregion
    public int power
    {
        get
        {
            int equipPower = 0;

            for (int i = 0; i < equips.Count; i++)
                equipPower += ((equips[i].dynamicData.grade * 20) * (100 + (equips[i].enchLv * 20)) / 100);

            // skillLvs needs at least four entries. Example: levels 3,2,1,0 give 6*4 = 24, plus 80
            // for the third skill. Level 10 and star 2 give (int)(65*1.5) = 97, and grade 1 adds
            // 100. With the 48 from equips above, the total is 349.
            return ((_dynamicData.skillLvs[0] + _dynamicData.skillLvs[1] + _dynamicData.skillLvs[2] + _dynamicData.skillLvs[3]) * 4) +
                ((_dynamicData.skillLvs[2] > 0) ? 80 : 0) + ((_dynamicData.skillLvs[3] > 0) ? 160 : 0) + (int)((6.5 * _dynamicData.level) * ((_dynamicData.star + 1) * 0.5)) + (_dynamicData.grade * 100) + equipPower;
        }
    }

    #region properties
    private void _ResetBaseData()
    {
        // Growth is multiplied before the integer division by 10: base 20, growup 15 and
        // levelIndex 7 give 20 + 105/10 = 30. The primary attributes must be set before the
        // switch, because each _Calc method reads them.
        _strength = baseStrength[dynamicData.gradeIndex] + strengthGrowup[dynamicData.starIndex] * dynamicData.levelIndex / 10;
        _intelligence = baseIntelligence[dynamicData.gradeIndex] + intelligenceGrowup[dynamicData.starIndex] * dynamicData.levelIndex / 10;
        _agility = baseAgility[dynamicData.gradeIndex] + agilityGrowup[dynamicData.starIndex] * dynamicData.levelIndex / 10;
        _moveDistance = baseMoveDistance;
        _superActionDistance = baseSuperActionDistance;

        // A type outside the three cases leaves every derived stat at its previous value.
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
        }
    }

    private void _CalcAgility()
    {
        // The three _Calc methods differ only in attack. Float products are truncated toward zero.
        // Example: strength 20 and agility 30 give maxHealth base + 360, and defense base + 30/14
        // + 20/7 = base + 4.
        _maxHealth = baseMaxHealth[dynamicData.gradeIndex] + strength * 18;
        _maxEnergy = baseMaxEnergy[dynamicData.gradeIndex];
        // Attack comes from agility alone, at 1.4 per point.
        _attack = (int)(baseAttack[dynamicData.gradeIndex] + agility * 1.4f);
        _magic = (int)(baseMagic[dynamicData.gradeIndex] + intelligence * 2.4f);
        _defense = baseDefense[dynamicData.gradeIndex] + agility / 14 + strength / 7;
        _antiMagic = (int)(baseAntiMagic[dynamicData.gradeIndex] + intelligence * 0.1f);
        _phyCrit = (int)(basePhyCrit[dynamicData.gradeIndex] + agility * 0.4f);
        _magicCrit = baseMagicCrit[dynamicData.gradeIndex];
        _hpSpeed = baseHpSpeed[dynamicData.gradeIndex];
        _mpSpeed = baseMpSpeed[dynamicData.gradeIndex];
        _phyPen = basePhyPen[dynamicData.gradeIndex];
        _magicPen = baseMagicPen[dynamicData.gradeIndex];
        _vampire = baseVampire[dynamicData.gradeIndex];
        _cure = baseCure[dynamicData.gradeIndex];
        _dodge = baseDodge[dynamicData.gradeIndex];
        _energyCostDec = baseEnergyCostDec[dynamicData.gradeIndex];
        _attackDistance = baseAttackDistance[dynamicData.gradeIndex];
        _attackSpeed = baseAttackSpeed[dynamicData.gradeIndex];
        _moveSpeed = baseMoveSpeed[dynamicData.gradeIndex];
    }

    private void _CalcIntelligence()
    {
        _maxHealth = baseMaxHealth[dynamicData.gradeIndex] + strength * 18;
        _maxEnergy = baseMaxEnergy[dynamicData.gradeIndex];
        // Intelligence counts fully toward attack, and agility counts at 0.4.
        _attack = (int)(baseAttack[dynamicData.gradeIndex] + intelligence * 1 + agility * 0.4f);
        _magic = (int)(baseMagic[dynamicData.gradeIndex] + intelligence * 2.4f);
        _defense = baseDefense[dynamicData.gradeIndex] + agility / 14 + strength / 7;
        _antiMagic = (int)(baseAntiMagic[dynamicData.gradeIndex] + intelligence * 0.1f);
        _phyCrit = (int)(basePhyCrit[dynamicData.gradeIndex] + agility * 0.4f);
        _magicCrit = baseMagicCrit[dynamicData.gradeIndex];
        _hpSpeed = baseHpSpeed[dynamicData.gradeIndex];
        _mpSpeed = baseMpSpeed[dynamicData.gradeIndex];
        _phyPen = basePhyPen[dynamicData.gradeIndex];
        _magicPen = baseMagicPen[dynamicData.gradeIndex];
        _vampire = baseVampire[dynamicData.gradeIndex];
        _cure = baseCure[dynamicData.gradeIndex];
        _dodge = baseDodge[dynamicData.gradeIndex];
        _energyCostDec = baseEnergyCostDec[dynamicData.gradeIndex];
        _attackDistance = baseAttackDistance[dynamicData.gradeIndex];
        _attackSpeed = baseAttackSpeed[dynamicData.gradeIndex];
        _moveSpeed = baseMoveSpeed[dynamicData.gradeIndex];
    }

    private void _CalcStrength()
    {
        _maxHealth = baseMaxHealth[dynamicData.gradeIndex] + strength * 18;
        _maxEnergy = baseMaxEnergy[dynamicData.gradeIndex];
        // Strength counts fully toward attack, and agility counts at 0.4.
        _attack = (int)(baseAttack[dynamicData.gradeIndex] + strength * 1 + agility * 0.4f);
        _magic = (int)(baseMagic[dynamicData.gradeIndex] + intelligence * 2.4f);
        _defense = baseDefense[dynamicData.gradeIndex] + agility / 14 + strength / 7;
        _antiMagic = (int)(baseAntiMagic[dynamicData.gradeIndex] + intelligence * 0.1f);
        _phyCrit = (int)(basePhyCrit[dynamicData.gradeIndex] + agility * 0.4f);
        _magicCrit = baseMagicCrit[dynamicData.gradeIndex];
        _hpSpeed = baseHpSpeed[dynamicData.gradeIndex];
        _mpSpeed = baseMpSpeed[dynamicData.gradeIndex];
        _phyPen = basePhyPen[dynamicData.gradeIndex];
        _magicPen = baseMagicPen[dynamicData.gradeIndex];
        _vampire = baseVampire[dynamicData.gradeIndex];
        _cure = baseCure[dynamicData.gradeIndex];
        _dodge = baseDodge[dynamicData.gradeIndex];
        _energyCostDec = baseEnergyCostDec[dynamicData.gradeIndex];
        _attackDistance = baseAttackDistance[dynamicData.gradeIndex];
        _attackSpeed = baseAttackSpeed[dynamicData.gradeIndex];
        _moveSpeed = baseMoveSpeed[dynamicData.gradeIndex];
    }

    public int strength { get { return _strength; } }
    public int intelligence { get { return _intelligence; } }
    public int agility { get { return _agility; } }
    public int maxHealth { get { return _maxHealth; } }
    public int maxEnergy { get { return _maxEnergy; } }
    public int attack { get { return _attack; } }
    public int magic { get { return _magic; } }
    public int defense { get { return _defense; } }
    public int antiMagic { get { return _antiMagic; } }
    public int phyCrit { get { return _phyCrit; } }
    public int magicCrit { get { return _magicCrit; } }
    public int hpSpeed { get { return _hpSpeed; } }
    public int mpSpeed { get { return _mpSpeed; } }
    public int phyPen { get { return _phyPen; } }
    public int magicPen { get { return _magicPen; } }
    public int vampire { get { return _vampire; } }
    public int cure { get { return _cure; } }
    public int dodge { get { return _dodge; } }
    public int energyCostDec { get { return _energyCostDec; } }
    public int attackDistance { get { return _attackDistance; } }
    public int attackSpeed { get { return _attackSpeed; } }
    public int moveSpeed { get { return _moveSpeed; } }
    public int superActionDistance { get { return _superActionDistance; } }

    public float moveDistance { get { return _moveDistance * 0.0001f;} }
    #endregion

    /// <summary>
    /// Experience within the current level: exp minus the cumulative threshold of the previous
    /// index. With thresholds [100, 300] and levelIndex 1, exp 180 shows 80. At index 0 the raw exp
    /// is shown.
    /// </summary>
    public int experienceForShow{get{return dynamicData.levelIndex < 1 ? dynamicData.exp : dynamicData.exp - experienceLevel[dynamicData.levelIndex - 1];}}

    /// <summary>
    /// //经验条数值
    /// </summary>
    public float lvupProgress
    { 
        get
        {
            float res = 0;
            // Without dynamicData the bar stays at 0.
            if (dynamicData != null)
            {
                // At level 1 or below, the bar is exp over the threshold at levelIndex, so
                // levelIndex must be valid here too.
                if (dynamicData.level <= 1)
                {
                    res = (float)dynamicData.exp / (float)experienceLevel[dynamicData.levelIndex];
                }
                else
                {
                    // A level at or past the threshold count shows a full bar.
                    if (dynamicData.level >= experienceLevel.Count)
                    {
                        res = 1.0f;
                    }
                    else
                    {
                        // The fraction within the band between the previous and current
                        // thresholds: thresholds 100 and 300 with exp 200 give 0.5.
                        res = (float)(dynamicData.exp - experienceLevel[dynamicData.levelIndex - 1]) / (float)(experienceLevel[dynamicData.levelIndex] - experienceLevel[dynamicData.levelIndex - 1]);
                    }
                }
            }
            return res;
        }
    }

    public string defaultHeroAtlas
    {
        get
        {
            return _defaultHeroAtlas;
        }
    }
}
