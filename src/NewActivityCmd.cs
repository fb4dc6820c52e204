/*
 * One command class serves both activity notifications, fetching the proxy each time and sending
 * the matching request.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;

public class NewActivityCmd : SimpleCommand 
{
    // Command
    public override void Execute(INotification notification)
    {
        NewActivityProxy proxy = Facade.RetrieveProxy(NewActivityProxy.NAME) as NewActivityProxy;
        switch (notification.Name)
        {
            //  获取活动列表
            case NewActivityNotes.GET_NEW_ACTIVITY_LIST:
                proxy.RequestNewActivityList();
                break;

            // 领取礼包
            case NewActivityNotes.CLAIM_REWARDS:
                // The body must be an int array holding at least the activity id and then the
                // progress value.
                int[] ids = notification.Body as int[];
                proxy.RequestClaimRewards(ids[0], ids[1]);
                break;

            default:
                break;
        };
    }
}
