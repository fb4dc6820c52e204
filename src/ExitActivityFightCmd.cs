/*
 * Handles leaving a battle. For activity battles only, it restarts the background music and
 * returns the camera to town. If a mystery shop was flagged, it clears the flag and shows an alert
 * whose confirm action sends SHOW_SHOP for the mystery shop.
 */
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using NetProtocol;
using JZWLEngine.Net.Protocol;

public class ExitActivityFightCmd : SimpleCommand
{
    private BookTurn _turn;
    public override void Execute(INotification notification)
    {
        var args = notification.Body as object[];
        var data = args[0] as MutualDotaData;
        if (data.type == DotaType.Activity)
        {
            Audio.PlayBGM();
            CameraControl.instance.Change(CameraData.Type.Town);

            if (MysteryShopTimeManager.Instance.FindMysteryShop)
            {
                // The flag is cleared before the alert is shown, so each flagged shop prompts only
                // once.
                MysteryShopTimeManager.Instance.FindMysteryShop = false;
                ///提示用户是否进入神秘商店
                Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().SetAlertInfo(OTManager.Get("activity_whether_go_to_mysteryshop"), () =>
                {
                    Facade.SendNotification("SHOW_SHOP", ShopCommodity.ShopType.Mystery);
                },null);
            }
        }
    }
}
