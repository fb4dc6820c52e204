/*
 * Represents one backpack entry on the client, built from a server GoodsArray by PackagingGoods.
 * That method copies the id and count and takes the type and usability from ItemManager's goods
 * entity.
 */
using UnityEngine;
using NetProtocol;

public class ItemGoods
{
    /// <summary>
    /// ALL is 0 and so is the enum's default, which means a goodsType that is never set reads as
    /// ALL.
    /// </summary>
    public enum GoodsType
    {
        /// <summary>
        /// 显示全部物品
        /// </summary>
        ALL = 0,
        /// <summary>
        /// 材料
        /// </summary>
        MATERIALS = 1,
        /// <summary>
        /// 可使用的物品
        /// </summary>
        CONSUMABLE = 2,
        /// <summary>
        /// 碎片
        /// </summary>
        CHIPS = 3,
        GARBAGE = 4, NON_GOODS = 5,
        HERO = 6,
        EQUIPMENTS = 7
    }
    /// <summary>
    /// 物品表
    /// </summary>
    public int goodsId;
    /// <summary>
    /// 物品当前数量
    /// </summary>
    public ushort num;
    public GoodsEntity goodsEntity;
    /// <summary>
    /// 此物品是否可用
    /// </summary>
    public bool canUse = false;
    public GoodsType goodsType;

    public ItemGoods()
    {
    }
    public void PackagingGoods(GoodsArray goods)
    {
        goodsId = goods.goodsId;
        num = goods.goodsNum;
        goodsEntity = ItemManager.instance.GetGoodsEntity(goodsId);
        if (goodsEntity != null)
        {
            // The item is usable exactly when its entity has a nonzero event_id.
            canUse = goodsEntity.event_id != 0 ? true : false;
            goodsType = (GoodsType)goodsEntity.type;
        }else
        {
            // Without an entity, canUse and goodsType keep their earlier values, which are false
            // and ALL on a new instance.
            JZLog.Log("itemGoods里商品为空" + goodsId);
        }
        
    }
}
