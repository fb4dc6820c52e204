/*
 * Shows one shop slot. TipInfo looks up the commodity and its goods entry, fills in the art and
 * text, and works out the price once. _HasEnough compares that stored price with the player's
 * current balance in the slot's currency: it colours the price when the tip opens and gates the
 * purchase on each click. Buying and closing are both sent as facade notifications rather than
 * handled here.
 */
using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using NetProtocol;

/// <summary>
/// Details of one shop slot with its price; Buy buys the slot once. The mediator closes the tip when
/// the purchase completes.
/// </summary>
public class ShopCommodityTip : Panel
{
    public UISprite icon;
    public UISprite border;
    public UISprite partSprite;
    public UILabel goodsName;
    public UILabel goodsDesc;
    public UILabel goodsNum;
    public UILabel price;
    public UISprite currencyIcon;

    public UIButton btnBuy;
    public UIButton btnClose;

    /// <summary>
    /// Kept for its commodityId when buying. _commodity and _price are derived from it in TipInfo,
    /// and both handlers assume TipInfo has already run.
    /// </summary>
    private ShopCommodityItem _item;
    private ShopCommodity _commodity;
    private int _price;

    #region 初始化／销毁

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnBuy).onClick += _OnClickBuy;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickClose;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnBuy).onClick -= _OnClickBuy;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickClose;
        base._Dispose();
    }

    #endregion

    #region 业务逻辑

    /// <summary>
    /// Order matters: _commodity must be set before the goods and currency lookups, and _price
    /// before _HasEnough.
    /// </summary>
    public void TipInfo(ShopCommodityItem item)
    {
        _item = item;
        _commodity = ShopGoodsManager.instance.GetCommodityById(item.commodityId);
        GoodsEntity goods = ItemManager.instance.GetGoodsEntity(_commodity.type_id);

        goodsName.text = _commodity.commodity_name;
        goodsDesc.text = goods.desc1;
        // A single item shows no count; a count of 3 shows x3.
        goodsNum.text = item.count > 1 ? "x" + item.count : string.Empty;
        // partSprite is set after either branch, so goods with no part clear it.
        if (!string.IsNullOrEmpty(goods.part))
        {
            UIUtil.SetChipSprite(icon, border, goods.icon, goods.quality);
        }
        else
        {
            icon.type = UISprite.Type.Sliced;
            icon.spriteName = goods.icon;
            border.spriteName = "BG01";
            border.color = ItemManager.instance.GetEquipColor(goods.quality);
        }
        partSprite.spriteName = goods.part;

        // The price is worked out as in CommodityItem: a discount mark (flag 1) takes discount as a
        // percentage of the cost.
        _price = item.cost;
        if (_commodity.commidity_flag == (byte)ShopCommodity.CommidityFlag.Discount)
        {
            // The result is cut down to a whole number: cost 99 at discount 75 gives 74.25, shown
            // as 74.
            _price = (int)(_price * (_commodity.discount / 100f));
        }
        // The colour reflects balances at the moment the tip opens; the buy click checks again.
        price.text = _HasEnough() ? _price.ToString() : "[FF0000]" + _price + "[-]";
        currencyIcon.spriteName = _CurrencySprite();
    }

    /// <summary>
    /// Sprite names are used as they stand; an unknown currency shows no icon.
    /// </summary>
    private string _CurrencySprite()
    {
        switch ((ShopCommodity.CurrencyType)_commodity.currency_type)
        {
            case ShopCommodity.CurrencyType.Gold: return "goldicon";
            case ShopCommodity.CurrencyType.Diamond: return "Diamond_Single";
            case ShopCommodity.CurrencyType.GuildPoint: return "1081";
            case ShopCommodity.CurrencyType.ExpeditionPoint: return "80";
            case ShopCommodity.CurrencyType.PVPPoint: return "Point";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// Whether the player holds the price in the slot's currency; an unknown currency is left to the
    /// server.
    /// </summary>
    private bool _HasEnough()
    {
        switch ((ShopCommodity.CurrencyType)_commodity.currency_type)
        {
            case ShopCommodity.CurrencyType.Gold: return PlayerManager.me.playerCoin >= _price;
            case ShopCommodity.CurrencyType.Diamond: return PlayerManager.me.playerDiamond >= _price;
            case ShopCommodity.CurrencyType.GuildPoint: return PlayerManager.me.playerContribute >= _price;
            case ShopCommodity.CurrencyType.ExpeditionPoint: return PlayerManager.me.playerExpeditionPoints >= _price;
            case ShopCommodity.CurrencyType.PVPPoint: return PlayerManager.me.playerPVPPoints >= _price;
            default: return true;
        }
    }

    #endregion

    #region 事件监听

    /// <summary>
    /// Short of coins or diamonds the player is offered the way to get them; short of points the
    /// price stays red and nothing is sent.
    /// </summary>
    private void _OnClickBuy(GameObject go)
    {
        Audio.PlayClickOk();
        // Checked again at click time, because the balance may have changed since the tip opened.
        if (!_HasEnough())
        {
            if (_commodity.currency_type == (byte)ShopCommodity.CurrencyType.Diamond)
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough();
            }
            else if (_commodity.currency_type == (byte)ShopCommodity.CurrencyType.Gold)
            {
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowMoneyNotEnough();
            }
            // Returns on every shortfall, so no purchase is sent whatever the currency.
            return;
        }
        // Always asks for one unit, whatever count the slot displays.
        Facade.Instance.SendNotification(ShopNotes.BUY_COMMODITY, new Dictionary<string, int>
        {
            { "commodityId", _item.commodityId },
            { "commodityNum", 1 },
        });
    }

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        // The close button and the mask both close through this notification instead of
        // ToClosePanel.
        Facade.Instance.SendNotification(ShopNotes.HIDE_SHOP_GOODS_TIPS_PANEL);
    }

    #endregion
}
