/*
 * Declares the inventory and equipment messages. Each Command subclass here has an empty
 * constructor and a CmdAttribute that binds a numeric command id to a data class, or to null. The
 * plain classes beside them are field-only payloads with no logic or shared state. A command and
 * its payload are linked only through the attribute's type argument. The same kind of value often
 * appears at different widths: a goods id is an int in GoodsArray and SellGoods but a long in
 * Goods and SellGoodsLst. Values moved between these classes may need converting.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    /// <summary>
    /// Id 15532 is bound with a null type argument, so the attribute ties no payload class to it;
    /// ArrangeBackPack, with its single type byte, only sits beside it.
    /// </summary>
    [CmdAttribute(15532, null, "整理背包", true)]
    public class ArrangeBackPackCmd : Command
    {
        public ArrangeBackPackCmd() : base() { }
    }

    public class ArrangeBackPack
    {
        public byte type;
    }
    
    /// <summary>
    /// Id 15140 is bound to BackPackChange, which has the same goods-array shape as ItemData under
    /// id 15510. Unlike most commands here, this class is not public.
    /// </summary>
    [CmdAttribute(15140, typeof(BackPackChange), "背包被更改", true)]
    class BackPackChangeCmd : Command
    {
        public BackPackChangeCmd()
            : base() { }
    }

    public class BackPackChange
    {
        /// <summary>
        /// Each entry pairs an int goods id with a ushort count, so one entry's count runs from 0
        /// to 65535.
        /// </summary>
        public GoodsArray[] goodsArray; 
    }

    /// <summary>
    /// 装备物品
    /// </summary>
    [CmdAttribute(15530, null, "装备物品", true)]
    public class EquipmentCmd : Command
    {
        public EquipmentCmd() : base() { }
    }

    /// <summary>
    /// OnEquipment has the same six fields as EquipmentData plus friendId. Its ids and types are
    /// long, while its two locations are short.
    /// </summary>
    public class OnEquipment
    {
        public long originallyId;
        public long originallyType;
        public short backpackLocation;
        public long newId;
        public long newType;
        public short equipmentLocation;
        public long friendId;
    }

    /// <summary>
    /// Object and location are single bytes here (0 to 255), narrower than the short locations in
    /// OnEquipment.
    /// </summary>
    public class Equipment
    {
        public long equipmentId;
        public byte equipmentObject;
        public byte equipmentLocation;

    }

    /// <summary>
    /// Id 15535 is bound to EquipmentStrengthenRsult, whose only field is a result byte.
    /// </summary>
    [CmdAttribute(15535, typeof(EquipmentStrengthenRsult), "装备强化", true)]
    public class EquipmentStrengthenCmd : Command
    {
        public EquipmentStrengthenCmd() : base() { }
    }

    /// <summary>
    /// The strengthen, crit and crazy counts are bytes, each limited to 0 to 255.
    /// </summary>
    public class EquipmentStrengthenComplete
    {
        public long id;
        public byte strengthenNum;
        public byte critNum;
        public byte crazyNum;
    }

    public class EquipmentStrengthenRsult
    {
        public byte result;
    }

    /// <summary>
    /// By its attribute this class is command 15534, bound to EquipmentForgingRsult; id 15536 with
    /// WearEquipResult is on the next command class.
    /// </summary>
    [CmdAttribute(15534, typeof(EquipmentForgingRsult), "装备锻造", true)]
    public class WearEquipCmd : Command
    {
        public WearEquipCmd() : base() { }
    }

    public class EquipmentForgingComplete
    {
        public int id;
    }

    public class EquipmentForgingRsult
    {
        public byte result;
    }


    /// <summary>
    /// By its attribute this class is command 15536, bound to WearEquipResult.
    /// </summary>
    [CmdAttribute(15536, typeof(WearEquipResult), "穿戴装备", true)]
    public class EquipmentForgingCmd : Command
    {
        public EquipmentForgingCmd() : base() { }
    }

    /// <summary>
    /// Holds an int id and a byte position, unlike the long ids used by the equip and unload
    /// payloads.
    /// </summary>
    public class WearEquipmentUp
    {
        public int id;
        public byte pos;
    }

    public class WearEquipResult
    {
        public byte result;
    }


    public class OpenLattice
    {
        public byte goodsType;
        public short openLocation;
    }

          /// <summary>
          /// Id 15510 is bound to ItemData, which has the same single goods-array field as
          /// BackPackChange.
          /// </summary>
          [CmdAttribute(15510, typeof(ItemData), "拉取玩家物品", true)]
    public class GetItemInfoCmd : Command
    {
        public GetItemInfoCmd() : base() { }
    }

    public class ItemData
    {
        public GoodsArray[] goodsArray;
    }

    public class GoodsArray
    {
        public int goodsId;
        public ushort goodsNum;
    }

    public class GoodsProperty
    {
        public byte propertyId;
        public long propertyValue;
    }

    /// <summary>
    /// All three fields are short, so each holds only -32768 to 32767.
    /// </summary>
    public class SuccinctArray
    {
        public short property;
        public short starLevel;
        public short propertyValue;
    }

    /// <summary>
    /// Here location is an int, wider than the short backpack locations in the equip and unload
    /// classes.
    /// </summary>
    public class Goods
    {
        public long id;
        public long goodsId;
        public int location;
    }

    public class GetOtherInfoEntity
    {
        public long playerId;
    }

    /// <summary>
    /// 售卖物品
    /// </summary>
    [CmdAttribute(15522, typeof(SellResult), "售卖物品", true)]
    class SellGoodsCmd : Command
    {
        public SellGoodsCmd()
            : base() { }
    }

    public class SellResult
    {
        public int sellMoney;
    }

    /// <summary>
    /// SellGoodsLst names goods by a long id and a long type. SellGoods uses an int id with a short
    /// count. Both sit beside command 15522, which is bound to SellResult.
    /// </summary>
    public class SellGoodsLst
    {
        public long goodsId;
        public long goodsType;
    }

    public class SellGoods
    {
        public int goodsId;
        public short num;
    }



    /// <summary>
    /// 卸下装备
    /// </summary>
    [CmdAttribute(15531, null, "卸下装备", true)]
    public class UnLoadEquipmentCmd : Command
    {
        public UnLoadEquipmentCmd() : base() { }
    }

    /// <summary>
    /// Carries both the backpack slot the item goes to and the slot it left, plus a long friendId
    /// as in OnEquipment.
    /// </summary>
    public class OnUnloadEquipment
    {
        public long id;
        public long type;
        public short backpackLocation;
        public short originallyLocation;
        public long friendId;
    }

    public class UnloadEquipment
    {
        public long id;
        public short backpackLocation;
    }

    /// <summary>
    /// 更新装备
    /// </summary>
    [CmdAttribute(15529, typeof(EquipmentData), "更新装备", true)]
    public class UpdateEquipmentCmd : Command
    {
        public UpdateEquipmentCmd() : base() { }
    }

    public class EquipmentData
    {
        public long originallyId;
        public long originallyType;
        public short backpackLocation;
        public long newId;
        public long newType;
        public short equipmentLocation;
    }

    /// <summary>
    /// Id 15550 is bound to UseGoods (int goods id, short count). RequestUseGoods adds a hero id
    /// and names its count useNum.
    /// </summary>
    [CmdAttribute(15550, typeof(UseGoods),"使用物品",true)]
    public class UseGoodsCmd : Command
    {
        public UseGoodsCmd() : base() { }
    }
    public class UseGoods
    {
         public    int goodsId;
         public   short num;

    }
    public class RequestUseGoods
    {
        public int heroId;
        public int goodsId;
        public short useNum;
    }
}
