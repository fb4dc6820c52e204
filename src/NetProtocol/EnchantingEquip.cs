/*
 * Declares command 15537, bound with a null type argument, and the enchanting request: a hero
 * template, an equipment slot and a list of material id and count pairs.
 */
using JZWLEngine.Net.Protocol;
using JZWLEngine.Net;

namespace NetProtocol
{
    [CmdAttribute(15537, null, "装备附魔", true)]
    public class EnchantingEquipCmd : Command
    {
        public EnchantingEquipCmd() : base() { }
    }

    public class EnchantingEquipUp
    {
        public byte type;       //装备位置 0:使用者装备 2:背包装备
        public int heroTplId;
        public byte equipPos;   //装备所在位置(背包位置或者角色装备)
        public EnchantingMaterial[] materials;
    }

    public class EnchantingMaterial
    {
        public int itemId;      //材料ID
        public int itemCount;
    }
}
