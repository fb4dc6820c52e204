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
}
