using UnityEngine;
/// <summary>
/// Lowercase values are used as protocol requests and responses; uppercase values are local UI
/// notifications.
/// </summary>
public class BackPackNotes
{
    public const string SHOW_BACKPACK = "SHOW_BACKPACK";
    public const string HIDE_BACKPACK = "HIDE_BACKPACK";

    /// <summary>
    /// 请求获取背包数据
    /// </summary>
    /// <remarks>
    /// result = ""
    /// </remarks>
    public const string GET_ITEM_INFO = "get_item_info";
    /// <summary>
    /// 响应刷新背包数据
    /// </summary>
    /// <remarks>
    /// result = JSON.ToObject<BackpackInfo>
    /// </remarks>
    public const string RE_GET_ITEM_INFO = "re_get_item_info";
    public const string EXPANSION_BACKPACK_ITEM = "expansion_backpack_item";
    public const string UPDATE_SLOT = "UPDATE_SLOT";

    /// <summary>
    /// 请求出售物品
    /// </summary>
    /// <remarks>
    /// result = { "goodsId":9913, "num":2 }
    /// </remarks>
    public const string SELL_GOODS = "sell_goods";
    /// <summary>
    /// 请求出售前确认预览
    /// </summary>
    /// <remarks>
    /// result =  9913
    /// </remarks>
    public const string PRE_SELL_GOODS = "pre_sell_goods";

    /// <summary>
    /// 关闭出售面板
    /// </summary>
    public const string CLOSE_SELL_GOODS_PANEL = "CLOSE_SELL_GOODS_PANEL";

    /// <summary>
    /// 响应出售物成功
    /// </summary>
    /// <remarks>
    /// result = ""
    /// </remarks>
    public const string SELL_GOODS_SUCCESS = "SELL_GOODS_SUCCESS";

    /// <summary>
    /// 请求背包内容改变
    /// </summary>
    public const string BACKPACK_CHANGE = "backpack_change";
    /// <summary>
    /// 响应背包内容改变
    /// </summary>
    public const string RE_BACKPACK_CHANGE = "re_backpack_change";

    /// <summary>
    /// 请求整理背包
    /// </summary>
    public const string ARRANGE_BACKPACK = "arrange_backpack";
    /// <summary>
    /// 响应整理背包
    /// </summary>
    public const string RE_ARRANGE_BACKPACK = "re_arrange_backpack";

    /// <summary>
    /// 请求使用物品
    /// </summary>
    /// <remarks>
    /// result = { "heroId":"10003", "goodsId":9913, "num":1 }
    /// </remarks>
    public const string USE_GOODS = "use_goods";

    /// <summary>
    /// The notification body is an object array of the hero id string followed by the ItemGoods to
    /// use.
    /// </summary>
    public const string BACKPACK_SHOW_USE_PANEL = "BACKPACK_SHOW_USE_PANEL";

    /// <summary>
    /// 请求装备物品
    /// </summary>
    /// <remarks>
    /// result = { "heroId":"10003", "goodsId":9913 }
    /// </remarks>
    public const string EQUIPMENT_GOODS = "equipment_goods";
    /// <summary>
    /// 响应装备物品
    /// </summary>
    /// <remarks>
    /// result = ""
    /// </remarks>
    public const string RE_EQUIPMENT_GOODS = "re_equipment_goods";

    /// <summary>
    /// 请求卸载装备
    /// </summary>
    /// <remarks>
    /// result = { "heroId":"10003", "grid":1 }
    /// </remarks>
    public const string UNLOAD_EQUIPMENT = "unload_equipment";
    /// <summary>
    /// 响应卸载装备
    /// </summary>
    /// <remarks>
    /// result = ""
    /// </remarks>
    public const string RE_UNLOAD_EQUIPMENT = "re_unload_equipment";



    /// <summary>
    /// Sent by BackPackProxy whenever ItemManager raises UPDATE_BACKPACK.
    /// </summary>
    public const string BACKPACK_UPDATE = "BACKPACK_UPDATE";
    public const string BACKPACK_SLOT_UPDATE = "BACKPACK_SLOT_UPDATE";
    /// <summary>
    /// 背包内某一栏被点击后
    /// </summary>
    public const string BACKPACK_CLICKED_SLOT = "BACKPACK_CLICKED_SLOT";
    /// <summary>
    /// 显示物品详情预览界面
    /// </summary>
    public const string BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL = "BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL";
    /// <summary>
    /// 隐藏物品详情预览界面
    /// </summary>
    public const string BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL = "BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL";
    /// <summary>
    /// 显示物品详情界面
    /// </summary>
    public const string BACKPACK_SHOW_GOODS_DETAILS_PANEL = "BACKPACK_SHOW_GOODS_DETAILS_PANEL";
    /// <summary>
    /// Closes the goods tips panel and clears the mediator's reference to it.
    /// </summary>
    public const string BACKPACK_HIDE_GOODS_TIPS_PANEL = "BACKPACK_HIDE_GOODS_TIPS_PANEL";

    public const string BACKPACK_SHOW_CHOSE_HERO_PANEL = "BACKPACK_SHOW_CHOSE_HERO_PANEL";
    public const string BACKPACK_HIDE_CHOSE_HERO_PANEL = "BACKPACK_HIDE_CHOSE_HERO_PANEL";

    public const string JUMP_TO_STRENGTH = "JUMP_TO_STRENGTH";
    /// <summary>
    /// The notification body is the goods id, passed as an int.
    /// </summary>
    public const string SHOW_GOODS_FROM_PANEL = "SHOW_GOODS_FROM_PANEL";
}
