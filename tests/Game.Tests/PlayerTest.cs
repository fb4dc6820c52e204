using System.Linq;
using System.Reflection;
using NetProtocol;
using Xunit;

public class PlayerTest
{
	/// <summary>
	/// From the town's portrait: the profile, the empty-name check, a random name taken free, a
	/// second name paid with 100 diamonds through the charge panel, then the second icon.
	/// </summary>
	[Fact]
	public void RenameFreeThenPaidAndChangeIcon()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap pngPlayerIcon", "", "tap GUI_PlayerPanel/btnMotifyName", "", "tap GUI_PlayerMotifyNamePanel/btnOk", "", "screen",
			"tap GUI_PlayerMotifyNamePanel/btnRand", "tap GUI_PlayerMotifyNamePanel/btnOk", "tap GUI_Alert/btnOK", "", "",
			"tap GUI_PlayerPanel/btnMotifyName", "", "type GUI_PlayerMotifyNamePanel/inputName Zelda", "tap GUI_PlayerMotifyNamePanel/btnOk", "",
			"tap GUI_PlayerMotifyNameChargePanel/btnOk", "", "", "tap GUI_PlayerPanel/btnMotifyPlayerIcon", "", "tap GUI_PlayerMotifyIconPanel/icon2", "", "", "screen" }).ToArray());
		Assert.Contains("GUI_Hint/content label=\"Enter a name.\"", output);
		Assert.Contains("GUI_PlayerPanel/txtPlayerName label=\"Zelda\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"400\"", output);
		Assert.Contains("GUI_PlayerPanel/playerIcon sprite=2", output);
	}

	/// <summary>
	/// The top bar's strength exchange at VIP 1: three buys at the table's prices, then the fourth
	/// sends the player to the VIP offer instead.
	/// </summary>
	[Fact]
	public void StrengthIsBoughtUpToTheVipLimit()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap btnAddPhyStrength", "", "tap GUI_ExchangePhyStrength/btnOK", "", "tap GUI_ExchangePhyStrength/btnOK", "",
			"tap GUI_ExchangePhyStrength/btnOK", "", "tap GUI_ExchangePhyStrength/btnOK", "", "screen" }).ToArray());
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"300\"", output);
		Assert.Contains("GUI_Alert/txtContent label=\"No strength purchases left today. A higher VIP level buys more. Recharge now?\"", output);
	}

	/// <summary>
	/// The name panel's bounds count a wide character twice: 2 wide ones make the minimum of 4.
	/// </summary>
	[Fact]
	public void NameLengthCountsWideCharactersTwice()
	{
		Assert.Equal(3, TextUtil.StrLength("Bob"));
		Assert.Equal(4, TextUtil.StrLength("\u52c7\u58eb"));
	}

	/// <summary>
	/// Between server updates strength comes back one point per full 6 minutes, up to the maximum.
	/// </summary>
	[Theory]
	[InlineData(1000, 42)]
	[InlineData(100000, 50)]
	public void StrengthComesBackEverySixMinutes(int secondsAgo, int strength)
	{
		typeof(PlayerManager).GetField("_player", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(PlayerManager.instance, new PlayerData { playerMaxPhysicalStrength = 50 });
		int now = (int)TimeManager.instance.GetTimeInterval(0);
		typeof(PlayerPhysicalStrengthManager).GetMethod("_OnGetPhysicalStrength", BindingFlags.Instance | BindingFlags.NonPublic)
			.Invoke(PlayerPhysicalStrengthManager.Instance, new object[] { 0, new UpdatePhysicalStrength { physicalStrength = 40, lastUpdateTime = now - secondsAgo } });
		Assert.Equal(strength, PlayerPhysicalStrengthManager.Instance.NowPlayerPhyStrength);
	}
}
