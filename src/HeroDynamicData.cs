/*
 * Per-hero saved and runtime state: template ID, grade, star, level, owner, experience, skill
 * levels, per-slot equipment grades and enchant experience, plus battle bonus data.
 * BuildEquipDynamicData turns the two six-slot equipment arrays into one EquipDynamicData per
 * slot, tied to the given HeroData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
[Serializable]
public class HeroDynamicData
{
    [Serializable]
    public class AddDotaData
    {
        public int addAttack;
        public int addMagic;
        public int addDefense;
        public int addAntiMagic;
        public int addMaxHealth;
        public int addAttackSpeed;
    }
    [Serializable]
    public class ChangeDotaData
    {
        public int energy;
    }
    public class OtherDotaData
    {
        public int hp = -1;
        public int maxHp = -1;
        public int mp;
        public int hurtOther;
        public int teamID;
    }

    private OtherDotaData _other;
    public OtherDotaData other
    {
        get
        {
            return _other;
        }
        set
        {
            _other = value;
        }
    }
    /// <summary>
    /// NonSerialized, so this scene-level ID is not written out along with the rest of the object.
    /// </summary>
    [NonSerialized]
    public short id;//对当前场景已存在英雄的唯一编号 运行时 为场景英雄生成
    public bool isBoss;

    public int tplID = 2001;//英雄的最终资源文件，客户端需要负责根据级别--star--grade->等找到相关的最终tpl
    public int grade = 1;//品阶，和资质，作用在英雄的基础Hero文件内 
    public int star = 1;//星级，作用在英雄的模型文件内 
    public int level = 1;//英雄的等级，作用 作用在英雄的模型文件内 在HeroData中存储着各个等级的升级数据
    private long _ownerID;//该英雄属于谁的(自己 or 玩家ID)
    public long ownerID
    {
        get
        {
            return _ownerID;
        }
        set
        {
            _ownerID = value;
        }
    }

    private int _exp;
    public int exp
    {
        get
        {
            return _exp;
        }
        set
        {
            _exp = value;
        }
    }

    // 0减到1
    public int gradeIndex{ get { return Mathf.Clamp(grade - 1, 0, 9); } }

    // 1减到1
    public int starIndex { get { return Mathf.Clamp(star - 1, 0, 4); } }

    // 1减到1
    public int levelIndex { get { return Mathf.Clamp(level - 1, 0, 79); } }

    //技能部分
    public int[] skillLvs=new int[]{1,1,1,1};//各个等级。如果为0说明未学习过
    //装备部分

    /// <summary>
    /// 人物当前的加成属性
    /// </summary>
    [NonSerialized]
    public int[] equipGrades = new int[6];//装备的品阶
    /// <summary>
    /// equipGrades and equipEnchs are parallel arrays, where slot i in both describes the equipment
    /// at position i+1; both are NonSerialized and start as six zeros.
    /// </summary>
    [NonSerialized]
    public int[] equipEnchs = new int[6];//装备的强化经验
    /// <summary>
    /// Created along with each instance, so both are non-null unless they are reassigned.
    /// </summary>
    public AddDotaData addData=new AddDotaData();
    public ChangeDotaData changeProperty=new ChangeDotaData();
    /// <summary>
    /// 根据装备的grade enchLv 位置生成装备的动态数据
    /// </summary>
    public List<EquipDynamicData> BuildEquipDynamicData(HeroData heroData)
    {
        List<EquipDynamicData> tpls = new List<EquipDynamicData>();
        // The loop runs over equipGrades.Length and reads equipEnchs at the same index, so
        // equipEnchs must be at least as long.
        for (int i = 0; i < equipGrades.Length; i++)
        {
            // With equipGrades {1, 0, ...}, the first entry gets position 1 and grade 1, and the
            // second gets position 2 and grade 0, which still maps to gradeIndex 0.
            tpls.Add(new EquipDynamicData() { hero=heroData, position = i + 1, grade = equipGrades[i], enchantExp = equipEnchs[i] });
        }
        return tpls;
    }
}
