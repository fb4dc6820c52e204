/*
 * Builds battle data from the replay bytes in the notification body and adds the battle module
 * once LoadFlightHero reports completion.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class EnterPVPRePlayCmd : SimpleCommand {
	public EnterPVPRePlayCmd() {
	}

	public override void Execute(INotification notification)
	{
		JZLog.Log ("EnterPVPRePlayCmd");
		byte[] bytes = notification.Body as byte[];
		MutualDotaData data = DotaProxy.BuildReplayMutualDotaData(bytes, true);
		VersionHelper.instance.LoadFlightHero(data, () => { ModuleManager.instance.AddAdditionalModule(typeof(DotaModule), data); } );
	}
}
