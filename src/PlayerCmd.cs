/*
 * Turns the MOTIFY_PLAYERICON and MOTIFY_PLAYERNAME notifications into a single proxy call that
 * sends the Motify_Player_Info_Up body to the server.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;


public class PlayerCmd : SimpleCommand
{

    public override void Execute(INotification notification)
    {
        //玩家数据代理
        PlayerProxy player = Facade.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy;

        switch (notification.Name)
        {
            // Both notes carry the same message type, so one call serves both.
            case PlayerNote.MOTIFY_PLAYERICON:
            case PlayerNote.MOTIFY_PLAYERNAME:
                player.MotifyPlayerInfo(notification.Body as Motify_Player_Info_Up);
                break;
        }


    }
}
