/*
 * Mirrors the player's mailbox from three server messages. Mail headers (19004) are merged into a
 * list kept newest first, status updates (19005) change or drop headers, and mail bodies (19006)
 * are cached once per mail id. After any header change the count of unread mails (status 1) is
 * recomputed, and UPDATE_MAILS or UPDATE_MAIL_CONTENTS is dispatched so views can refresh. Init
 * must run to register the handlers.
 */
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;

public class MailManager
{
	public const string UPDATE_MAILS = "UPDATE_MAILS";

	public const string UPDATE_MAIL_CONTENTS = "UPDATE_MAIL_CONTENTS";

	public const int MAX_MAIL_COUNT = 100;

	public const byte MAIL_STATUS_UNREAD = 1;

	public const byte MAIL_STATUS_READED = 2;

	public const byte MAIL_STATUS_REMOVED = 3;

	public static List<KeyValuePair<int, int>> lastMailAttachments;

	private List<Update_mailsDown> _mails = new List<Update_mailsDown>();

	private List<Update_mail_content_down> _mailContents = new List<Update_mail_content_down>();

	private int _readableMailNum;

	private long _showingMailId;

	private static MailManager _instance = new MailManager();

	public int readableMailNum
	{
		get
		{
			return this._readableMailNum;
		}
		set
		{
			this._readableMailNum = value;
		}
	}

	public bool isHaveReadableMail
	{
		get
		{
			return this.readableMailNum > 0;
		}
	}

	public List<Update_mailsDown> mails
	{
		get
		{
			return this._mails;
		}
	}

	public List<Update_mail_content_down> mailContents
	{
		get
		{
			return this._mailContents;
		}
	}

	public long showingMailId
	{
		get
		{
			return this._showingMailId;
		}
		set
		{
			this._showingMailId = value;
		}
	}

	public static MailManager instance
	{
		get
		{
			return MailManager._instance;
		}
	}

	public MailManager()
	{
		// A second instance only logs a message; unlike ItemManager, it is still created.
		if (MailManager._instance != null)
		{
			JZLog.Log("Please use instance to get MailManager");
		}
	}

	public void Init()
	{
		ProtocolManager.AddListener<PtAction<Update_mailsDown[]>>(19004, new PtAction<Update_mailsDown[]>(this._OnUpdateMails));
		ProtocolManager.AddListener<PtAction<Update_mail_statusDown[]>>(19005, new PtAction<Update_mail_statusDown[]>(this._OnUpdateMailStatus));
		ProtocolManager.AddListener<PtAction<Update_mail_content_down>>(19006, new PtAction<Update_mail_content_down>(this._OnUpdateMailContents));
	}

	private void _OnUpdateMailStatus(int errCode, Update_mail_statusDown[] down)
	{
		Update_mail_statusDown[] array = down;
		for (int i = 0; i < array.Length; i++)
		{
			Update_mail_statusDown s = array[i];
			// Status 3 (MAIL_STATUS_REMOVED) drops both the header and any cached body. Other
			// statuses are copied onto the header, and ids that are not held are skipped.
			if (s.status == 3)
			{
				Update_mailsDown update_mailsDown = this._mails.Find((Update_mailsDown m) => m.mail_id == s.mail_id);
				if (update_mailsDown != null)
				{
					this._mails.Remove(update_mailsDown);
				}
				else
				{
					JZLog.LogError("_OnUpdateMailStatus: Not exist mail(" + s.mail_id + ") in mail list.");
				}
				Update_mail_content_down update_mail_content_down = this.mailContents.Find((Update_mail_content_down m) => m.mail_id == s.mail_id);
				if (update_mail_content_down != null)
				{
					this.mailContents.Remove(update_mail_content_down);
				}
			}
			else
			{
				Update_mailsDown update_mailsDown2 = this._mails.Find((Update_mailsDown m) => m.mail_id == s.mail_id);
				if (update_mailsDown2 != null)
				{
					update_mailsDown2.status = s.status;
				}
			}
		}
		this._ResetReadableMailNum();
		EventManager.Dispatch(MailManager.instance, "UPDATE_MAILS", new object[0]);
	}

	private void _OnUpdateMails(int errCode, Update_mailsDown[] down)
	{
		// An empty batch changes nothing and dispatches no event.
		if (down.Length > 0)
		{
			Update_mailsDown[] array = down;
			for (int i = 0; i < array.Length; i++)
			{
				Update_mailsDown d = array[i];
				// Headers already held under the same mail_id are not replaced, and removed mails
				// are never added.
				if (!this._mails.Exists((Update_mailsDown m) => m.mail_id == d.mail_id) && d.status != 3)
				{
					this._mails.Add(d);
				}
			}
			// Comparing negated stamps sorts in descending order: stamps 5 and 9 become -5 and -9,
			// so the mail stamped 9 comes first.
			this._mails.Sort((Update_mailsDown a, Update_mailsDown b) => (-a.stamp).CompareTo(-b.stamp));
			this._ResetReadableMailNum();
			EventManager.Dispatch(MailManager.instance, "UPDATE_MAILS", new object[0]);
		}
	}

	private void _OnUpdateMailContents(int errCode, Update_mail_content_down down)
	{
		// Only the first body received for a mail id is kept; a repeat, or a non-zero error code,
		// dispatches nothing.
		if (errCode == 0 && !this.mailContents.Exists((Update_mail_content_down m) => m.mail_id == down.mail_id))
		{
			this.mailContents.Add(down);
			EventManager.Dispatch(MailManager.instance, "UPDATE_MAIL_CONTENTS", new object[0]);
		}
	}

	private void _ResetReadableMailNum()
	{
		// Recounted from scratch each time, so it always matches the current list.
		this.readableMailNum = 0;
		foreach (Update_mailsDown current in this.mails)
		{
			if (current.status == 1)
			{
				this.readableMailNum++;
			}
		}
	}
}
