using System.Linq;
using System.Reflection;
using NetProtocol;
using Xunit;

public class ChatTest
{
	/// <summary>
	/// The town's horn scrolls the server's notice; the chat button opens world chat with its
	/// messages and free count; an empty message is not sent; a message sent shows first and
	/// spends a free time; the guild channel shows the guild's messages; closing hides the chat and brings back its button;
	/// reopened 8 s after a message, the chat waits only the rest of the 10 s before the next.
	/// </summary>
	[Fact]
	public void SendingAWorldMessageShowsIt()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "", "", "screen",
			"tap GUI_TownUIBar/btnChat", "", "", "", "tap GUI_ChatPanel/send", "", "screen",
			"type GUI_ChatPanel/move/input hi all", "tap GUI_ChatPanel/send", "", "", "screen",
			"tap GUI_ChatPanel/guild", "", "screen", "tap GUI_ChatPanel/close", "", "screen", "", "", "", "", "",
			"tap GUI_TownUIBar/btnChat", "type GUI_ChatPanel/move/input two" }).Concat(Enumerable.Repeat("", 7)).Concat(new[] { "tap GUI_ChatPanel/send", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Matches("GUI_TownUIBar/horn/Labtxt label=\"(Borin recruited Lina in the tavern!|Cato reached VIP 3!)\"", screens[1]);
		Assert.Contains("news/item0/content label=\"Borin fought Cato \"", screens[2]);
		Assert.Contains("news/item1/content label=\"Hello, world!\"", screens[2]);
		Assert.DoesNotContain("news/item2", screens[2]);
		Assert.Contains("GUI_ChatPanel/Num label=\"Free messages: 3\"", screens[2]);
		Assert.Contains("news/item0/content label=\"hi all\"", screens[3]);
		Assert.Contains("news/item2/content label=\"Hello, world!\"", screens[3]);
		Assert.Contains("GUI_ChatPanel/Num label=\"Free messages: 2\"", screens[3]);
		Assert.Contains("news/item0/content label=\"Guild fight tonight.\"", screens[4]);
		Assert.DoesNotContain("GUI_ChatPanel", screens[5].Split("> tap")[0]);
		Assert.Contains("GUI_TownUIBar/btnChat", screens[5]);
		Assert.Contains("news/item0/content label=\"two\"", screens[6]);
	}

	/// <summary>
	/// A fight shared in world chat (28003) opens with both sides, close and 'again'; 'again' replays
	/// its recording, whose kills end it long before the fight's time runs out, to the sharer's victory,
	/// then the panel offers only the replay's end buttons, whose fight data opens; leaving the replay
	/// goes back to the chat and the shared fight in its first mode.
	/// </summary>
	[Fact]
	public void SharedFightIsReplayedFromTheChat()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "tap GUI_TownUIBar/btnChat", "", "", "",
			"tap GUI_ChatPanel/move/news/item0", "", "", "screen", "tap GUI_ChatGuildPanel/goParent1/again" }).Concat(Enumerable.Repeat("", 40))
			.Concat(new[] { "screen", "tap GUI_ChatGuildPanel/goParent2/btnFightDataRecord", "", "screen", "tap GUI_DotaDataUI/btnClose", "",
				"tap GUI_ChatGuildPanel/goParent2/btnExitReplay", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_ChatGuildPanel/name2 label=\"Cato\"", screens[1]);
		Assert.Contains("GUI_ChatGuildPanel/goParent1/again", screens[1]);
		Assert.DoesNotContain("GUI_ChatGuildPanel/goParent2", screens[1]);
		Assert.Contains("GUI_ChatGuildPanel/goParent2/btnExitReplay", screens[2]);
		Assert.DoesNotContain("GUI_ChatGuildPanel/goParent1", screens[2]);
		Assert.Contains("GUI_ChatGuildPanel/winOrLose1 sprite=Victory", screens[2]);
		Assert.Contains("GUI_DotaDataUI/btnClose", screens[3]);
		Assert.Contains("GUI_ChatGuildPanel/goParent1", screens[4]);
		Assert.DoesNotContain("GUI_ChatGuildPanel/goParent2", screens[4]);
		Assert.DoesNotContain("GUI_DotaUI", screens[4]);
		Assert.DoesNotContain("Exception", output);
	}

	static Get_msgDown _Msg(byte type, int time)
	{
		return new Get_msgDown { type = type, time = time, content = type + ":" + time };
	}

	static void _Call(string method, params object[] args)
	{
		typeof(ChatManager).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(ChatManager.instance, args);
	}

	/// <summary>
	/// A fetched list replaces the channel of its messages, newest first; pushed messages go on top,
	/// each in its own channel and the newest of a batch first, and the channel keeps at most
	/// MAX_CHAT_COUNT.
	/// </summary>
	[Fact]
	public void ChannelsKeepTheNewestMessages()
	{
		_Call("_OnGetNews", 0, new Get_msg_list { chatTimes = 4, chatList = new[] { _Msg(1, 10), _Msg(1, 30), _Msg(1, 20) } });
		Assert.Equal(new[] { 30, 20, 10 }, ChatManager.instance.newsGuild.Select(m => m.time));
		Assert.Equal(4, ChatManager.instance.ChatTimes);

		_Call("_OnGetNews", 0, new Get_msg_list { chatList = new[] { _Msg(2, 1) } });
		for (int i = 0; i < ChatManager.MAX_CHAT_COUNT; i++) _Call("_UpdateNews", 0, new[] { _Msg(2, 100 + i) });
		Assert.Equal(ChatManager.MAX_CHAT_COUNT, ChatManager.instance.newsWorld.Count);
		Assert.Equal(100 + ChatManager.MAX_CHAT_COUNT - 1, ChatManager.instance.newsWorld[0].time);
		Assert.DoesNotContain(ChatManager.instance.newsWorld, m => m.time == 1);
		Assert.Equal(3, ChatManager.instance.newsGuild.Count);

		_Call("_UpdateNews", 0, new[] { _Msg(1, 40), _Msg(2, 300), _Msg(1, 50) });
		Assert.Equal(new[] { 50, 40, 30, 20, 10 }, ChatManager.instance.newsGuild.Select(m => m.time));
		Assert.Equal(300, ChatManager.instance.newsWorld[0].time);
	}

	/// <summary>
	/// A horn notice fills #1, #2 ... from its parameters, and the horn keeps the last five.
	/// </summary>
	[Fact]
	public void HornKeepsTheLastFiveNotices()
	{
		TPLManager.instance.horntplItems = new[] { new HornList { id = 1, content = "#1 got #2" } };
		var proxy = new HornProxy();
		proxy.OnRegister();
		MethodInfo notice = typeof(HornManager).GetMethod("_OnSystemNotice", BindingFlags.Instance | BindingFlags.NonPublic);
		for (int i = 0; i < 6; i++) notice.Invoke(HornManager.instance, new object[] { 0, new System_noticeDown { notice_id = 1, notice_params = new[] { "P" + i, "x" } } });
		proxy.OnRemove();
		Assert.Equal(new[] { "P1 got x", "P2 got x", "P3 got x", "P4 got x", "P5 got x" }, proxy.txtSave);
	}
}
