/// <summary>
/// This is internal, so only this assembly can use it.
/// </summary>
internal enum ServerMode
{
    DEVELOPMENT = 0,        // 开发模式
    ARRAIGNED   = 1,        // 认证模式
    RELEASE     = 2         // 发布模式
}

/// <summary>
/// The type is a byte, so values must fit 0-255, and zero matches no client.
/// </summary>
public enum ClientType : byte
{
    ANDROID = 1,
    IPHONE = 2,
    PC = 3,
    WEB_PLAYER = 4
}

/// <summary>
/// Values start at 1, so the default zero is no difficulty.
/// </summary>
public enum DifficultyLevel
{
    Easy = 1,   // 简单
    Normal = 2,   // 普通
    Hard = 3,   // 难
}

// 游戏活动类型
public enum DotaType
{
    None = 0,   // 空
    Normal = 1,   // 普通地图
    Elite = 2,   // 精英地图
    Caverns = 3,   // 洞穴
    Practice = 4,   // 试练场
    Expedition = 5,   // 远征
    GuildDota = 6,   // 公会战
    PVP = 7,   // PVP
    Activity = 8,   // 活动
    Replay = 9,   // Replay
    /// <summary>
    /// Tutorial is 99, set apart from the numbered map types 0-9.
    /// </summary>
    Toturial = 99,  // 新手指导
}

public enum FloatTextType
{
    AddHealth         = 0,        // 加血
    DecHealth         = 1,        // 我受伤
    DecOppHealth      = 2,        // 对手受伤
    Crit              = 3,        // 暴击
    OppCrit           = 4,        // 对手暴击            
    Energy            = 5,        // 怒气
    Good              = 6,        // 榜上有名
    Bad               = 7,        // 很疼啊亲
    Gold              = 8,        // 金币
    DesHealthByMagic  = 9,       // 技能伤害
    DesOppHealthByMagic = 10,     
    CritByMagic       = 11,
    OppCritByMagic    = 12,
};

public enum ServerState
{
    Close = 0,  // 关闭
    /// <summary>
    /// Waiting and Maintain are separate values and must be checked separately.
    /// </summary>
    Waiting = 1,  // 维护中
    Normal = 2,  // 畅通
    Busy = 3,  // 繁忙
    Maintain = 4,  // 维护
}
