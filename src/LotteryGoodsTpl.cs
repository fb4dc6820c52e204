using UnityEngine;

/// <summary>
/// The tavern draws: coin and diamond, single and ten, and the soul box (id 10).
/// </summary>
public class LotteryGoodsTpl : ScriptableObject
{
    public LotteryGoods[] tpls;
}

[System.Serializable]
public class LotteryGoods
{
    public int Lottery_Id;
    public string Lottery_Name;
    public string Lottery_Intor;
    public byte Lottery_CostType;       //LotteryCostType
    public int Lottery_CostNum;
    public int Lottery_GoodsNum;
    public int Lottery_Cooldown;
    public string Lottery_Icon;
    /// <summary>
    /// Kept by the client from the server's lottery data.
    /// </summary>
    public int Lottery_FreeCount;
    public int Lottery_Timestamp;
    public int Lottery_LocalTime;
}

public enum LotteryCostType
{
    LCT_COIN = 1,
    LCT_DIAMOND = 5
}
