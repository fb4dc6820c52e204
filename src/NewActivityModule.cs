/*
 * Registers the activity proxy, mediator and commands when started, and removes them by the same
 * names when disposed. Both request notifications are mapped to NewActivityCmd.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Core;
using PureMVC.Interfaces;
using JZWLEngine.Managers.Helper;

public class NewActivityModule : BaseModule 
{

    public NewActivityModule() : base(null) 
    {
    }
    #region override BaseModule methods
    protected override void _Start()
    {
        facade.RegisterProxy(new NewActivityProxy());
        facade.RegisterMediator(new NewActivityMediator());

        #region Commands

        facade.RegisterCommand(NewActivityNotes.GET_NEW_ACTIVITY_LIST, typeof(NewActivityCmd));
        facade.RegisterCommand(NewActivityNotes.CLAIM_REWARDS, typeof(NewActivityCmd));

        #endregion
    }

    protected override void _Dispose()
    {
        facade.RemoveProxy(NewActivityProxy.NAME);
        facade.RemoveMediator(NewActivityMediator.NAME);

        // Commands are removed by the same notification keys they were registered under.
        facade.RemoveCommand(NewActivityNotes.GET_NEW_ACTIVITY_LIST);
        facade.RemoveCommand(NewActivityNotes.CLAIM_REWARDS);
    }
    #endregion
}
