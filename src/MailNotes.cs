/*
 * Notification names for the mail commands and mediator; each string equals its constant's name.
 */
using UnityEngine;
using PureMVC.Patterns;

/// <summary>
/// 事件命令名称
/// </summary>
public class MailNotes 
{
	public const string SHOW_MAIL_PANEL = "SHOW_MAIL_PANEL";
	
	public const string HIDE_MAIL_PANEL = "HIDE_MAIL_PANEL";

	public const string UPDATE_MAILS = "UPDATE_MAILS";

	public const string READ_MAIL = "READ_MAIL";
	public const string READ_ALL_MAIL = "READ_ALL_MAIL";
	
	/// <summary>
	/// Handled by the mediator to show the attachments just received.
	/// </summary>
	public const string READ_MAIL_COMPLETE = "READ_MAIL_COMPLETE";
	
	public const string SHOW_MAIL_DETAILS_PANEL = "SHOW_MAIL_DETAILS_PANEL";
}
