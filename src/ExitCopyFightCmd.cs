/*
 * Command run when a battle is left; the body is an object array holding the MutualDotaData and a
 * flag for hiding the level panel. For Normal and Elite battles it returns the camera to the town
 * view, optionally hides the level panel and moves the book to the played turn's chapter. If the
 * mystery-shop flag is set, it also offers to open that shop. Other battle types do nothing.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// Main command.
/// </summary>
public class ExitCopyFightCmd : SimpleCommand
{
    public override void Execute (INotification notification)
    {
        object[] args = notification.Body as object[];
        bool hideLevelPanel = (bool)args[1];
        if((args[0] as MutualDotaData).type == DotaType.Normal || (args[0] as MutualDotaData).type == DotaType.Elite)
        {
            CameraControl.instance.Change(CameraData.Type.Town);
            var proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if (proxy != null)
            {
                if (hideLevelPanel == true)
                    SendNotification("HIDE_BATTLE_LEVEL_PANEL");
                proxy.GoToPage(BookManager.instance.GetBookTurn((args[0] as MutualDotaData).id).chapter);
            }
            
            if (MysteryShopTimeManager.Instance.FindMysteryShop)
            {
                // The flag is cleared before the alert so the offer appears only once per find.
                MysteryShopTimeManager.Instance.FindMysteryShop = false;
                Pool.Get("GUI_Alert",Scene.Instance.uiLayer2D).GetComponent<Alert>().
                SetAlertInfo(JZWLEngine.Managers.OTManager.Get("copy_whether_go_to_mysteryshop"),
                             () => { SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Mystery); }, null);
            }
        }
    }

}
