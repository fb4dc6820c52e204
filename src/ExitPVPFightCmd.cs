/*
 * Handles its notification by writing a single log line and changing no state.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using JZWLEngine.Managers;

public class ExitPVPFightCmd : SimpleCommand {
	public ExitPVPFightCmd() {
	}

	public override void Execute(INotification notification)
	{
		JZLog.Log ("PVP战斗结束");
	}
}
