using System.Linq;
using Xunit;

public class LoginTest
{
	/// <summary>
	/// Platform login and entering the game with the account's role bring up the town with the
	/// player's data from the server.
	/// </summary>
	[Fact]
	public void LoginReachesTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Append("screen").ToArray());
		Assert.Contains("GUI_TownUIBar/txtPlayerName label=\"Hero\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"312000\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerPhysicalStrength label=\"70/70\"", output);
		Assert.DoesNotContain("GUI_Entry", output.Substring(output.LastIndexOf("> screen")));
	}

	/// <summary>
	/// The server list shows each server with its state; choosing one makes it the entry's server.
	/// </summary>
	[Fact]
	public void ChoosingAServerFromTheList()
	{
		string output = Game.Tests.Play.Run("tap GUI_Entry/btnEnter", "type GUI_LoginPanel/txtAccount player1",
			"tap GUI_LoginPanel/btnOK", "tap GUI_NoticePanel/btnClose", "tap GUI_Entry/select", "screen",
			"tap GUI_SelectServer/ph/server1", "screen");
		Assert.Contains("ph/server0/state label=\"Maintaining\"", output);
		Assert.Contains("GUI_Entry/server label=\"Server 2: Stand-in 2\"", output);
	}

	/// <summary>
	/// When the server goes away the offline alert shows; the next request connects again, logs in
	/// again (10001) and is answered.
	/// </summary>
	[Fact]
	public void ADroppedConnectionShowsTheAlertAndReconnects()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			Game.Tests.Play.RestartServer, "", "", "screen", "tap GUI_TownUIBar/btnChat", "", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_Alert/txtContent label=\"The connection to the server is lost.\"", screens[2]);
		Assert.Contains("GUI_ChatPanel/move/news/item0/content label=\"Borin fought Cato \"", screens[3]);
	}
}
