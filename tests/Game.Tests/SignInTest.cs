using System.Linq;
using System.Reflection;
using NetProtocol;
using Xunit;

public class SignInTest
{
	/// <summary>
	/// From the town's sign-in button (a second tap keeps the open panel): today's day (the third,
	/// VIP 1) is claimed twice over for the VIP 1 player, and tapping it again shows the already
	/// signed day's goods.
	/// </summary>
	[Fact]
	public void SignTodayWithTheVipDouble()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnSignIn", "", "tap GUI_TownUIBar/btnSignIn", "", "tap phalanx/day2", "", "", "screen",
			"tap GUI_GetSignInRewardPanel/Mask", "tap phalanx/day2", "", "screen" }).ToArray());
		Assert.Contains("GUI_SignInPanel/txtSignTimeCount label=\"3\"", output);
		Assert.Contains("reward1/m_labInfor label=\"Double at VIP 1\"", output);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"540\"", output);
		Assert.Contains("GUI_SignInRewardItemInfoPanel/txtItemName label=\"Diamond\"", output);
	}

	/// <summary>
	/// After today's claim the day's VIP extra is open only once the VIP level reaches the day's.
	/// </summary>
	[Theory]
	[InlineData(1, false)]
	[InlineData(2, true)]
	public void VipExtraClaimOpensAtTheDaysVipLevel(byte vip, bool open)
	{
		typeof(PlayerManager).GetField("_player", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(PlayerManager.instance, new PlayerData { playerVipLevel = vip });
		Daily_sign_tplDown data = new Daily_sign_tplDown { get_times = 1, today_get_reward_count = 1,
			daily_sign_tpl_list = new[] { new Daily_sign_tpl_list { id = 1, least_vip = 2 }, new Daily_sign_tpl_list { id = 2 } } };
		typeof(SignInManager).GetField("_dailySignData", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(SignInManager.instance, data);
		Assert.Equal(open, SignInManager.instance.isOperate);
	}
}
