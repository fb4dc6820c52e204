using System.Linq;
using Xunit;

public class TaskTest
{
	/// <summary>
	/// From the right bar's task button: the finished daily battle task is claimed; its alert lists
	/// the experience and goods, and the experience takes the team from level 10 to 11 with the
	/// level-up panel and the function it opens. An unfinished task only says so.
	/// </summary>
	[Fact]
	public void ClaimTaskAndLevelUp()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "", "tap GUI_TopRightBar/btnTask", "", "screen",
			"tap phalanx/task1/bg", "screen", "tap phalanx/task0/btnRead", "", "", "screen" }).ToArray());
		Assert.Contains("phalanx/task0/achName label=\"Daily Battles\"", output);
		Assert.Contains("GUI_Hint/content label=\"This task isn't finished yet.\"", output.Split("> screen")[2]);
		Assert.Contains("GUI_AlertPanel/showingMessage label=\"Done: Daily Battles\"", output);
		Assert.Contains("GUI_PlayerLevelUp/txtPlayerLevel1 label=\"11\"", output);
		Assert.Contains("GUI_OpenLimitFunctionPanel/txtDes label=\"Friends are open.\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerLevel label=\"11\"", output);
	}

	/// <summary>
	/// The elite task's turn (the elite chapter's second) is not cleared yet, but its previous turn
	/// is: the task is listed and its jump opens the elite chapter.
	/// </summary>
	[Fact]
	public void EliteTaskJumpsToTheNextUnclearedTurn()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "", "tap GUI_TopRightBar/btnTask", "", "screen",
			"tap phalanx/task2/btnRead", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("phalanx/task2/achName label=\"Elite Challenge\"", screens[1]);
		Assert.Contains("GUI_BattlePanel/chapterParent/GUI_Battle_Elite_0/turn2", screens[2]);
	}
}
