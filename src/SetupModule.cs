/// <summary>
/// 设置模块
/// </summary>
public class SetupModule : JZWLEngine.Managers.Helper.BaseModule
{
	
	/// <summary>
	/// Passes null to the base module constructor.
	/// </summary>
	public SetupModule () : base (null)
	{
	}
	
	/// <summary>
	/// Registers the mediator, the proxy and the two commands. _Dispose removes the same four by
	/// name, so each addition here needs a matching removal.
	/// </summary>
	protected override void _Start ()
	{
		facade.RegisterMediator (new SetupMediator ());
		// Registering the proxy triggers its OnRegister, which attaches the protocol listeners.
		facade.RegisterProxy (new SetupProxy ());
		facade.RegisterCommand (SetupNotes.BIND_MAIL, typeof(CmdBindMail));
		facade.RegisterCommand (SetupNotes.BACK_PSD, typeof(CmdBackPsd));
	}
	
	protected override void _Dispose ()
	{
		facade.RemoveMediator (SetupMediator.NAME);
		facade.RemoveProxy (SetupProxy.NAME);
		facade.RemoveCommand (SetupNotes.BIND_MAIL);
		facade.RemoveCommand (SetupNotes.BACK_PSD);
	}
}
