/*
 * Command that handles GOTO_TURN_CONTENT and TASK_GOTO_PVE and ignores notifications with a null
 * body. For GOTO_TURN_CONTENT the body is [turn id, replay callback]: it jumps to that turn with
 * the replay flag set and records the turn's type on the proxy.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
public class GotoTurn : SimpleCommand{

    public override void Execute(INotification notification){
        BookProxy proxy = Facade.RetrieveProxy(BookProxy.NAME) as BookProxy;
        if(notification.Body != null){
            switch (notification.Name) {
                case "GOTO_TURN_CONTENT":
                    object[] objs = notification.Body as object[];
                    proxy.GotoTurn((int)objs[0],true ,false, (BattlePanel.IsShowAgain)objs[1]);
                    proxy.type = BookManager.instance.GetBookTurn((int)objs[0]).type;
                    break;
                case "TASK_GOTO_PVE":
                    Debug.Log("TaskGoTo Pve");
                    // The body is a TaskGotoPve.Type value. Common opens Normal copies, Elite
                    // opens Elite copies, and any other value, including Turn, opens Activity
                    // copies. Each starts at that type's first page and records the type on the
                    // proxy.
                    if((int)notification.Body == (int)TaskGotoPve.Type.Common)
                    {
                        proxy.GotoCopy(DotaType.Normal,false);
                        proxy.type = DotaType.Normal;
                    }
                    else if((int)notification.Body == (int)TaskGotoPve.Type.Elite)
                    {
                        proxy.GotoCopy(DotaType.Elite,false);
                        proxy.type = DotaType.Elite;
                    }
                    else
                    {
                        proxy.GotoCopy(DotaType.Activity,false);
                        proxy.type = DotaType.Activity;
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
