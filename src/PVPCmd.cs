/*
 * Routes PVP notifications by name to the matching PVPProxy method; any other name is ignored.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class PVPCmd : SimpleCommand {
	public static string NAME = "PVPCmd";

	public enum ShareType {
		Guild = 1,
		World = 2,
	}

	public override void Execute (INotification notification) {
		PVPProxy proxy = Facade.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
		switch (notification.Name) {
			case "UPDATE_PVP_PANEL":
				proxy.GetPVPInfo ();
				break;

			case "CHALLENGE_PLAYER":
				proxy.ChallengePlayer();

				break;

			case "CHECK_CHALLENGE_TIME":
				proxy.CheckPVPChallengeTime();
				break;

			case "PVP_TIME_RECHARGE":
				proxy.SendEnsureRecharge();
				break;

			case "GET_PVP_RECORD_PANEL_INFO":
				proxy.GetPVPRecordInfo();
				break;

			case "REQUEST_PVP_RECORD":
				// The body must be a boxed long, or the unbox throws.
				proxy.RequestPVPRecord((long)notification.Body);
				break;
                
			case "RESET_PVP_DATA":
				proxy.ResetPVP();
				break;

			case "SHARE_PVP_RECORD":
				// Type is parsed as an integer: 2 shares to the world channel and any other number
				// to the guild; a non-numeric Type makes int.Parse throw.
				if (int.Parse (notification.Type) == (int)ShareType.World) {
					proxy.ShareWorldPVPRecord ((long)notification.Body);
				} else {
					proxy.ShareGuildPVPRecord ((long)notification.Body);
				}
				break;

			default:
				break;
		}
	}
}
