using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// 找回密码
/// </summary>
public class CmdBackPsd : SimpleCommand
{
	/// <summary>
	/// No body: the proxy sends the bound mail to the server, which mails the password back.
	/// </summary>
	public override void Execute (INotification notification)
	{
		SetupProxy proxy = Facade.RetrieveProxy (SetupProxy.NAME) as SetupProxy;
		proxy.BackPsd ();
	}
}
