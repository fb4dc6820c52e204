/*
 * Returns the player from a finished multi-hero instance battle to the town camera and the book
 * view; the body is an object[] holding the MutualDotaData and a win flag. Normal and Elite
 * battles advance to the next turn on a win, and Activity battles reopen the same turn. Both then
 * offer a pending mystery shop once; any other type does nothing.
 */
using JZWLEngine.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;

///<summary>
///退出多角副本
///</summary>
public class ExitCopyFight:SimpleCommand
{
    public override void Execute(INotification notification)
    {
        object[] ps = notification.Body as object[];
        MutualDotaData mutual = ps[0] as MutualDotaData;
        bool isWin = (bool)ps[1];

        if (mutual.type == DotaType.Normal || mutual.type == DotaType.Elite)
        {
            CameraControl.instance.Change(CameraData.Type.Town);
            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            // GotoTurn is skipped when no BookProxy is registered, but the camera change and the
            // shop prompt still run.
            if (bookProxy != null)
            {
                if (isWin)
                {
                    int index = BookManager.instance.turns.FindIndex((Config.BookTurn t) =>
                        {
                            return t.id == mutual.id;
                        });
                    // With turn ids [101, 102, 103], clearing 102 gives index 1, which is below 2,
                    // so 103 opens; clearing 103 gives index 2, which is not below 2, so 103 opens
                    // again.
                    if (index < BookManager.instance.turns.Count - 1)
                    {
                        bookProxy.GotoTurn(BookManager.instance.turns[index + 1].id, false, false, null);
                    } else
                    {
                        bookProxy.GotoTurn(mutual.id, false, false, null);
                    }
                } else
                {
                    bookProxy.GotoTurn(mutual.id, false, false, null);
                }
            }
            if (MysteryShopTimeManager.Instance.FindMysteryShop)
            {
                // The flag is reset before the alert is shown, so the prompt appears once per
                // found shop; confirming sends SHOW_SHOP with the mystery shop type.
                MysteryShopTimeManager.Instance.FindMysteryShop = false;
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D)
                    .GetComponent<Alert>().SetAlertInfo("发现神秘商店，是否前往?",
                                                        () =>
                            {
                                SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Mystery);
                            });
            }
        } else if (mutual.type == DotaType.Activity)
        {
            CameraControl.instance.Change(CameraData.Type.Town);
            BookProxy bookProxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
            if (bookProxy != null)
            {
                bookProxy.GotoTurn(mutual.id, false, false, null);
            }
            if (MysteryShopTimeManager.Instance.FindMysteryShop)
            {
                MysteryShopTimeManager.Instance.FindMysteryShop = false;
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D)
                    .GetComponent<Alert>().SetAlertInfo("发现神秘商店，是否前往?",
                                                        () =>
                            {
                                SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Mystery);
                            });
            }
        }
    }
}
