using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// Sends today's claim; the server picks the day, so the note needs no body.
/// </summary>
public class GetSignInRewardCmd : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		SignInProxy proxy = Facade.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
		proxy.GetSignInReward();
	}
}
