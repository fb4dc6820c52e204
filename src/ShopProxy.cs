/*
 * PureMVC proxy that sends shop requests to the server and turns server replies and manager events
 * into notifications and hints. OnRegister attaches the protocol and event handlers, and OnRemove
 * detaches the same set. CoinExchangeDownList collects each successful coin exchange reply;
 * CoinExchangePanel draws it, and it is cleared when that panel dispatches
 * CLOSE_COIN_EXCHANGE_PANEL.
 */
using UnityEngine;
using PureMVC.Patterns;
using System.Collections.Generic;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

public class ShopProxy : Proxy {

    // Proxy name
    public new static string NAME = "ShopProxy";

    /// <summary>
    /// Within this class it grows by one entry per successful coin exchange and is emptied only by
    /// _CloseCoinExchangePanel.
    /// </summary>
    public List<Coin_exchangeDown> CoinExchangeDownList = new List<Coin_exchangeDown>();

    public ShopProxy()
        : base(NAME) {
    }

    #region PureMVC Methods
    public override void OnRegister() {
        ProtocolManager.AddListener<PtAction<BuyShopCommodityResult>>((ushort)PackageType.BUY_SHOP_COMMODITY, _OnBuyComplete);
        ProtocolManager.AddListener<PtAction<Coin_exchangeDown>>((ushort)PackageType.COIN_EXCHANGE, _OnCoinExchangeComplete);
        ProtocolManager.AddListener((ushort)PackageType.PHY_STRENGTH_EXCHANGE, _OnPhyStrengthExchangeComplete);

        // 刷新商品列表
        ProtocolManager.AddListener((ushort)PackageType.REFRESH_SHOP_COMMODITY, _OnRefreshCommodity);

        EventManager.AddListener<System.Action>(ShopGoodsManager.instance, ShopNotes.UPDATE_SHOP, _OnUpdateShopCommodity);
        EventManager.AddListener<System.Action>(ShopGoodsManager.instance, "UPDATE_DIAMONDSHOP", _OnUpdateDiamondShop);
        EventManager.AddListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnUpdatePlayerDate);

        EventManager.AddListener<System.Action>(ShopGoodsManager.instance, ShopGoodsManager.CLOSE_COIN_EXCHANGE_PANEL, _CloseCoinExchangePanel);
    }

    private void _CloseCoinExchangePanel() {
        CoinExchangeDownList.Clear();
    }


    /// <summary>
    /// Relays each player update as both UPDATE_SHOP and UPDATE_EXCHANGE notifications.
    /// </summary>
    private void _OnUpdatePlayerDate()
    {
        SendNotification(ShopNotes.UPDATE_SHOP);
        SendNotification("UPDATE_EXCHANGE");
    }

    /// <summary>
    /// args[0] is the result code; any nonzero code shows the not-enough-points notice, and success
    /// shows nothing here.
    /// </summary>
    private void _OnRefreshCommodity(params object[] args) {

        JZLog.Log("刷新");

        int result = (int)args[0];
        if (result != 0) {
            GameObject message = Pool.Get("GUI_Notify", Scene.Instance.uiLayer2D);
            Notify notify = message.GetComponent<Notify>();

            notify.SetNotify(OTManager.Get("shop_point_not_enough_refresh"));
        }
    }

    private void _OnUpdateDiamondShop() {
        SendNotification("UPDATE_DIAMONDSHOP");
    }

    private void _OnUpdateShopCommodity() {
        SendNotification(ShopNotes.UPDATE_SHOP);
    }

    /// <summary>
    /// Must detach exactly what OnRegister attached, with the same keys and delegates.
    /// </summary>
    public override void OnRemove() {
        ProtocolManager.RemoveListener<PtAction<BuyShopCommodityResult>>((ushort)PackageType.BUY_SHOP_COMMODITY, _OnBuyComplete);
        ProtocolManager.RemoveListener<PtAction<Coin_exchangeDown>>((ushort)PackageType.COIN_EXCHANGE, _OnCoinExchangeComplete);
        ProtocolManager.RemoveListener((ushort)PackageType.PHY_STRENGTH_EXCHANGE, _OnPhyStrengthExchangeComplete);
        ProtocolManager.RemoveListener((ushort)PackageType.REFRESH_SHOP_COMMODITY, _OnRefreshCommodity);

        EventManager.RemoveListener<System.Action>(ShopGoodsManager.instance, ShopNotes.UPDATE_SHOP, _OnUpdateShopCommodity);
        EventManager.RemoveListener<System.Action>(ShopGoodsManager.instance, "UPDATE_DIAMONDSHOP", _OnUpdateDiamondShop);
        EventManager.RemoveListener<System.Action>(PlayerManager.instance, PlayerManager.UPDATE_PLAYER, _OnUpdatePlayerDate);
        EventManager.RemoveListener<System.Action>(ShopGoodsManager.instance, ShopGoodsManager.CLOSE_COIN_EXCHANGE_PANEL, _CloseCoinExchangePanel);
    }

    #endregion  // PureMVC Methods

    #region 商城购买商品
    /// <summary>
    /// The server's answer arrives in _OnBuyComplete.
    /// </summary>
    public void BuyCommodity(long commodityId, short commodityNum) {
        BuyShopCommodity request = new BuyShopCommodity();
        request.commodityId = commodityId;
        request.commodityNum = commodityNum;
        ProtocolManager.instance.SendMessage((ushort)PackageType.BUY_SHOP_COMMODITY, request);
    }

    #endregion  // 商城购买商品

    #region 重新获得商品列表
    public void RegetShopCommodityData(byte shoptype) {
        ProtocolManager.instance.SendMessage((ushort)PackageType.GET_SHOP_COMMODITY, new RequestShopCommodityList
        {
            shopType = shoptype,
        });
    }

    #endregion  // 重新获得商品列表

    #region 刷新商品列表
    /// <summary>
    /// Unlike RegetShopCommodityData, it uses the REFRESH_SHOP_COMMODITY package, whose reply goes
    /// to _OnRefreshCommodity.
    /// </summary>
    public void RefreshShopCommodityData(byte shoptype) {
        JZLog.Log("Refresh Shop Commoidty Data");
        ProtocolManager.instance.SendMessage((ushort)PackageType.REFRESH_SHOP_COMMODITY, new RequestShopCommodityList
        {
            shopType = shoptype,
        });
    }
    #endregion  // 刷新商品列表

    #region 购买商品
    /// <summary>
    /// Code 0 plays the sale sound and sends BUY_COMMODITY_COMPLETE; -1 and every other code do
    /// nothing here.
    /// </summary>
    private void _OnBuyComplete(int errCode, BuyShopCommodityResult down = null) {
        switch (errCode) {
            case 0: // 成功              
                Audio.PlayClip("SaleGood");
                SendNotification(ShopNotes.BUY_COMMODITY_COMPLETE);
                break;
            case -1: // 货币不足
                break;
            default:
                
                break;
        }
    }


    #endregion // 购买商品

    #region 金币兑换

    /// <summary>
    /// Sends a bodiless request; the reply goes to _OnCoinExchangeComplete.
    /// </summary>
    public void CoinExchange() {
        ProtocolManager.Send((ushort)PackageType.COIN_EXCHANGE);
    }
    #endregion

    #region 金币兑换
    /// <summary>
    /// down is read only on success. lastTimes, clamped at 0, picks the table row. A crit above 1
    /// shows a hint with extra size and colour arguments, giving the multiplier and the coins, e.g.
    /// 500 × 3 = 1500; otherwise the hint shows the row's coin amount. The reply is then appended
    /// for the history strip, and failures are silent.
    /// </summary>
    private void _OnCoinExchangeComplete(int errCode, Coin_exchangeDown down = null) {
        if (errCode == 0) {
            int timesLast = Mathf.Max(0, (int)down.lastTimes);
            CoinExchangeItem curItem = TPLManager.instance.coinExchangeItems[timesLast];
            if (down.is_crit > 1)
            {
                Hint.Show(OTManager.Get("coin_exchange_crit_success", new string[2] { down.is_crit.ToString(), (curItem.coin * down.is_crit).ToString() }),32, new Color(207.0f / 255.0f, 7.0f / 255.0f, 255.0f / 255.0f));
            }
            else
            {
                Hint.Show(OTManager.Get("coin_exchange_success", new string[1] { (curItem.coin).ToString() }));
            }
            CoinExchangeDownList.Add(down);
            Audio.PlayClip("SaleGood");
        }
    }
    #endregion

    #region 体力兑换

    /// <summary>
    /// Bodiless request; the reply goes to _OnPhyStrengthExchangeComplete.
    /// </summary>
    public void PhyStrengthExchange() {
        ProtocolManager.Send((ushort)PackageType.PHY_STRENGTH_EXCHANGE);
    }

    #endregion

    #region 体力兑换
    private void _OnPhyStrengthExchangeComplete(params object[] args) {
        if ((int)args[0] == 0) {
            // Row playerexchangePs − 1, clamped at 0, gives the amount shown, e.g. a count of 3
            // reads row 2.
            int timeLast = Mathf.Max(0, PlayerManager.me.playerexchangePs - 1);
            int maxCount = System.Array.FindIndex(TPLManager.instance.phyStrengthExchangeItems, it => it.vip > PlayerManager.me.playerVipLevel);
            PhyStrengthExchangeItem curItem = TPLManager.instance.phyStrengthExchangeItems[timeLast];
            Hint.Show(OTManager.Get("coin_phy_strength_success", new string[1] { (curItem.phyStrength).ToString() }));
            Audio.PlayClip("RecoverPhy");
        }
        else{
            // Any nonzero result shows the failure hint.
            Hint.Show(OTManager.Get("coin_phy_strength_fail"));
        }
    }
    #endregion
}
