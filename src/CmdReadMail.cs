/*
 * Marks mail as read through the mail proxy: either the single id carried in the notification
 * body, or every mail id the mail manager currently holds.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class CmdReadMail : SimpleCommand
{
	public override void Execute( INotification notification )
	{
		MailProxy mail = Facade.RetrieveProxy(MailProxy.NAME) as MailProxy;

		if(notification.Name == MailNotes.READ_MAIL){
			// The body must be a boxed long; unboxing any other numeric type throws.
			mail.ReadMail(new long[]{(long)notification.Body});
		}
		else if (notification.Name == MailNotes.READ_ALL_MAIL)
		{
			mail.ReadMail(MailManager.instance.mails.ConvertAll(new System.Converter<NetProtocol.Update_mailsDown, long>(m => m.mail_id)).ToArray());
		}
	}
}
