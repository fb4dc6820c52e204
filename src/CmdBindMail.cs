/*
 * Handles BIND_MAIL by passing the notification's string body to SetupProxy.BindMail, which sends
 * the bind request to the server.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// 绑定邮箱
/// </summary>
public class CmdBindMail : SimpleCommand
{
	public override void Execute (INotification notification)
	{
		SetupProxy proxy = Facade.RetrieveProxy (SetupProxy.NAME) as SetupProxy;
		string mail = notification.Body as string;
		proxy.BindMail(mail);
	}
}
