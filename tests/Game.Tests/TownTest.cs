using System.Linq;
using Xunit;

public class TownTest
{
	/// <summary>
	/// The town's right bar opens with its module buttons and closes again with its up button.
	/// </summary>
	[Fact]
	public void RightBarOpensAndCloses()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "screen", "tap GUI_TopRightBar/btnUp", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_TopRightBar/btnHero", screens[1]);
		Assert.DoesNotContain("GUI_TopRightBar", screens[2]);
		Assert.DoesNotContain("Exception", output);
	}
}
