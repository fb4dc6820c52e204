/*
 * Starts a battle from the MutualDotaData in the notification body. For a simulation it calls
 * LoadFlightHero and switches to DotaModule with the same data only inside its callback.
 */
using UnityEngine;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using JZWLEngine.Net;
using JZWLEngine.Net.Protocol;

public class EnterDotaCmd : PureMVC.Patterns.SimpleCommand 
{
	public override void Execute (INotification notification)
	{
		MutualDotaData data = notification.Body as MutualDotaData;
		if(data.isSimulation)
		{
			VersionHelper.instance.LoadFlightHero(data,()=>{
				ModuleManager.instance.GotoModule(typeof(DotaModule), data, null);
			});
		}else
		{
			JZLog.Log("TODO: Send to Server to start dota fight.");
		}
	}
}
