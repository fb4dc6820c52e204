/*
 * Wires the activity feature into the facade. _Start registers ActivityProxy, ActivityMediator and
 * EnterActivityFightCmd for ENTER_ACTIVITY_FIGHT, and _Dispose removes the same three by their
 * names.
 */
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using JZWLEngine.Net.Protocol;
using NetProtocol;

public class ActivityModule : BaseModule
{
    public ActivityModule()
        : base(null)
    {

    }

    protected override void _Start()
    {
        facade.RegisterProxy(new ActivityProxy());
        facade.RegisterMediator(new ActivityMediator());
        facade.RegisterCommand(ActivityNotes.ENTER_ACTIVITY_FIGHT, typeof(EnterActivityFightCmd));
        
    }


    protected override void _Dispose()
    {
        facade.RemoveProxy(ActivityProxy.NAME);
        facade.RemoveMediator(ActivityMediator.NAME);
        facade.RemoveCommand(ActivityNotes.ENTER_ACTIVITY_FIGHT);
    }  
}
