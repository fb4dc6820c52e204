/*
 * Command that reads a List<int> body whose first element is a TaskGotoPve.Type and, for Common or
 * Elite, opens the first page of that copy type through BookProxy.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;

/// <summary>
/// Main command.
/// </summary>
public class TaskGotoPve : SimpleCommand
{
    /// <summary>
    /// GotoTurn compares these as integers, so the order matters: Turn 0, Common 1, Elite 2.
    /// </summary>
    public enum Type{
        Turn,
        Common,
        Elite
    }

    public override void Execute (INotification notification)
    {
        var proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;

        List<int> param = notification.Body as List<int>;
        switch ((Type)param[0])
        {
            case Type.Turn:
                proxy.GotoChapterFirstTurn(notification.Body as Config.BookChapter);
                break;
            case Type.Common:
                proxy.GotoCopy(DotaType.Normal,false);
                break;
            case Type.Elite:
                proxy.GotoCopy(DotaType.Elite,false);
                break;

            default:
                break;
        }
    }


}
