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
		Assert.Contains("GUI_Hint/content label=\"please_input_name\"", output);
		Assert.Contains("GUI_PlayerPanel/txtPlayerName label=\"Zelda\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"400\"", output);
		Assert.Contains("GUI_PlayerPanel/playerIcon sprite=2", output);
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
	/// Once the free rename is used, a rename without 100 diamonds fails and changes nothing.
	/// </summary>
	[Fact]
	public void PaidRenameWithoutDiamondsFails()
	{
		var server = new Game.Tests.StandInServer();
		server.account.roles.Add(new GameServer.RoleRow { id = 1, name = "Old" });
		server.account.currentPlayerId = 1;
		server.account.player.playerName = "Old";
		server.account.player.hadMotifyName = 1;
		server.account.player.playerDiamond = 99;
		server.Call("_MotifyPlayerInfo", new Motify_Player_Info_Up { type = 1, name = "NewName" });
		Assert.NotEqual(0, server.errCode);
		Assert.Equal("Old", server.account.player.playerName);
		Assert.Equal(99, server.account.player.playerDiamond);
	}

	/// <summary>
	/// Experience past the level's threshold raises the level, adds the level's strength and the
	/// table's growth of the maximum (data_player: level 10 to 11, +10 strength, max +1).
	/// </summary>
	[Fact]
	public void ExperiencePastTheThresholdLevelsUp()
	{
		var server = new Game.Tests.StandInServer();
		server.account.roles.Add(new GameServer.RoleRow { id = 1 });
		server.account.currentPlayerId = 1;
		PlayerData p = server.account.player;
		int strength = server.account.strength.physicalStrength, max = p.playerMaxPhysicalStrength;
		server.Call("_AddExp", 5500 - p.playerExp);
		Assert.Equal(11, p.playerLevel);
		Assert.Equal(strength + 10, server.account.strength.physicalStrength);
		Assert.Equal(max + 1, p.playerMaxPhysicalStrength);
	}

	/// <summary>
	/// Buying strength costs the row of the day's buys; past the rows open to the VIP level it fails.
	/// </summary>
	[Fact]
	public void BuyingStrengthStopsAtTheVipLimit()
	{
		var server = new Game.Tests.StandInServer();
		PlayerData p = server.account.player;
		p.playerVipLevel = 0;
		int diamond = p.playerDiamond, strength = server.account.strength.physicalStrength;
		server.Call("_BuyStrength", (object)null);
		server.Call("_BuyStrength", (object)null);
		Assert.Equal(0, server.errCode);
		Assert.Equal(diamond - 100, p.playerDiamond);
		Assert.Equal(strength + 240, server.account.strength.physicalStrength);
		server.Call("_BuyStrength", (object)null);
		Assert.Equal(1, server.errCode);
		Assert.Equal(2, p.playerexchangePs);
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
