/*
 * Sets up the announcement feature when the module starts: the proxy, whose registration requests
 * the announcement list, then the ACTION_CLICK command and the mediator. Disposal removes the same
 * three.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers.Helper;

public class AnnouncementModule :BaseModule{

	public AnnouncementModule():base(null)
	{
	}

	protected override void _Start ()
	{
		JZWLEngine.Managers.Helper.BaseModule.facade.RegisterProxy(new AnnouncementProxy());
		// Binds ACTION_CLICK, as sent by AnnouncementIcon, to AnnouncementCmd.
		JZWLEngine.Managers.Helper.BaseModule.facade.RegisterCommand("ACTION_CLICK",typeof(AnnouncementCmd));
		JZWLEngine.Managers.Helper.BaseModule.facade.RegisterMediator(new AnnouncementMediator());
	}

	protected override void _Dispose ()
	{
		JZWLEngine.Managers.Helper.BaseModule.facade.RemoveMediator(AnnouncementMediator.NAME);
		JZWLEngine.Managers.Helper.BaseModule.facade.RemoveProxy(AnnouncementProxy.NAME);
		JZWLEngine.Managers.Helper.BaseModule.facade.RemoveCommand("ACTION_CLICK");
	}
}
