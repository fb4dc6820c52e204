using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using NetProtocol;
using Xunit;

public class ActivityTest
{
	/// <summary>
	/// The activity building lists today's activities: one closed today shows its open days, one
	/// open shows its levels (27000). The top bar's special-activity button lists the new
	/// activities (35001); a reached reward is claimed once (35003); one not reached has its claim
	/// button disabled. An activity's dates read from its start to its end.
	/// </summary>
	[Fact]
	public void ActivitiesShowAndRewardsAreClaimed()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "", "",
			"tap Town/btnActivityBattle", "", "tap list/activity1/btnItem", "", "screen", "tap GUI_ActivityNoticePanel/Mask", "",
			"tap list/activity0/btnItem", "", "", "screen", "tap GUI_ActivityDetailsPanel/Mask", "tap GUI_ActivityBattlePanel/btnClose", "",
			"tap center/btnSpecialActivity", "", "", "screen", "tap reward0/claimBtn", "", "", "screen", "tap reward1/claimBtn", "", "", "screen",
			"tap menus/menu1", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_ActivityNoticePanel/txtLevelName label=\"Exp Trial\"", screens[1]);
		Assert.Contains("GUI_ActivityDetailsPanel/txtTile label=\"Gold Trial\"", screens[2]);
		Assert.Contains("btnLevel2/txt label=\"Locked\"", screens[2]);
		Assert.Contains("GUI_SpecialActivity/menus/menu1/activityNameLabel label=\"Diamond Feast\"", screens[3]);
		Assert.Contains("details/activityProgressDesc label=\"Team level: 7\"", screens[3]);
		Assert.Contains("reward0/claimBtn", screens[3]);
		Assert.Contains("reward0/claimedFlag", screens[4]);
		Assert.Contains("GUI_Hint/content label=\"The rewards have been sent.\"", screens[4]);
		Assert.Contains("txtPlayerCoin label=\"317000\"", screens[4]);
		Assert.Contains("> tap reward1/claimBtn\nthe button is disabled", screens[4]);
		Assert.Contains("txtPlayerDiamond label=\"500\"", screens[5]);
		Assert.Contains("details/activityDate label=\"1/1 - 30 days 0 h 0 min after opening\n", screens[6]);
	}

	/// <summary>
	/// The open activity's first level is fought with three heroes through its waves (27002); the
	/// win (27003) pays the level's 1000 gold for its 10 strength, and 'again' goes back to the
	/// activities.
	/// </summary>
	[Fact]
	public void ActivityLevelIsFoughtAndRewarded()
	{
		List<string> taps = new List<string> { "tap Town/btnActivityBattle", "", "tap list/activity0/btnItem", "", "", "tap GUI_ActivityDetailsPanel/btnLevel0", "", "",
			"tap GUI_ActivityLevelPanel/btnFight", "", "", "", "tap firstPhalanx/hero0", "", "tap firstPhalanx/hero1", "", "tap secondPhalanx/hero0", "",
			"tap GUI_FormationPanel/btnFight", "", "", "" };
		for (int i = 0; i < 3; i++) taps.AddRange(new[] { "", "", "", "", "", "", "tap GUI_DotaUI/goNextTip" });
		taps.AddRange(new[] { "", "", "", "", "", "", "", "", "", "", "", "", "screen", "tap GUI_CopyReward/btnAgain", "", "", "", "screen" });
		string[] screens = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(taps).ToArray()).Split("> screen");
		Assert.Contains("GUI_CopyReward/txtCoin label=\"+1000\"", screens[1]);
		Assert.Contains("UILayer2D/GUI_ActivityBattlePanel", screens[2]);
		Assert.Contains("txtPlayerCoin label=\"313000\"", screens[2]);
		Assert.Contains("txtPlayerPhysicalStrength label=\"60/70\"", screens[2]);
	}

	static UpdateActivityDown _Activity(int id, byte status, int progress)
	{
		return new UpdateActivityDown { id = id, status = status, progress = progress, pickedRewards = new int[0] };
	}

	/// <summary>
	/// An update replaces an activity or adds a new one, keeping the list by id; a finished one
	/// (status 4) leaves the list.
	/// </summary>
	[Fact]
	public void ActivityUpdatesReplaceAddAndDropFinished()
	{
		MethodInfo list = typeof(NewActivityManager).GetMethod("_OnActivityListDown", BindingFlags.Instance | BindingFlags.NonPublic);
		MethodInfo update = typeof(NewActivityManager).GetMethod("_OnUpdateActivityDown", BindingFlags.Instance | BindingFlags.NonPublic);
		NewActivityManager.instance.activityList = new System.Collections.Generic.List<NewActivityManager.GoingActivity>();
		list.Invoke(NewActivityManager.instance, new object[] { 0, new[] { _Activity(3, 2, 0), _Activity(1, 2, 5) } });
		update.Invoke(NewActivityManager.instance, new object[] { 0, new[] { _Activity(1, 2, 9), _Activity(2, 2, 0), _Activity(3, 4, 0), _Activity(4, 4, 0) } });
		Assert.Equal(new[] { 1, 2 }, NewActivityManager.instance.activityList.Select(a => a.id));
		Assert.Equal(9, NewActivityManager.instance.GetActivity(1).progress);
	}
}
