/*
 * Opens, refreshes and closes the backpack window and its side panels in response to backpack
 * notifications. Each panel is fetched from Pool under the 2D UI layer. Most are kept in a field,
 * so a second show request reuses the open panel and a hide request closes it and clears the
 * field. BACKPACK_UPDATE, relayed by the proxy, refreshes the backpack and any open tips panel,
 * while HIDE_BACKPACK recycles both. The tips panel takes its height from the backpack panel, so a
 * slot click is expected only while the backpack is open.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetProtocol;

public class BackPackMediator : Mediator
{
	public static string NAME = "BackPackMediator";
	
	private BackpackPanel _backpackPanel;
	private GoodsTipsPanel _tipsPanel;
    private GoodsTipsPanel _tipsPreviewPanel;
	private SellGoodsPanel _sellGoodsPanel;
    private HeroChosePanel _heroChosePanel;
    private PathPanel _pathPanel;
    private GoodsFromPanel _goodsFromPanel;

    public BackPackMediator()
		: base(NAME)
	{
	}
    
	public override void OnRegister()
    {
    }
	public override void OnRemove()
    {
    }
    
	public override IList<string> ListNotificationInterests()
	{
		var notifications = new List<string>();
		notifications.Add(BackPackNotes.SHOW_BACKPACK);
		notifications.Add(BackPackNotes.HIDE_BACKPACK);
		notifications.Add(BackPackNotes.BACKPACK_UPDATE);
		notifications.Add(BackPackNotes.BACKPACK_CLICKED_SLOT);
        notifications.Add(BackPackNotes.BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL);
        notifications.Add(BackPackNotes.BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL);
        notifications.Add(BackPackNotes.PRE_SELL_GOODS);
		notifications.Add(BackPackNotes.SELL_GOODS_SUCCESS);
		notifications.Add(BackPackNotes.CLOSE_SELL_GOODS_PANEL);
		notifications.Add(BackPackNotes.BACKPACK_HIDE_GOODS_TIPS_PANEL);
		notifications.Add(BackPackNotes.BACKPACK_SHOW_USE_PANEL);
		notifications.Add(BackPackNotes.BACKPACK_SHOW_CHOSE_HERO_PANEL);
		notifications.Add(BackPackNotes.BACKPACK_HIDE_CHOSE_HERO_PANEL);
        notifications.Add(BackPackNotes.SHOW_GOODS_FROM_PANEL);
        notifications.Add(BackPackNotes.BACKPACK_SHOW_GOODS_DETAILS_PANEL);
        notifications.Add(HeroNotes.HIDE_HERO_SOULSTONE_SOURCE);
        return notifications;
	}
	public override void HandleNotification(INotification notification)
	{
		switch (notification.Name)
		{
            case BackPackNotes.SHOW_BACKPACK:
			    _ShowBackpack();
                break;
            case BackPackNotes.PRE_SELL_GOODS:
                // The body must be the goods id as a boxed int; the unboxing cast throws for any
                // other type.
                _ShowSellGoodsPanel((int)notification.Body);
                break;
            case BackPackNotes.SELL_GOODS_SUCCESS:
                // The sell result is not read. Success and close share one path that only closes
                // the sell panel.
                _HideSellGoodsPanel(notification.Body as SellResult);
                break;
            case BackPackNotes.CLOSE_SELL_GOODS_PANEL:
                _HideSellGoodsPanel();
                break;
            case BackPackNotes.HIDE_BACKPACK:
                if (_backpackPanel != null)
                {
                    Pool.Recycle(_backpackPanel.gameObject);
                }
                // Clearing _tipsPanel here means the next slot click after reopening creates and
                // positions a fresh tips panel.
                if (_tipsPanel != null)
                {
                    Pool.Recycle(_tipsPanel.gameObject);
                    _tipsPanel = null;
                }
                _backpackPanel = null;
                break;
            case BackPackNotes.BACKPACK_UPDATE:
                if (_backpackPanel != null)
                {
                    JZLog.Log("Backpack updated");
                    _backpackPanel.UpdateContent();
                }
                if (_tipsPanel != null)
                {
                    // A refresh reaches the tips panel even when the backpack panel is gone.
                    _tipsPanel.UpdateContent();
                }
                break;
            case BackPackNotes.BACKPACK_CLICKED_SLOT:
			    _ShowTipsPanel(notification.Body as ItemGoods);
                break;
            case BackPackNotes.BACKPACK_HIDE_GOODS_TIPS_PANEL:
                _HideTipsPanel();
                break;

			case BackPackNotes.BACKPACK_SHOW_CHOSE_HERO_PANEL:
			    _ShowChoseHeroPanel((int)notification.Body);
                break;
            case BackPackNotes.BACKPACK_HIDE_CHOSE_HERO_PANEL:
                _HideChoseHeroPanel();
                break;
			case BackPackNotes.BACKPACK_SHOW_USE_PANEL:
			    // The body must be an object array of [hero id string, ItemGoods].
			    _ShowGoodsUsePanel(notification.Body as object[]);
                break;
            case BackPackNotes.SHOW_GOODS_FROM_PANEL:
                _ShowGoodsFromPanel((int)notification.Body);
                break;
            // Neither preview case takes any action.
            case BackPackNotes.BACKPACK_SHOW_GOODS_DETAILS_PREVIEW_PANEL:
                break;
            case BackPackNotes.BACKPACK_HIDE_GOODS_DETAILS_PREVIEW_PANEL:
                break;
            case BackPackNotes.BACKPACK_SHOW_GOODS_DETAILS_PANEL:
                _ShowGoodsDetailsPanel((int)notification.Body);
                break;
            case HeroNotes.HIDE_HERO_SOULSTONE_SOURCE:
                _HideGoodsFromPanel();
                break;
            default:
		    break;
		}
	}

    private void _ShowGoodsDetailsPanel(int goodsId)
    {
        var go = Pool.Get("GUI_GoodsDetailDescription", Scene.Instance.uiLayer2D);
        go.GetComponent<GoodsDetailsDescriptionPanel>().goodsEntity = ItemManager.instance.GetGoodsEntity(goodsId);
    }

    private void _HideGoodsDetailsPreviewPanel(ItemGoods item)
    {
        if (_tipsPreviewPanel != null)
        {
            Pool.Recycle(_tipsPreviewPanel.gameObject);
        }
    }

    private void _ShowGoodsDetailsPreviewPanel(ItemGoods item)
    {
        // Opens only when neither tips panel is showing. The tween side follows the cursor: left
        // half of the screen gives x 160, right half gives -160. For example, with a screen width
        // of 1920 and a cursor x of 800 (≤ 960), x is 160.
        if (_tipsPanel == null && _tipsPreviewPanel == null)
        {
            if (Input.mousePosition.x <= Screen.width * 0.5f)
            {
                var panel = Pool.Get("WEB_GoodsDetailsPreviewPanel", Scene.Instance.uiLayer2D).GetComponent<GoodsTipsPanel>();
                panel.goTweenPosition.GetComponent<TweenPosition>().from.x = 160;
                panel.goTweenPosition.GetComponent<TweenPosition>().to.x = 160;
                _tipsPreviewPanel = panel;
            }
            else
            {
                var panel = Pool.Get("WEB_GoodsDetailsPreviewPanel", Scene.Instance.uiLayer2D).GetComponent<GoodsTipsPanel>();
                panel.goTweenPosition.GetComponent<TweenPosition>().from.x = -160;
                panel.goTweenPosition.GetComponent<TweenPosition>().to.x = -160;
                _tipsPreviewPanel = panel;
            }
            _MoveTipsPanel();
            _tipsPreviewPanel.goodsId = item.goodsId;
        }
    }
    
    private void _ShowGoodsFromPanel(int goodsId)
    {
        // Content is set only when the panel is created, so a second request for another goods id
        // while it is open is ignored.
        if (_goodsFromPanel == null)
        {
            _goodsFromPanel = Pool.Get("GUI_AFromGoods", Scene.Instance.uiLayer2D).GetComponent<GoodsFromPanel>();
            _goodsFromPanel.UpdateContent(goodsId);
        }
    }

    private void _HideGoodsFromPanel()
    {
        if (_goodsFromPanel != null)
        {
            _goodsFromPanel.ToClosePanel();
        }
    }

    private void _ShowBackpack()
	{
		if (_backpackPanel == null)
		{
			var go = Pool.Get("GUI_BackPack", Scene.Instance.uiLayer2D);
			_backpackPanel = go.GetComponent<BackpackPanel>();
		}
	}

    /// <summary>
    /// goodsTip holds the tips panel's GameObject and is set together with _tipsPanel.
    /// </summary>
    GameObject goodsTip;
    GameObject goodsPreviewTip;

    private void _ShowTipsPanel(ItemGoods item)
    {

        // The panel is created and positioned once. Later slot clicks only swap goodsId, so the
        // panel keeps its place while the user clicks other slots.
        if (_tipsPanel == null)
        {
            goodsTip = Pool.Get("GUI_GoodsDetailsPanel", Scene.Instance.uiLayer2D);
            _tipsPanel = goodsTip.GetComponent<GoodsTipsPanel>();
            _MoveTipsPanel();
        }
        _tipsPanel.goodsId = item.goodsId;
    }

    private void _MoveTipsPanel()
    {
        if (_tipsPanel != null)
        {
            var tmp = _tipsPanel.transform.localPosition;
            // x is fixed at -500 and y is copied from the backpack panel, so _backpackPanel must
            // be non-null here or this throws NullReferenceException.
            _tipsPanel.transform.localPosition = new Vector3()
            {
                x = -500,
                y = _backpackPanel.transform.localPosition.y,
                z = tmp.z
            };
        }
    }

    private void _HideTipsPanel()
    {
        if (_tipsPanel != null)
        {
            _tipsPanel.ToClosePanel();
            // Nulling the field lets the next click create a new panel rather than reuse the one
            // being closed.
            _tipsPanel = null;
        }
    }

	private void _ShowSellGoodsPanel(int goodsId)
	{
		if (_sellGoodsPanel == null)
		{
			var go = Pool.Get("GUI_SellGoodsPanel", Scene.Instance.uiLayer2D);
			_sellGoodsPanel = go.GetComponent<SellGoodsPanel>();
		}
		// An existing panel is reused and only its GoodsId changes.
		_sellGoodsPanel.GoodsId = goodsId;
	}

	private void _HideSellGoodsPanel(SellResult down = null)
	{
		if (_sellGoodsPanel != null)
		{
            _sellGoodsPanel.ToClosePanel();
            _sellGoodsPanel = null;
		}
	}

	private void _ShowChoseHeroPanel(int goodsId)
	{
		if (_heroChosePanel == null)
		{
			var go = Pool.Get("GUI_ChooseHeroPanel", Scene.Instance.uiLayer2D);
			_heroChosePanel = go.GetComponent<HeroChosePanel>();
		}
		// Content is refreshed on every request, unlike the goods-from panel.
		_heroChosePanel.UpdateContent(goodsId);
	}

	private void _HideChoseHeroPanel()
	{
		if (_heroChosePanel != null)
		{
			_heroChosePanel.ToClosePanel();
			_heroChosePanel = null;
		}
	}

	private void _ShowGoodsUsePanel(object[] args)
	{
		// Unlike the other panels, each call makes a new use panel and keeps no reference to it,
		// so nothing in this mediator closes it.
		var go = Pool.Get("GUI_UseGoods", Scene.Instance.uiLayer2D);
		var panel = go.GetComponent<UseGoodsPanel>();
		panel.HeroId = args[0] as string;
		panel.GoodsId = (args[1] as ItemGoods).goodsId;
	}
}
