/*
 * Command that routes shop notifications to ShopProxy calls, unpacking each notification body into
 * the arguments the proxy expects. It looks up the proxy on every execution and switches on the
 * notification name. The two exchange notes carry no body, and unknown names are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine;
using JZWLEngine.Managers;


/// <summary>
/// 商店消息指令
/// </summary>
public class ShopCmd : SimpleCommand
{
    public static string NAME = "ShopCmd";

    public override void Execute(INotification notification)
    {
        // If the proxy is not registered, the as-cast yields null and every handled case throws on
        // the call.
        ShopProxy proxy = Facade.RetrieveProxy(ShopProxy.NAME) as ShopProxy;
        switch (notification.Name)
        {
            case ShopNotes.BUY_COMMODITY:
                {
                    var info = notification.Body as IDictionary<string, int>;
                    // Body must be an IDictionary<string,int> with both keys, or the indexer
                    // throws; the count is narrowed to short unchecked, so 70000 arrives as 4464.
                    proxy.BuyCommodity(info["commodityId"], (short)info["commodityNum"]);
                }
                break;
            case ShopNotes.REGET_SHOP_COMMODITY_DATA:
                {
                    // Body is unboxed straight to byte, so it must be a boxed byte; a boxed int
                    // throws InvalidCastException.
                    byte shopType = (byte)notification.Body;
                    proxy.RegetShopCommodityData(shopType);
                }
                break;
            case ShopNotes.REFRESH_SHOP_COMMODITY:
                {
                    byte shopType = (byte)notification.Body;
                    proxy.RefreshShopCommodityData(shopType);
                }
                break;
            case ShopNotes.COIN_EXCHANGE:
                proxy.CoinExchange();
                break;
            case ShopNotes.PHY_STRENGTH_EXCHANGE:
                proxy.PhyStrengthExchange();
                break;
            default:
                break;
        }
    }
}
