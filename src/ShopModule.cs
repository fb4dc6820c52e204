/*
 * Shop module lifecycle: _Start registers the shop mediator, the proxy, and ShopCmd for five
 * notes, and _Dispose removes the same set by name. Each note registered here matches a case in
 * ShopCmd.Execute.
 */
using UnityEngine;
using JZWLEngine.Managers.Helper;

public class ShopModule : BaseModule
{
    public ShopModule()
        : base() { }


    protected override void _Start()
    {
        facade.RegisterMediator(new ShopMediator());
        facade.RegisterProxy(new ShopProxy());
        // A new proxy action needs both a registration here and a case in ShopCmd, with a matching
        // removal in _Dispose.
        facade.RegisterCommand(ShopNotes.BUY_COMMODITY, typeof(ShopCmd));
        facade.RegisterCommand(ShopNotes.REGET_SHOP_COMMODITY_DATA, typeof(ShopCmd));
        facade.RegisterCommand(ShopNotes.REFRESH_SHOP_COMMODITY, typeof(ShopCmd));
        facade.RegisterCommand(ShopNotes.COIN_EXCHANGE, typeof(ShopCmd));
        facade.RegisterCommand(ShopNotes.PHY_STRENGTH_EXCHANGE, typeof(ShopCmd));
    }

    protected override void _Dispose()
    {
        facade.RemoveMediator(ShopMediator.NAME);
        facade.RemoveProxy(ShopProxy.NAME);
        facade.RemoveCommand(ShopNotes.BUY_COMMODITY);
        facade.RemoveCommand(ShopNotes.REGET_SHOP_COMMODITY_DATA);
        facade.RemoveCommand(ShopNotes.REFRESH_SHOP_COMMODITY);
        facade.RemoveCommand(ShopNotes.COIN_EXCHANGE);
        facade.RemoveCommand(ShopNotes.PHY_STRENGTH_EXCHANGE);
    }
}
