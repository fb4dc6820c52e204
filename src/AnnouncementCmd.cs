/*
 * Runs on ACTION_CLICK with the clicked announcement as its body. Browser entries open their
 * effect string as a URL, the six module types show the description view, and other types do
 * nothing.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
public class AnnouncementCmd : SimpleCommand
{
	public static string NAME = "AnnouncementCmd";
	public AnnouncementCmd()
	{
	}
	override public void Execute(INotification notification)
	{
		// Notifications with no body do nothing; the body is expected to be an
		// AnnouncementTplItem.
		if(notification.Body != null)
		{
			AnnouncementTplItem entity = notification.Body as AnnouncementTplItem;
			switch(entity.type)
			{
			case AnnouncementType.heroList:
				SendNotification("SHOW_DESCVIEW_PANEL", entity);
				break;
			case AnnouncementType.activeLevel:
				SendNotification("SHOW_DESCVIEW_PANEL", entity);
				break;
			case AnnouncementType.chargeStore:
				SendNotification("SHOW_DESCVIEW_PANEL", entity);
				break;
			case AnnouncementType.boxUI:
				SendNotification("SHOW_DESCVIEW_PANEL", entity);
				break;
			case AnnouncementType.PvPModule:
				SendNotification("SHOW_DESCVIEW_PANEL", entity);
				break;
			case AnnouncementType.ghModule:
				SendNotification("SHOW_DESCVIEW_PANEL", entity);
				break;
			case AnnouncementType.browser:
				// For browser entries, the effect field holds the address to open.
				Application.OpenURL(entity.effect);
				break;
			case AnnouncementType.weixin:
				break;
			default:
				break;
			}
		}
	}
}
