using System.Linq;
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
		Assert.Contains("GUI_SystemSetingPanel/m_labSound label=\"Sound off\"", output);
		Assert.Contains("GUI_Hint/content label=\"Code accepted. Rewards received.\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"320000\"", output);
	}

	/// <summary>
	/// The strength, VIP gift and arena reminders switched off are sent on close (13105) and read
	/// "Off" on a new start; one switched back on reads "On".
	/// </summary>
	[Fact]
	public void RemindersAreKeptForThePlayer()
	{
		string[] settings = { "tap pngPlayerIcon", "", "tap GUI_PlayerPanel/btnSystemSeting", "" };
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(settings).Concat(new[] {
			"tap GUI_SystemSetingPanel/m_btnStrength1", "tap GUI_SystemSetingPanel/m_btnShop1", "tap GUI_SystemSetingPanel/m_btnPVP",
			"tap GUI_SystemSetingPanel/m_btnClose", "", Game.Tests.Play.RestartPlayer }).Concat(Game.Tests.Play.IntoTown).Concat(settings).Concat(new[] {
			"screen", "tap GUI_SystemSetingPanel/m_btnPVP", "tap GUI_SystemSetingPanel/m_btnClose", "", "tap GUI_PlayerPanel/btnSystemSeting", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_SystemSetingPanel/m_labStrength1 label=\"Off\"", screens[1]);
		Assert.Contains("GUI_SystemSetingPanel/m_labShop1 label=\"Off\"", screens[1]);
		Assert.Contains("GUI_SystemSetingPanel/m_labPVP label=\"Off\"", screens[1]);
		Assert.Contains("GUI_SystemSetingPanel/m_labPVP label=\"On\"", screens[2]);
		Assert.Contains("GUI_SystemSetingPanel/m_labShop1 label=\"Off\"", screens[2]);
	}
}
