/*
 * Mediates the mail UI. It opens the mail box from the pool on SHOW_MAIL_PANEL, keeps it until
 * HIDE_MAIL_PANEL, and forwards UPDATE_MAILS to it only while it is open. It also opens a details
 * view for the mail whose id the mail manager marks as showing. After reading completes, it shows
 * one alert listing the attachments gathered in MailManager.lastMailAttachments.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using System.Collections.Generic;
using JZWLEngine.Managers;

using NetProtocol;


public class MailMediator : Mediator
{
	public static string NAME = "MailMediator";
	
	public MailMediator() : base(NAME)
	{
	}

	public override void OnRegister ()
	{
		base.OnRegister ();
		
	}

	public override void OnRemove ()
	{
		base.OnRemove ();
		
	}

	public override IList<string> ListNotificationInterests()
	{
		List<string> result = new List<string>();
		
		result.Add(MailNotes.SHOW_MAIL_PANEL);
		result.Add(MailNotes.HIDE_MAIL_PANEL);
		result.Add(MailNotes.READ_MAIL_COMPLETE);
		result.Add(MailNotes.UPDATE_MAILS);
		result.Add(MailNotes.SHOW_MAIL_DETAILS_PANEL);

	

		return result;
	}
	
	private MailPanel _mailPanel;
	public override void HandleNotification( INotification notification )
	{
		switch(notification.Name)
		{
		case MailNotes.SHOW_MAIL_PANEL:
		{
			// The panel stays referenced so later hide and update notes can reach it.
			GameObject mailObj = Pool.Get("GUI_MailBox",Scene.Instance.uiLayer2D);
			_mailPanel = mailObj.GetComponent<MailPanel>();
		}
			break;
			
		case MailNotes.HIDE_MAIL_PANEL:
		{
			// Closing clears the reference, so later updates are dropped until the box is shown
			// again.
			if(_mailPanel != null){
				_mailPanel.ToClosePanel();
				_mailPanel = null;
			}
		break;
		}
		case MailNotes.UPDATE_MAILS:
		{
			if(_mailPanel != null){
				_mailPanel.UpdateMails();
			}
		}
			break;

		case MailNotes.READ_MAIL_COMPLETE:
		{
			_ShowConfirmPanel();
		}
			break;
		case MailNotes.SHOW_MAIL_DETAILS_PANEL:
			{
				_ShowMailDetailsPanel();
			}
			break;
		}
	}
	void _ShowMailDetailsPanel(){

		// Nothing opens when no held mail matches showingMailId.
		Update_mailsDown mail = MailManager.instance.mails.Find((m)=>{return m.mail_id == MailManager.instance.showingMailId;});
		if(mail!=null){
			GameObject mailObj = Pool.Get("GUI_MailDetails",Scene.Instance.uiLayer2D);
			MailDetails mailDetails = mailObj.GetComponent<MailDetails>();
			mailDetails.UpdateContent(mail);
		}

	}
	void _ShowConfirmPanel()
	{
		if(MailManager.lastMailAttachments != null && MailManager.lastMailAttachments.Count>0)
		{
			GameObject go = Pool.Get("GUI_AlertPanel",Scene.Instance.uiLayer2D);
			go.GetComponent<AlertPanel>().SetAlertInfo(OTManager.Get("had_recevice_mail"),MailManager.lastMailAttachments, null,null);
			// Cleared after showing, so the same attachments are not announced twice.
			MailManager.lastMailAttachments = null;
		}
	}
}
