/*
 * Connects the task feature to the facade. _Start registers the proxy, the mediator and three
 * commands, and _Dispose removes the same proxy, mediator and command keys.
 */
using PureMVC.Patterns;
using JZWLEngine.Managers.Helper;

public class TaskModule : BaseModule
{
    public TaskModule()
        : base(null)
    {
    }

    protected override void _Start()
    {
        facade.RegisterProxy(new TaskProxy());
        facade.RegisterMediator(new TaskMediator());
        facade.RegisterCommand(TaskNotes.GET_TASK, typeof(TaskCmd));
        facade.RegisterCommand(TaskNotes.TASK_GOTO, typeof(GotoCmd));
        facade.RegisterCommand(TaskNotes.TASK_HIDE_TARGET_PANEL, typeof(ExitPanel));
    }

    protected override void _Dispose()
    {
        // Removing the proxy runs its OnRemove, which drops its protocol and event listeners.
        facade.RemoveProxy(TaskProxy.NAME);
        facade.RemoveMediator(TaskMediator.NAME);
        facade.RemoveCommand(TaskNotes.GET_TASK);
        facade.RemoveCommand(TaskNotes.TASK_GOTO);
        facade.RemoveCommand(TaskNotes.TASK_HIDE_TARGET_PANEL);
    }
}
