using UnityEngine;

/// <summary>
/// Arena rank rewards, one row per rank range.
/// </summary>
public class PvPRewardTpl : ScriptableObject
{
    public RewardItem[] rewardItemList;
}

[System.Serializable]
public class RewardItem
{
    public int minRank;
    public int maxRank;
    public RewardInfo[] rewardInfo;

    [System.Serializable]
    public class RewardInfo
    {
        public int rewardItemId;
        public int rewardItemCount;
    }
}
