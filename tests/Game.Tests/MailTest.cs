using System.Linq;
using System.Reflection;
using NetProtocol;
using Xunit;

public class MailTest
{
	/// <summary>
	/// The mail button lists the mails; read-all asks first while a mail has attachments; opening a
	/// mail fetches its text, reading it claims its goods and gold (the reward popup, the coin) and
	/// removes it; read-all then reads the last one, and once none is unread it says there is none.
	/// </summary>
	[Fact]
	public void ReadingAMailClaimsItsAttachments()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "", "",
			"tap center/btnMail", "", "", "screen", "tap GUI_MailBox/btnReadAll", "", "screen", "tap GUI_Alert/btnCancel", "",
			"tap list/mail0", "", "", "screen", "tap GUI_MailDetails/buttonRead", "", "", "screen",
			"tap GUI_MailBox/btnReadAll", "", "", "tap GUI_MailBox/btnReadAll", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("list/mail0/labelTitle label=\"Welcome gift\"", screens[1]);
		Assert.Contains("list/mail0/labelDate label=\"2025/12/14\"", screens[1]);
		Assert.Contains("GUI_Alert/txtContent label=\"Collect all the mail's attachments?\"", screens[2]);
		Assert.Contains("GUI_MailDetails/labelContent label=\"A gift for joining us.\"", screens[3]);
		Assert.Contains("GUI_MailDetails/labelRead label=\"Collect\"", screens[3]);
		Assert.Contains("GUI_AlertPanel/content/item0/txtCount label=\"2\"", screens[4]);
		Assert.Contains("GUI_AlertPanel/content/item1/imgIcon sprite=goldicon", screens[4]);
		Assert.Contains("txtPlayerCoin label=\"312500\"", screens[4]);
		Assert.Contains("list/mail0/labelTitle label=\"Server news\"", screens[4]);
		Assert.DoesNotContain("list/mail1", screens[4]);
		Assert.Contains("GUI_Notify", screens[5]);
		Assert.Contains("label=\"No mail.\"", screens[5]);
	}

	static void _Call(string method, params object[] args)
	{
		typeof(MailManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MailManager.instance, args);
	}

	static Update_mailsDown _Mail(long id, int stamp)
	{
		return new Update_mailsDown { mail_id = id, status = MailManager.MAIL_STATUS_UNREAD, stamp = stamp, title = "m" + id, sender = "s", mail_attach_items = new Mail_attach_items[0] };
	}

	/// <summary>
	/// Pushed mails are kept once each, newest first; a status 2 marks one read and a status 3
	/// removes it with its cached text; the unread count follows.
	/// </summary>
	[Fact]
	public void MailStatusesReadAndRemove()
	{
		MailManager.instance.mails.Clear();
		MailManager.instance.mailContents.Clear();
		_Call("_OnUpdateMails", 0, new[] { _Mail(1, 100), _Mail(2, 300), _Mail(3, 200) });
		_Call("_OnUpdateMails", 0, new[] { _Mail(2, 300) });
		_Call("_OnUpdateMailContents", 0, new Update_mail_content_down { mail_id = 3, content = "c" });
		Assert.Equal(new long[] { 2, 3, 1 }, MailManager.instance.mails.Select(m => m.mail_id));
		Assert.Equal(3, MailManager.instance.readableMailNum);

		_Call("_OnUpdateMailStatus", 0, new[] {
			new Update_mail_statusDown { mail_id = 2, status = MailManager.MAIL_STATUS_READED },
			new Update_mail_statusDown { mail_id = 3, status = MailManager.MAIL_STATUS_REMOVED } });
		Assert.Equal(new long[] { 2, 1 }, MailManager.instance.mails.Select(m => m.mail_id));
		Assert.Empty(MailManager.instance.mailContents);
		Assert.Equal(1, MailManager.instance.readableMailNum);
		Assert.True(MailManager.instance.isHaveReadableMail);
	}

	/// <summary>
	/// Opening the mailbox with 100 mails tells the player it is full.
	/// </summary>
	[Fact]
	public void FullMailboxIsNoticed()
	{
		System.Reflection.Assembly.Load(typeof(UIPanel).Assembly.GetName());
		if (Pool.instance == null) new UnityEngine.GameObject("Pool", typeof(Pool));
		MailManager.instance.mails.Clear();
		for (int i = 0; i < MailManager.MAX_MAIL_COUNT; i++) MailManager.instance.mails.Add(_Mail(i + 1, i));
		Pool.Get("GUI_MailBox", Scene.Instance.uiLayer2D);
		UnityEngine.EngineLoop.RunFrame(0.1f);
		MailManager.instance.mails.Clear();
		Notify notify = Scene.Instance.uiLayer2D.GetComponentInChildren<Notify>();
		Assert.NotNull(notify);
		Assert.Equal(JZWLEngine.Managers.OTManager.Get("mails_full"), notify.txtContent.text);
	}
}
