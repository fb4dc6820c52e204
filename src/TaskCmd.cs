/*
 * Turns claim notifications into one TaskProxy.GetTask request carrying an array of task ids.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using NetProtocol;

using float32 = System.Single;
using float64 = System.Double;
using int16 = System.Int16;
using int32 = System.Int32;
using int64 = System.Int64;
using String = System.String;

public class TaskCmd : SimpleCommand
{
    public override void Execute(INotification notification)
    {
        TaskProxy proxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;

        if (notification.Name == "GET_TASK")
        {
            // The body must be a boxed int and is sent as a one-element array.
            proxy.GetTask(new int[] { (int)notification.Body });
        }
        else if (notification.Name == "GET_ALL_TASK")
        {
            // This branch ignores the body and sends every id in TaskManager.updateTask, in list
            // order.
            proxy.GetTask(TaskManager.instance.updateTask.ConvertAll<int>((m) => { return m.id; }).ToArray());
        }
    }
}
