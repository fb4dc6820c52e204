using System.Linq;
using NetProtocol;
using Xunit;

public class TaskTest
{
	/// <summary>
	/// From the right bar's task button: the finished daily battle task is claimed; its alert lists
	/// the experience and goods, and the experience takes the team from level 10 to 11 with the
	/// level-up panel and the function it opens.
	/// </summary>
	[Fact]
	public void ClaimTaskAndLevelUp()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "", "tap GUI_TopRightBar/btnTask", "", "screen",
			"tap phalanx/task0/btnRead", "", "", "screen" }).ToArray());
		Assert.Contains("phalanx/task0/achName label=\"Daily Battles\"", output);
		Assert.Contains("GUI_AlertPanel/showingMessage label=\"finishDaily Battles\"", output);
		Assert.Contains("GUI_PlayerLevelUp/txtPlayerLevel1 label=\"11\"", output);
		Assert.Contains("GUI_OpenLimitFunctionPanel/txtDes label=\"Friends are open.\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerLevel label=\"11\"", output);
	}

	/// <summary>
	/// Only finished tasks are claimed: an unfinished one answers result 1 and stays as it was.
	/// </summary>
	[Fact]
	public void UnfinishedTaskIsNotClaimed()
	{
		var server = new Game.Tests.StandInServer();
		int coin = server.account.player.playerCoin;
		var down = (Ling_achievementDown)server.Call("_ClaimTasks", new Ling_achievementUp { id = new[] { 155 } });
		Assert.Equal(1, down.result);
		Assert.Equal(1, server.account.achievements.Find(t => t.id == 155).status);
		Assert.Equal(coin, server.account.player.playerCoin);
	}

	/// <summary>
	/// A claimed task gives its goods once: claiming it again gives nothing more.
	/// </summary>
	[Fact]
	public void ClaimedTaskGivesItsRewardOnce()
	{
		var server = new Game.Tests.StandInServer();
		server.account.roles.Add(new GameServer.RoleRow { id = 1 });
		server.account.currentPlayerId = 1;
		int coin = server.account.player.playerCoin;
		server.Call("_ClaimTasks", new Ling_achievementUp { id = new[] { 1 } });
		var again = (Ling_achievementDown)server.Call("_ClaimTasks", new Ling_achievementUp { id = new[] { 1 } });
		Assert.Equal(coin + 5000, server.account.player.playerCoin);
		Assert.Equal(3, server.account.achievements.Find(t => t.id == 1).status);
		Assert.Equal(1, again.result);
	}
}
