using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

/// <summary>
/// The diamond shop: the Recharge shop's packs as DiamondItem slots. Opening it asks the server for
/// the list; the mediator calls UpdatePanel when it arrives.
/// </summary>
public class ShopBuyDiamondPanel : Panel
{
    /// <summary>
    /// 充值格子，模板上挂 DiamondItem
    /// </summary>
    public PhalanxBox diamonds;
    public int columns = 2;

    public UIButton btnClose;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        Facade.Instance.SendNotification(ShopNotes.REGET_SHOP_COMMODITY_DATA, (byte)ShopCommodity.ShopType.Recharge);
        UpdatePanel();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        base._Dispose();
    }

    /// <summary>
    /// Redraws the packs from ShopGoodsManager's Recharge list; empty until it arrives.
    /// </summary>
    public void UpdatePanel()
    {
        List<ShopCommodityItem> list = ShopGoodsManager.instance.GetShopGoodsList(ShopCommodity.ShopType.Recharge);
        int count = list == null ? 0 : list.Count;
        diamonds.Reset((count + columns - 1) / columns, columns, count);
        for (int i = 0; i < diamonds.items.Count; i++)
        {
            diamonds.items[i].GetComponent<DiamondItem>().ItemData = list[i];
        }
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(ShopNotes.HIDE_DIAMONDSHOP);
    }
}
