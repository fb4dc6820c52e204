using System.Linq;
using NetProtocol;
using Xunit;

public class SetupTest
{
	/// <summary>
	/// From the profile's settings: the sound turned off stays off when the settings open again,
	/// and an exchange code gives its gold.
	/// </summary>
	[Fact]
	public void SoundSettingAndExchangeCode()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap pngPlayerIcon", "", "tap GUI_PlayerPanel/btnSystemSeting", "", "tap GUI_SystemSetingPanel/m_btnSound",
			"tap GUI_SystemSetingPanel/m_btnClose", "", "tap GUI_PlayerPanel/btnSystemSeting", "",
			"tap GUI_SystemSetingPanel/m_btnExchange", "", "type GUI_ExchangeCodeInputPanel/m_Input GIFT2026",
			"tap GUI_ExchangeCodeInputPanel/m_btnEnter", "", "", "screen" }).ToArray());
		Assert.Contains("GUI_SystemSetingPanel/m_labSound label=\"sound_close\"", output);
		Assert.Contains("GUI_Hint/content label=\"setup_exchange_success\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"320000\"", output);
	}

	/// <summary>
	/// A malformed mail is refused; a good one binds once and answers the password; a second
	/// binding is refused.
	/// </summary>
	[Fact]
	public void MailBindsOnceAndOnlyWellFormed()
	{
		var server = new Game.Tests.StandInServer();
		Assert.Null(server.Call("_BindMail", new BindMailUp { mail = "player.example.com" }));
		Assert.Equal(1, server.errCode);
		var down = (BindMailDown)server.Call("_BindMail", new BindMailUp { mail = "player@example.com" });
		Assert.Equal(0, server.errCode);
		Assert.Equal(server.account.mailPassword, down.psd);
		server.Call("_BindMail", new BindMailUp { mail = "other@example.com" });
		Assert.Equal(1, server.errCode);
		Assert.Equal("player@example.com", server.account.mail);
	}

	/// <summary>
	/// A code gives its goods once; a second use and an unknown code fail.
	/// </summary>
	[Fact]
	public void CodeGivesItsGoodsOnce()
	{
		var server = new Game.Tests.StandInServer();
		int diamond = server.account.player.playerDiamond;
		server.Call("_UseCode", server.account.invitationCodes, "FRIEND42");
		server.Call("_UseCode", server.account.invitationCodes, "FRIEND42");
		Assert.Equal(1, server.errCode);
		server.Call("_UseCode", server.account.exchangeCodes, "NOPE");
		Assert.Equal(1, server.errCode);
		Assert.Equal(diamond + 50, server.account.player.playerDiamond);
	}
}
