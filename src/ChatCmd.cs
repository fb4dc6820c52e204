/*
 * Runs for SHARE_REWARD, which ChatMoudule registers: a shared chat message in the notification
 * body goes to ChatProxy.ShareReward, which asks the server for that message's fight data. A null
 * body does nothing.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

using NetProtocol;

/// <summary>
/// 请求分享的战斗数据
/// </summary>
public class ChatCmd : SimpleCommand
{  
    public ChatCmd()
        : base()
    { 
    
    }

    public override void Execute(INotification notification)
    {
        ChatProxy proxy = Facade.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        if(notification.Body != null)
        {
            proxy.ShareReward((Get_msgDown)notification.Body);
        }    
    }
}

public class ExitChatCmd : SimpleCommand
{
    public ExitChatCmd()
        : base()
    {
    }

    public override void Execute(INotification notification)
    {
        object[] obj = notification.Body as object[];
        MutualDotaData data = obj[0] as MutualDotaData;
        if (data.type == DotaType.PVP)
        {
        }
    }
}
