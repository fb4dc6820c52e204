/*
 * Wires the mail feature into the facade on start, and removes the same proxy, mediator and
 * commands on dispose.
 */
using UnityEngine;
using PureMVC.Patterns;

public class MailModule : JZWLEngine.Managers.Helper.BaseModule
{
	public MailModule()
	{
	}
	
	protected override void _Start ()
	{
		facade.RegisterMediator(new MailMediator());
		facade.RegisterProxy(new MailProxy());

		// Both notes run CmdReadMail, which branches on the note name.
		facade.RegisterCommand(MailNotes.READ_MAIL,typeof(CmdReadMail));
		facade.RegisterCommand(MailNotes.READ_ALL_MAIL,typeof(CmdReadMail));
	}
	

	protected override void _Dispose ()
	{
		facade.RemoveProxy(MailProxy.NAME);
		facade.RemoveMediator(MailMediator.NAME);

		facade.RemoveCommand(MailNotes.READ_MAIL);
		facade.RemoveCommand(MailNotes.READ_ALL_MAIL);
	}
}
