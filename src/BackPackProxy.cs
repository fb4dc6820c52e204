/*
 * Sends sell and use requests to the server and turns responses and item updates into
 * notifications. Listeners are added in OnRegister and removed in OnRemove with the same message
 * ids and delegates. A successful sell plays a sound and raises SELL_GOODS_SUCCESS, and
 * ItemManager's UPDATE_BACKPACK event is relayed as BACKPACK_UPDATE for the mediator.
 */
using UnityEngine;
using JZWLEngine.Managers.Helper;
using PureMVC.Interfaces;
using JZWLEngine.Net.Protocol;
using JZWLEngine.Managers;
using JZWLEngine.Net;
using PureMVC.Patterns;
using NetProtocol;

public class BackPackProxy : Proxy
{
    public static string NAME = "BackPackProxy";

	public BackPackProxy()
		: base(NAME)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();

		// These ids match the ones sent by SellGoods and UseGoods, so replies to those requests
		// arrive at the handlers below.
		ProtocolManager.AddListener<PtAction<SellResult>>(15522, _OnSellGoods);
		ProtocolManager.AddListener<PtAction<UseGoods>>(15550, _OnUseGoods);
		EventManager.AddListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
	}
	private void _OnUseGoods(int errCode, UseGoods down = null)
	{
		if (errCode == 0)
		{
			var tpl = ItemManager.instance.GetGoodsEntity(down.goodsId);
		}
	}
    
	private void _OnSellGoods(int errCode, SellResult down = null)
	{
		// A nonzero errCode sends no notification, so the sell panel stays open.
		if (errCode == 0)
		{
            Audio.PlayClip("SaleGood");
			this.SendNotification(BackPackNotes.SELL_GOODS_SUCCESS,down);
        }
	}
	private void _OnUpdateBackpack()
	{
		this.SendNotification(BackPackNotes.BACKPACK_UPDATE);
	}
	public override void OnRemove()
	{
		base.OnRemove();

		ProtocolManager.RemoveListener<PtAction<SellResult>>(15522, _OnSellGoods);
		ProtocolManager.RemoveListener<PtAction<UseGoods>>(15550, _OnUseGoods);
		EventManager.RemoveListener<System.Action>(ItemManager.instance, "UPDATE_BACKPACK", _OnUpdateBackpack);
	}

	// ---------------
	// 相关协议的请求方法
	// ---------------
	public void UseGoods(int heroId, int _goodsId, short count)
	{
		ProtocolManager.instance.SendMessage(15550,new RequestUseGoods() { heroId = heroId, goodsId = _goodsId, useNum = count });
    }
    /// <summary>
    /// 出售商品
    /// </summary>
    /// <param name="args"></param>
	public void SellGoods(params int[] args)
	{
		// args must hold at least goodsId and then num. num is narrowed to short, so counts above
		// 32767 don't fit.
		ProtocolManager.instance.SendMessage(15522, new SellGoods() { goodsId = args[0], num = (short)args[1] });
	}
}
