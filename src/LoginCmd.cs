/*
 * A PureMVC command that looks up the registered LoginProxy and starts its platform login.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine;

public class LoginCmd:SimpleCommand 
{
	public LoginCmd()
	{
	}
	
	public override void Execute (INotification notification)
	{
		LoginProxy loginProxy = base.Facade.RetrieveProxy(LoginProxy.NAME) as LoginProxy;
		loginProxy.PlatformLogin();
	}
}
