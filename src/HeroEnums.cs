/// <summary>
/// 英雄的属性类型
/// </summary>
public enum HeroProperty
{
    /// <summary>
    /// Values run from 0 to 28 with no gaps, so they can index an array of 29 stats.
    /// </summary>
    Strength        = 0,    // 力量
    Agility         = 1,    // 敏捷
    Intelligence    = 2,    // 智力
    Attack          = 3,    // 攻击力
    Defense         = 4,    // 防御
    Magic           = 5,    // 魔法强度
    AntiMagic       = 6,    // 魔法抗性
    Cure            = 7,    // 治疗加成
    HitRate         = 8,    // 命中
    MaxHealth       = 9,    // 生命值
    PhyCrit         = 10,   // 物理暴击百分比
    AttackSpeed     = 11,   // 攻击速度                
    MoveSpeed       = 12,   // 移动
    /// <summary>
    /// Rate members are percentage bonuses to a base stat, for example AttackSpeedRate applies to
    /// AttackSpeed.
    /// </summary>
    AttackSpeedRate = 13,   // 攻击速度百分比加成
    MoveSpeedRate   = 14,   // 移动加成
    Vampire         = 15,   // 吸血
    MagicCrit       = 16,   // 魔法暴击
    HealthSpeed     = 17,   // 生命恢复速度
    EnergySpeed     = 18,   // 能量恢复速度
    PhyPen          = 19,   // 物理穿透
    MagicPen        = 20,   // 魔法穿透
    Dodge           = 21,   // 闪避
    MaxHealthRate   = 22,   // 生命值百分比加成
    CureRate        = 23,   // 治疗百分比加成
    StrengthRate    = 24,   // 力量百分比加成
    AgilityRate     = 25,   // 敏捷百分比加成
    IntelligenceRate = 26,  // 智力百分比加成
    Energy          = 27,    // 怒气值
    DodgeRate       = 28,   // 闪避百分比加成
}

/// <summary>
/// Values start at 1, so the default zero matches neither colour.
/// </summary>
public enum HeroBgType
{
    Green = 1,
    Red = 2,
}

public enum HeroAnimation
{
    /// <summary>
    /// None is -1 so that zero stays Idle, the default animation.
    /// </summary>
    None = -1,//无，非动作
    Idle = 0,
    Attack = 1,
    Behit = 2,
    Death = 3,
    Walk = 4,
    Spell1 = 5,
    Spell2 = 6,
    Spell3 = 7,
    Victory = 8,
    Revive = 9,
    Spell3_super_1 = 10,
    Spell3_super_2 = 11,
}
