using UnityEngine;

/// <summary>
/// Goods shown as rewards of each activity chapter, found by the chapter's name.
/// </summary>
public class ActivityReward : ScriptableObject
{
    public ActivityRewardItem[] tpls;
}

[System.Serializable]
public class ActivityRewardItem
{
    public string name;
    public string reward;       //物品id列表，如"[71,77]"
}
