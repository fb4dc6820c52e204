using Xunit;

public class StartTest
{
	/// <summary>
	/// The boot object starts InitializeModule, the splash hands on to LoginModule, and the login
	/// screen shows with its version label from the text table.
	/// </summary>
	[Fact]
	public void BootShowsTheLoginScreen()
	{
		string output = Game.Tests.Play.Run("screen");
		Assert.Contains("UILayer2D/GUI_Entry/btnEnter", output);
		Assert.Contains("GUI_Entry/num label=\"Version 1.0.0\"", output);
	}
}
