/*
 * Command run when another panel hides. If the task module is waiting on that panel, it re-shows
 * the task panel at the stored page level and then clears the waiting state.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

//　任务模块一级任务,外源”退出对话框”
    public class ExitPanel : SimpleCommand
    {
        public override void Execute(INotification notification)
        {
            TaskProxy taskProxy = Facade.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
            
            UnityEngine.Debug.Log("Received other panel hided in task module out");
            if ((taskProxy.isStart == 1) || (taskProxy.isStart == 2))
            {//taskProxy.isStart=1　时候 为1级页面，taskProxy.isStart=2时候为2级别页面
                if ((int)notification.Body == (int)taskProxy.startType) //若当前hide调用一级页面任务启动标示
                {
                    UnityEngine.Debug.Log("Received other panel hided in task module");
                    // The notification is sent before SetIsStart, so the level 1 or 2 still held
                    // in isStart is the one passed along.
                    SendNotification(TaskNotes.SHOW_TASK_PANEL, (int)taskProxy.isStart);
                    //设置为未启动态
                    taskProxy.SetIsStart();
                }
            }
        }
    }
