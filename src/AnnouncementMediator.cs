/*
 * Creates and recycles the announcement panel and its description view from pooled prefabs in
 * response to notifications. Each view is made only when its field is null, so repeated show
 * notifications reuse one instance.
 */
using PureMVC.Patterns;
using PureMVC.Interfaces;
using Config;
using System.Collections.Generic;
using UnityEngine;
public class AnnouncementMediator:Mediator
{
	public static new string NAME="AnnouncementMediator";

	private AnnouncementDescView _DescView;

	private AnnouncementPanel _UI;
	public AnnouncementMediator():base(NAME)
	{
		
	}
	public override void OnRemove()
	{
		if(_UI != null)
		{
			// Removing the mediator also returns an open panel to the pool.
			Pool.Recycle(_UI.gameObject);
			_UI = null;
		}
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}
	
	public override IList<string> ListNotificationInterests()
	{
		// CREATE_DESC is listed but has no case below, so it is received and ignored.
		List<string> list=new List<string>();
		list.Add("CREATE_DESC");
		list.Add("SHOW_ANNOUNCEMENT_PANEL");
		list.Add("HIDE_ANNOUNCEMENT_PANEL");
		list.Add("SHOW_DESCVIEW_PANEL");
		return list;
	}
	
	public override void HandleNotification(INotification notification)
	{
		AnnouncementTplItem entity;
		// The body is cast once for all cases, and only SHOW_DESCVIEW_PANEL uses it.
		entity = notification.Body as AnnouncementTplItem;
		switch (notification.Name)
		{
		case "SHOW_ANNOUNCEMENT_PANEL":
			if(_UI == null)
			{
				GameObject go = Pool.Get("GUI_AnnouncementPanel", Scene.Instance.uiLayer2D);
				_UI = go.GetComponent<AnnouncementPanel>();
				_UI.setData();
			}
			break;
		case "HIDE_ANNOUNCEMENT_PANEL":
			if(_UI != null)
			{
				Pool.Recycle(_UI.gameObject);
				_UI = null;
			}
			break;
		case "SHOW_DESCVIEW_PANEL":
			if(_DescView == null)
			{
				GameObject go = Pool.Get("GUI_AnnouncementActionDesc", Scene.Instance.uiLayer2D);
				_DescView = go.GetComponent<AnnouncementDescView>();
				_DescView.entity = entity;
			}
			break;

		}
	}
}
