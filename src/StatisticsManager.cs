/*
 * Declares enums for limit kinds, platform channels and their numeric IDs, build version kinds and
 * tutorial step IDs.
 */
using System;
using System.Xml.Serialization;

public enum LimitType
{
    Level = 0,
    VIPLevel = 1,
    Rank = 2,
}

/// <summary>
/// Values run 0 to 11 in declaration order and differ from PlatformID, so a cast does not map
/// between them: Platform.lj is 2, PlatformID.lj is 30000000.
/// </summary>
public enum Platform
{
    zalmerio_test = 0,
    zalmerio = 1,
    lj = 2,
    lj_appstore = 3,
    lj_kuaiyong = 4,
    lj_xy = 5,
    lj_haima = 6,
    lorvara_googleplay = 7,
    lorvara_appstore = 8,
    lorvara_facebook = 9,
	ok = 10,
	uc = 11
}


public enum PlatformID
{
	zalmerio_test = 200001,
	/// <summary>
	/// Apart from zalmerio_test, each group starts at a multiple of 10000000 and counts up by store,
	/// so lj_xy is 30000000 + 3.
	/// </summary>
	zalmerio      = 10000000,
    lorvara_facebook = 20000000,
    lorvara_googleplay = 20000001,
    lorvara_appstore = 20000002,
    lj = 30000000,
    lj_appstore = 30000001,
    lj_kuaiyong = 30000002,
    lj_xy = 30000003,
    lj_haima = 30000004,
	ok = 40000000,
	uc = 40000001
}

/// <summary>
/// Members get implicit values: developer is 0 and release is 1.
/// </summary>
public enum VersionType
{
    developer,// 开发者
    release,// 发布者
}


/// <summary>
/// Step IDs run from 1001 to 1027 with 1003 skipped, and None is 9999, not 0, so
/// default(ToturialType) matches no member.
/// </summary>
public enum ToturialType
{
	Learn_fight = 1001,
	Fight_End = 1002,
	Lottery_1 = 1004,
	Lottery_2 = 1005,
	Copy_fight_entry = 1006,
	Copy_fight_energy_full = 1007,
	Set_PVP_Team = 1008,
	First_Hero_Advance = 1009,
	Learn_Skill_LevelUp = 1010,
	Learn_Equip = 1011,
	Get_New_Hero = 1012,
	Copy_fight_enery_exit = 1013,
	Copy_fight_entry_0 = 1014,
	Copy_fight_entry_1 = 1015,
	Learn_Equip_0 = 1016,
	Copy_fight_entry_2 = 1017,
	Learn_Equip_1 = 1018,
	Copy_fight_entry_3 = 1019,
	Learn_Exchange_Coin = 1020,
	First_Advance_Complete = 1021,
	Learn_Equip_1_End = 1022,
	Copy_fight_entry_end = 1023,
	Copy_fight_entry_0_end = 1024,
	Copy_fight_entry_1_end = 1025,
	Copy_fight_entry_2_end = 1026,
	Copy_fight_entry_3_end = 1027,
    None   = 9999
}
