/// <summary>
/// Type of a reward as the server sends it (MutualDotaData.DotaReward.type, the expedition
/// rewards). Items of type Ext_item drop one by one in battle.
/// </summary>
public enum RewardTypeEnum
{
    Gold = 1,
    Exp = 2,
    Ext_item = 3,
}
