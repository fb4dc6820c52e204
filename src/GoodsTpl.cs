using UnityEngine;

/// <summary>
/// The goods table: every item, currency, hero card, soul stone and piece of equipment.
/// </summary>
public class GoodsTpl : ScriptableObject
{
    public GoodsEntity[] tpls;
}

/// <summary>
/// One goods row. type follows ItemGoods.GoodsType; subtype holds the hero id for hero cards
/// and soul stones. An equipment row's id is also its EquipTplItem id.
/// </summary>
[System.Serializable]
public class GoodsEntity
{
    public int id;
    public string goods_name;
    public byte type;
    public int subtype;
    public int quality;             //品质，对应颜色表
    public string icon;
    public string part;             //碎片角标，非空时按碎片显示
    public string desc1;
    public int sell_price;
    public int event_id;            //非0可使用
    public int event_value;         //使用效果值，如经验
    public int enchantingExp;       //作为附魔材料提供的经验
    public int[] dungeon;           //掉落副本id
    public int[] equipments;        //可锻造成的装备
    public int forgingCost;
    public GoodsSpec[] forgingMaterials;
}

/// <summary>
/// A goods id with a count.
/// </summary>
[System.Serializable]
public class GoodsSpec
{
    public int goodsId;
    public int num;
}

/// <summary>
/// Goods types outside ItemGoods.GoodsType.
/// </summary>
public enum GoodsType
{
    Special = 8         //充值商品
}

public enum GoodsSubtype
{
    MonthCard = 1
}

public static class ItemType
{
    /// <summary>
    /// Goods used up by the system on receipt: coin, diamond, experience.
    /// </summary>
    public const byte I_AUTO_USED_SYSTEM = 5;
}
