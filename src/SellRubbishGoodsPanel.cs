using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// Lists the backpack's rubbish goods (GARBAGE) with the coins they fetch and sells them all at
/// once, one sell request per goods, as the backpack's sell panel does.
/// </summary>
public class SellRubbishGoodsPanel : Panel
{
    /// <summary>
    /// 垃圾物品列表，模板上挂 SellRubbishGoodsItem
    /// </summary>
    public PhalanxBox goodsList;

    /// <summary>
    /// 总价
    /// </summary>
    public UILabel totalPrice;

    public UIButton btnSell;
    public UIButton btnCancel;

    private List<ItemGoods> _rubbish = new List<ItemGoods>();

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnSell).onClick += _OnClickSell;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick += _OnClickCancel;
        _UpdateContent();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnSell).onClick -= _OnClickSell;
        Pool.GetComponent<UIEventListener>(btnCancel).onClick -= _OnClickCancel;
        base._Dispose();
    }

    private void _UpdateContent()
    {
        _rubbish = ItemManager.instance.GetGoodsByType(ItemGoods.GoodsType.GARBAGE);
        goodsList.Reset(_rubbish.Count, 1, _rubbish.Count);

        int total = 0;
        for (int i = 0; i < goodsList.items.Count; i++)
        {
            goodsList.items[i].GetComponent<SellRubbishGoodsItem>().ItemData = _rubbish[i];
            // The total is each goods' unit price times its count, for example 3 × 20 and 1 × 50 give 110.
            total += _rubbish[i].goodsEntity.sell_price * _rubbish[i].num;
        }
        totalPrice.text = total.ToString();
    }

    private void _OnClickSell(GameObject go)
    {
        Audio.PlayClickOk();
        foreach (ItemGoods goods in _rubbish)
        {
            Facade.Instance.SendNotification(BackPackNotes.SELL_GOODS, new int[] { goods.goodsId, goods.num });
        }
        Facade.Instance.SendNotification(ShopNotes.HIDE_RUBBISH_GOODS_PANEL);
    }

    private void _OnClickCancel(GameObject go)
    {
        Audio.PlayClickCancle();
        Facade.Instance.SendNotification(ShopNotes.HIDE_RUBBISH_GOODS_PANEL);
    }
}
