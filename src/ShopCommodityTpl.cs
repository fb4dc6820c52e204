/*
 * ScriptableObject asset holding shop commodity rows, each with a price, discount and quantity,
 * byte codes for shop, flag and currency, and optional extra rewards.
 */
using UnityEngine;

public class ShopCommodityTpl : ScriptableObject
{
    public ShopCommodity[] tpls;
}
[System.Serializable]
public class ShopCommodity{
    
    public enum CommidityFlag
    {
        None,   //无
        Discount,//折扣
        New,//新
        Hot,//热门
    }
    
    
    public enum ShopType
    {
        None=1,        
        Guild,         //公会商店
        Expedition,    //远征商店
        PVP,           //竞技场商店
        Recharge,      //充值商店
        Mystery       //神秘商店
    }
    
    public enum CurrencyType
    {
        Gold = 1,
        Diamond,
        GuildPoint,    //公会点商店
        ExpeditionPoint,  //远征点商店
        PVPPoint,         //竞技场点商店
        RMB
    }
	
	public int commodity_id;
	public	int type_id;
	public string commodity_name;
	
	/// <summary>
	/// These fields are stored as bytes. ShopType and CurrencyType start at 1 (Guild = 2, Mystery =
	/// 6, Gold = 1, RMB = 6), while CommidityFlag starts at 0.
	/// </summary>
	public byte shoptype;
	public byte commidity_flag;
	public byte currency_type;
	
	public int price;
	public int discount;
	public int goods_num;
	
	public bool isBuy;
	
	[System.Serializable]
	public class ExtraRewards
	{
		public int index;
		public int rewardsNum;	
	};
	
	
	public ExtraRewards[] extra_rewards;
    

}
