using System.Collections.Generic;
using System.Linq;
using NetProtocol;
using Xunit;

public class ExpeditionTest
{
	/// <summary>
	/// The town's expedition building opens the ladder; a chest shows its gold, the rule opens, and
	/// the reset, once confirmed, uses up the one reset left.
	/// </summary>
	[Fact]
	public void ExpeditionOpensFromTheTownAndResets()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnExpedition", "", "tap GUI_ExpeditionPanel/reward0", "", "tap GUI_ExpeditionPanel/btnCheckExpeditionRewardRule", "",
			"screen", "tap GUI_ExpeditionPanel/btnResetExpedition", "", "tap GUI_Alert/btnOK", "", "", "screen" }).ToArray());
		Assert.Contains("GUI_ExpeditionRewardPanel/txtRewardMoney label=\"1000\"", output);
		Assert.Contains("GUI_ExpeditionRewardRulePanel/txtRule", output);
		Assert.Contains("GUI_ExpeditionPanel/txtRemainedCount label=\"1\"", output);
		Assert.Contains("GUI_ExpeditionPanel/txtRemainedCount label=\"0\"", output);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// The first level's team shows; the Knight (the one hero at the expedition's level 20) is
	/// picked in the formation and wins the fight by itself; the server takes the result (26005),
	/// and back on the ladder the first chest pays its 1000 gold.
	/// </summary>
	[Fact]
	public void LevelIsFoughtAndItsChestClaimed()
	{
		List<string> taps = new List<string> { "tap Town/btnExpedition", "", "tap GUI_ExpeditionPanel/level0", "", "", "screen",
			"tap GUI_ExpeditionOtherTeamPanel/btnFight", "", "", "", "tap firstPhalanx/hero0", "", "tap GUI_FormationPanel/btnFight" };
		taps.AddRange(Enumerable.Repeat("", 40));
		taps.AddRange(new[] { "screen", "tap GUI_CopyReward/btnExpeditionNext", "", "", "", "tap GUI_ExpeditionPanel/reward0", "", "", "screen" });
		string[] screens = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(taps).ToArray()).Split("> screen");
		Assert.Contains("GUI_ExpeditionOtherTeamPanel/txtPlayerName label=\"Bandit 1   (1/15)\"", screens[1]);
		Assert.Contains("GUI_CopyReward/btnExpeditionNext", screens[2]);
		Assert.Contains("GUI_ExpeditionGetRewardPanel/box/reward0/txtRewardCount label=\"X1000\"", screens[3]);
		Assert.Contains("txtPlayerCoin label=\"313000\"", screens[3]);
	}

	/// <summary>
	/// A won level opens the next only after its chest is claimed; the chest pays its gold once; the
	/// heroes' hurts stay, the dead stay dead, and a reset clears the run while resets remain.
	/// </summary>
	[Fact]
	public void LevelsChestsAndReset()
	{
		using (var s = new SeededServer())
		{
			var fight = (Expedition_FightDown)s.Ask(26004, new Expedition_FightUp { fightHeroList = new[] { 10001, 10002 } }).down;
			Assert.Equal(2, fight.opp_heroes.Length);
			Assert.Equal(0, s.Ask(26005, new ExpeditionFightResultUp {
				fightResult = 1,
				winPlayerList = new[] { new WinPlayerList { heroTplId = 10001, heroHp = 300, heroMaxHp = 900 } },
				lostPlayerList = new[] { new LostPlayerList { heroTplId = 10002 } } }).err);
			Assert.Equal(1, s.account.expedition.currentLevel);
			Assert.NotEqual(0, s.Ask(26004, new Expedition_FightUp { fightHeroList = new[] { 10001 } }).err);

			var chest = (GetExpeditionRewardDown[])s.Ask(26006).down;
			Assert.Equal(1000, chest[0].itemNum);
			Assert.Equal(313000, s.account.player.playerCoin);
			Assert.NotEqual(0, s.Ask(26006).err);

			s.Ask(26005, new ExpeditionFightResultUp {
				fightResult = 0,
				winPlayerList = new[] { new WinPlayerList { heroTplId = 10002, heroHp = 100 } },
				lostPlayerList = new[] { new LostPlayerList { heroTplId = 10001 } } });
			var data = (GetExpeditionDateDown)s.Ask(26000).down;
			Assert.Equal(0, data.usedHeroList.First(h => h.heroTplId == 10001).heroHp);
			var team = (CheckExpeditionHeroDateDown)s.Ask(26003, new CheckExpeditionHeroDateUp { level = 1 }).down;
			Assert.Equal(100, team.otherHeroList.First(h => h.heroTplId == 10002).heroCurrentHp);

			Assert.Equal(0, s.Ask(26002).err);
			Assert.Equal(0, s.account.expedition.currentLevel);
			Assert.Empty(s.account.expedition.usedHeroList);
			Assert.NotEqual(0, s.Ask(26002).err);
		}
	}
}
