using System.Collections.Generic;
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using NetProtocol;

/// <summary>
/// The shop of one ShopType: its commodities as CommodityItem slots, the shop keeper's lines, a
/// refresh button, and a button selling the rubbish goods when the backpack holds any.
/// </summary>
public class ShopPanel : Panel
{
    /// <summary>
    /// 商品格子，模板上挂 CommodityItem
    /// </summary>
    public PhalanxBox commodities;
    public int columns = 2;

    public UIButton btnClose;
    public UIButton btnRefresh;
    public UIButton btnSellRubbish;

    /// <summary>
    /// 商人说话的气泡
    /// </summary>
    public GameObject goBossSpeak;
    public UILabel txtBossSpeak;
    public float bossSpeakTime = 3f;

    private ShopCommodity.ShopType _shopType = ShopCommodity.ShopType.None;

    #region 初始化／销毁

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnRefresh).onClick += _OnClickRefresh;
        Pool.GetComponent<UIEventListener>(btnSellRubbish).onClick += _OnClickSellRubbish;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickClose;
        Pool.GetComponent<UIEventListener>(btnRefresh).onClick -= _OnClickRefresh;
        Pool.GetComponent<UIEventListener>(btnSellRubbish).onClick -= _OnClickSellRubbish;
        CancelInvoke("_HideBossSpeaking");
        base._Dispose();
    }

    #endregion

    #region 业务逻辑

    /// <summary>
    /// Setting the type asks the server for that shop's list, shows what is already known of it
    /// and greets the player. It is set after the panel is taken from the pool.
    /// </summary>
    public ShopCommodity.ShopType ShopTYPE
    {
        get { return _shopType; }
        set
        {
            _shopType = value;
            Facade.Instance.SendNotification(ShopNotes.REGET_SHOP_COMMODITY_DATA, (byte)_shopType);
            UpdateShop();
            ShowBossSpeaking(ShopBossSpeakManager.SpeakType.NORMAL);
        }
    }

    /// <summary>
    /// Redraws the slots from ShopGoodsManager's list of this shop type; before the list arrives
    /// the shop is empty.
    /// </summary>
    public void UpdateShop()
    {
        List<ShopCommodityItem> list = ShopGoodsManager.instance.GetShopGoodsList(_shopType);
        int count = list == null ? 0 : list.Count;
        commodities.Reset((count + columns - 1) / columns, columns, count);
        for (int i = 0; i < commodities.items.Count; i++)
        {
            CommodityItem item = commodities.items[i].GetComponent<CommodityItem>();
            item.parent = this;
            item.ItemData = list[i];
        }

        btnSellRubbish.gameObject.SetActive(ItemManager.instance.GetGoodsByType(ItemGoods.GoodsType.GARBAGE).Count > 0);
    }

    /// <summary>
    /// Shows one of the shop keeper's lines of this kind for bossSpeakTime seconds. Players whose VIP
    /// level keeps the mystery shop open don't get the line meant for the others.
    /// </summary>
    public void ShowBossSpeaking(ShopBossSpeakManager.SpeakType speakType)
    {
        bool ignore = PlayerManager.me.playerVipLevel >= PlayerManager.instance.showHideShopVipLevel;
        string speak = ShopBossSpeakManager.Instance.GetSpeak(_shopType, speakType, ignore);

        CancelInvoke("_HideBossSpeaking");
        txtBossSpeak.text = speak;
        goBossSpeak.SetActive(!string.IsNullOrEmpty(speak));
        Invoke("_HideBossSpeaking", bossSpeakTime);
    }

    private void _HideBossSpeaking()
    {
        goBossSpeak.SetActive(false);
    }

    #endregion

    #region 事件监听

    private void _OnClickClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(ShopNotes.HIDE_SHOP);
    }

    private void _OnClickRefresh(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(ShopNotes.REFRESH_SHOP_COMMODITY, (byte)_shopType);
    }

    private void _OnClickSellRubbish(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(ShopNotes.SHOW_RUBBISH_GOODS_PANEL);
    }

    #endregion
}
