/*
 * Mediator that owns the shop panels and alerts: it takes them from Pool on SHOW notifications,
 * recycles them on HIDE, and forwards UPDATE notifications to whichever panel is live. Opening the
 * main shop or the diamond shop first hides every non-Alert panel and flags it justHide; closing
 * either one reactivates only the flagged panels, so the screens behind come back. Each field
 * holds the live instance of one panel or alert, or null when none is open. Only names returned by
 * ListNotificationInterests reach HandleNotification.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using JZWLEngine;
using System.Collections;


public class ShopMediator : Mediator
{
    public static string NAME = "ShopMediator";
    /// <summary>
    /// Live main shop panel, or null; its ShopTYPE decides whether HIDE_MYSTERY_SHOP acts.
    /// </summary>
    private ShopPanel _UI = null;
    private ShopBuyDiamondPanel _UIBuyDiamond = null;
    private SellRubbishGoodsPanel _UISellRubbishGoods = null;
	private ShopCommodityTip _shopCommodityTipPanel = null;
	/// <summary>
	/// Item passed to the most recently opened tip panel; it is set only when a tip actually opens.
	/// </summary>
	private NetProtocol.ShopCommodityItem _currentCommodityItem = null;
    /// <summary>
    /// Loading alert created with the diamond panel and removed by the first UPDATE_DIAMONDSHOP
    /// that finds that panel open.
    /// </summary>
    private GameObject _alertLoading;
    private GameObject _alertWaitPayCallBack;

    

    /// <summary>
    /// Registered under NAME, which ShopModule uses to remove it again.
    /// </summary>
    public ShopMediator() : base(NAME) { }
    public override void OnRegister()
    {

    }

    public override void OnRemove()
    {

    }

    /// <summary>
    /// Two passes: first flag every non-Alert panel, then deactivate them, so _ShopShowAllPanel can
    /// tell these apart from panels that were already off.
    /// </summary>
    public void _ShopHideAllPanel()
    {
        Panel.allPanels.ForEach(p =>
        {
            if (!(p is Alert))
            {
                p.justHide = true;
            }
        });

        // Flags do not nest: a second hide before a show re-flags every non-Alert panel, already
        // hidden or not, so the next show reactivates all of them together.
        Panel.allPanels.ForEach(p =>
        {
            if (!(p is Alert) && p != null)
            {
                p.gameObject.SetActive(false);
            }
        });
    }

    /// <summary>
    /// Reactivates only the flagged panels, then clears every flag so the next show starts from a
    /// clean state.
    /// </summary>
    public void _ShopShowAllPanel()
    {
        Panel.allPanels.ForEach(p =>
        {
            if (p != null && p.justHide)
            {
                p.gameObject.SetActive(true);
            }
        });

        Panel.allPanels.ForEach(p =>
        {
            p.justHide = false;
        });
    }

    /// <summary>
    /// A case added to HandleNotification without a matching entry here never runs.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> tipNames = new List<string>();
        tipNames.Add(ShopNotes.SHOW_SHOP);
        tipNames.Add(ShopNotes.HIDE_SHOP);
        tipNames.Add(ShopNotes.UPDATE_SHOP);
        tipNames.Add(ShopNotes.SHOW_DIAMONDSHOP);
        tipNames.Add(ShopNotes.HIDE_DIAMONDSHOP);
        tipNames.Add(ShopNotes.UPDATE_DIAMONDSHOP);
        tipNames.Add(ShopNotes.UPDATE_EXCHANGE);
        tipNames.Add(ShopNotes.SHOW_RUBBISH_GOODS_PANEL);
        tipNames.Add(ShopNotes.HIDE_RUBBISH_GOODS_PANEL);
        tipNames.Add(ShopNotes.HIDE_MYSTERY_SHOP);
        tipNames.Add(ShopNotes.SHOW_SHOP_GOODS_TIPS_PANEL);
        tipNames.Add(ShopNotes.HIDE_SHOP_GOODS_TIPS_PANEL);
        tipNames.Add(ShopNotes.BUY_COMMODITY_COMPLETE);
        tipNames.Add(ShopNotes.SHOW_ALERT_WAIT_PAY_CALL_BACK);
        tipNames.Add(ShopNotes.HIDE_ALERT_WAIT_PAY_CALL_BACK);
        return tipNames;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case ShopNotes.SHOW_SHOP:
                {
                    this._ShopHideAllPanel();
                    GameObject _go = Pool.Get("GUI_Shop", Scene.Instance.uiLayer2D);
                    _UI = _go.GetComponent<ShopPanel>();
                    // Body must be a boxed int; it is unboxed to int, then cast to ShopType.
                    var shopType = (ShopCommodity.ShopType)(int)notification.Body;
                    _UI.ShopTYPE = shopType;
                }
                break;
            case ShopNotes.HIDE_SHOP:
                // Hidden panels are restored only if a shop was open; _UI is cleared either way.
                if (_UI != null)
                {
                    Pool.Recycle(_UI.gameObject);
                    this._ShopShowAllPanel();
                }
                _UI = null;
                break;
		case ShopNotes.UPDATE_SHOP:
			if (_UI != null)
			{
				_UI.UpdateShop();
			}
			break;
            case ShopNotes.SHOW_DIAMONDSHOP:
                // Other panels are hidden on every call, but the diamond panel and loading alert
                // are created only when none exists.
                this._ShopHideAllPanel();
                if (_UIBuyDiamond == null)
                {
                    GameObject _go = Pool.Get("GUI_BuyDiamondPanel", Scene.Instance.uiLayer2D);
                    _UIBuyDiamond = _go.GetComponent<ShopBuyDiamondPanel>();
                    if (_alertLoading == null)
                    {
                        _alertLoading = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D);
                        _alertLoading.GetComponent<Alert>().content = OTManager.Get("hint_loading");
                    }
                }
                break;
            case ShopNotes.HIDE_DIAMONDSHOP:
                if (_UIBuyDiamond != null)
                {
                    Pool.Recycle(_UIBuyDiamond.gameObject);
                    this._ShopShowAllPanel();
                }
                _UIBuyDiamond = null;

                break;
            // Updates that arrive while the diamond panel is closed are dropped, and any loading
            // alert stays in place.
            case ShopNotes.UPDATE_DIAMONDSHOP:
                if (_UIBuyDiamond != null)
                {
                    if(_alertLoading!=null)
                    {
                        Pool.Recycle(_alertLoading);
                        _alertLoading = null;
                    }
                    _UIBuyDiamond.UpdatePanel();
                }
                    
                break;
            // Refreshes each exchange panel that is found; either, both or neither may be open.
            case ShopNotes.UPDATE_EXCHANGE:
                var exchangePanel = UIUtil.GetPanel<CoinExchangePanel>();
                if (exchangePanel != null)
                {
                    exchangePanel.UpdateContent();
                }
                var exchangePStrengthPanel = UIUtil.GetPanel<PhyStrengthExchangePanel>();
                if (exchangePStrengthPanel != null)
                {
                    exchangePStrengthPanel.UpdateContent();
                }
                break;
            case ShopNotes.SHOW_RUBBISH_GOODS_PANEL:
                {
                    GameObject _go = Pool.Get("GUI_SellRubbishGoods_Panel", Scene.Instance.uiLayer2D);
                    _UISellRubbishGoods = _go.GetComponent<SellRubbishGoodsPanel>();
                }
                break;
            case ShopNotes.HIDE_RUBBISH_GOODS_PANEL:
                if (_UISellRubbishGoods != null)
                {
                    Pool.Recycle(_UISellRubbishGoods.gameObject);
                }
                break;
            // Ignored unless the open shop is the Mystery type; any open tip is closed, along with
            // any diamond panel, before the shop is recycled and hidden panels restored.
            case ShopNotes.HIDE_MYSTERY_SHOP:
                if(_UI!=null && _UI.ShopTYPE==ShopCommodity.ShopType.Mystery)
                {
                    if (_shopCommodityTipPanel != null)
                    {
                        if (_UIBuyDiamond != null)
                        {
                            Pool.Recycle(_UIBuyDiamond.gameObject);
                            this._ShopShowAllPanel();
                        }

                        _shopCommodityTipPanel.ToClosePanel();
                        _shopCommodityTipPanel = null;
                    }
                    Pool.Recycle(_UI.gameObject);
                    _UI = null;
                    this._ShopShowAllPanel();
                }
                break;
			case ShopNotes.SHOW_SHOP_GOODS_TIPS_PANEL:
				// Only one tip at a time: a show while one is open is ignored and its body is not
				// stored.
				if (_shopCommodityTipPanel == null)
				{
					// If the body is not a ShopCommodityItem, the as-cast yields null and the tip
					// receives null.
					_currentCommodityItem = notification.Body as NetProtocol.ShopCommodityItem;
					
					GameObject _go = Pool.Get("GUI_ShopCommodityTip", Scene.Instance.uiLayer2D);
					_shopCommodityTipPanel = _go.GetComponent<ShopCommodityTip>();
					_shopCommodityTipPanel.TipInfo(_currentCommodityItem);
				}
				break;
			case ShopNotes.HIDE_SHOP_GOODS_TIPS_PANEL:
				if (_shopCommodityTipPanel != null)
				{
					_shopCommodityTipPanel.ToClosePanel();
					_shopCommodityTipPanel = null;
				}
				break;
			case ShopNotes.BUY_COMMODITY_COMPLETE:
				// Closes any open tip after a purchase; _currentCommodityItem keeps the last shown
				// item.
				if (_shopCommodityTipPanel != null)
                {
					_shopCommodityTipPanel.ToClosePanel();
					_shopCommodityTipPanel = null;
				}
				
				if (_currentCommodityItem != null)
				{
					ShopCommodity goods = ShopGoodsManager.instance.GetCommodityById(_currentCommodityItem.commodityId);
				}
				break;
            case ShopNotes.SHOW_ALERT_WAIT_PAY_CALL_BACK:
                // A single no-button alert is reused while waiting for a payment callback, so
                // repeated shows never stack alerts.
                if (_alertWaitPayCallBack == null)
                {
                    _alertWaitPayCallBack = Pool.Get("GUI_Alert_NoBtn", Scene.Instance.uiLayer2D);
                }
                break;
            case ShopNotes.HIDE_ALERT_WAIT_PAY_CALL_BACK:
                if (_alertWaitPayCallBack != null)
                {
                    Pool.Recycle(_alertWaitPayCallBack);
                    _alertWaitPayCallBack = null;
                }
                break;
            default:
                break;
        }
    }

}
