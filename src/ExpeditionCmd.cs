/*
 * Routes expedition notifications by name to the matching ExpeditionProxy method, looking up the
 * proxy from the facade on every call. "GET_EXPEDITION_RESULT", "EXPEDITIONFIGHT" and any
 * unrecognised name do nothing here.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using NetProtocol ;
using UnityEngine;

public class ExpeditionCmd : SimpleCommand
{
    /// <summary>
    /// The new modifier hides an inherited static NAME with this command's own value.
    /// </summary>
    public new static string NAME = "ExpeditionCmd";

    public override void Execute(INotification notification)
    {
        ExpeditionProxy homeG3kProxy = Facade.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;

        switch (notification.Name)
        {
			
            case "SAVE_EXPEDITIONPANEL_POS":
                // The body must be a boxed Vector3, otherwise this unboxing cast throws.
                homeG3kProxy.SaveExpedionPanelPos((Vector3)notification.Body);
                break;
            case "GET_EXPEDITION_DATA":
                homeG3kProxy.GetExpeditionData();
                break;
            case "GET_EXPEDITION_HERODATA":
                // The proxy's currentSelectLevel is narrowed to short before it is passed on.
                homeG3kProxy.CheckExpeditionHeroData((short)homeG3kProxy.currentSelectLevel);
                break;
            case "GET_EXPEDITION_RESULT":
                break;
			case "GET_EXPEDITION_REWARD":
				homeG3kProxy.GetExpeditionReward();
				break;
			case "RESET_EXPEDITION_DATA":
				homeG3kProxy.SendResetExpedition();
				break;
			case "EXPEDITIONFIGHT":
				break;
            default:
                break;
        }
    }
}
