using System.Collections.Generic;
using System.Linq;
using Xunit;

public class GuideTest
{
	/// <summary>
	/// A new role's first entry (server 2, no role yet, so the server stand-in starts it afresh at
	/// level 1) plays the learn fight from its recording, with a guide step at its start and at each
	/// of its heroes' super skills; its end gives the first hero; in the town the guide goes step by
	/// step through the tavern's free draw, which brings the second guide hero, the campaign's first
	/// turn and the formation, whose two heroes it places. That fight is played by hand: its waves
	/// start with full energy and the guide casts the first super skill; the reward's step
	/// leads back to the town, the diamond draw brings the third hero, who joins the second turn's
	/// team; after that fight the guide puts three pieces of equipment on the first hero. The third
	/// and fourth turns bring the rest of his equipment and the advance, whose close leads on to the
	/// fifth turn; the heroes' experience from those fights lets his first skill go up three levels.
	/// Skipping then covers the whole guide (33003), and it is gone: entering again from another
	/// device goes straight to the town.
	/// </summary>
	[Fact]
	public void NewRoleIsGuidedFromTheLearnFightThroughTheFirstTurnsAndSkills()
	{
		string[] enterServer2 = { "tap GUI_Entry/btnEnter", "type GUI_LoginPanel/txtAccount player1", "tap GUI_LoginPanel/btnOK",
			"tap GUI_NoticePanel/btnClose", "", "tap GUI_Entry/select", "", "tap GUI_SelectServer/ph/server1", "", "", "tap GUI_NoticePanel/btnClose", "tap GUI_Entry/btnEnter", "", "", "", "", "screen" };
		string[] newHero = { "tap GUI_GetNewHeroPanel/Mask", "", "", "tap GUI_NewHeroAnimationPanel/btnEnter", "", "" };
		List<string> taps = new List<string>(enterServer2);
		taps.Add("tap GUI_Toturial/txtContent");
		for (int i = 0; i < 4; i++) taps.AddRange(new[] { "", "", "", "", "", "", "", "", "tap GUI_Toturial/txtContent" });
		taps.AddRange(new[] { "", "", "", "screen" });
		taps.AddRange(newHero);
		taps.AddRange(new[] { "", "", "", "screen" });
		for (int i = 0; i < 9; i++)
		{
			taps.AddRange(new[] { "tap GUI_Toturial/txtContent", "", "", "" });
			if (i == 1) taps.AddRange(new[] { "", "", "screen" }.Concat(newHero));
		}
		string[] ring = { "tap GUI_Toturial/imgMask", "", "" };
		void Rings(int n) { for (int i = 0; i < n; i++) taps.AddRange(ring); }
		// Each wave ends on the tip that leads to the next; the heroes' super skills are tapped as
		// their energy fills.
		void Fight(int heroes, int lastWaveRounds)
		{
			List<string> supers = new List<string> { "" };
			for (int i = 0; i < heroes; i++) supers.Insert(i, "tap GUI_DotaUI/heroBar/phalanx/hero" + i);
			for (int wave = 0; wave < 3; wave++)
			{
				for (int i = 0; i < (wave < 2 ? 3 : lastWaveRounds); i++) taps.AddRange(supers);
				taps.Add(wave < 2 ? "tap GUI_DotaUI/goNextTip" : "");
			}
			taps.AddRange(Enumerable.Repeat("", 20));
			taps.Add("screen");
		}
		taps.AddRange(new[] { "screen", "tap GUI_Toturial/txtContent", "tap GUI_Toturial/imgMask" });
		// The first fight opens with the energy step.
		Fight(2, 7);
		Rings(4);
		taps.AddRange(new[] { "", "", "", "screen" });
		taps.AddRange(newHero);
		Rings(6);
		taps.AddRange(new[] { "screen", "tap GUI_Toturial/imgMask" });
		Fight(3, 7);
		Rings(10);
		taps.AddRange(new[] { "", "", "", "screen" });
		Rings(1);
		taps.Add("screen");
		// The third and fourth turns, each followed by more equipment; then the advance, whose
		// close leads to the fifth turn; after it the first skill goes up three levels.
		Rings(3);
		Fight(3, 3);
		Rings(10);
		Fight(3, 3);
		Rings(9);
		taps.AddRange(new[] { "", "", "", "", "screen" });
		Rings(5);
		Fight(3, 3);
		Rings(9);
		taps.AddRange(new[] { "screen", "tap GUI_Toturial/imgAcrossToturial", "", "", "tap GUI_Alert/btnOK", "", "", "screen", Game.Tests.Play.RestartPlayer });
		taps.AddRange(enterServer2);
		string output = Game.Tests.Play.Run(taps.ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_Toturial/txtContent label=\"Your heroes fight by themselves. Tap to watch.\"", screens[1]);
		Assert.Contains("UILayer2D/GUI_DotaUI", screens[1]);
		Assert.Contains("GUI_GetNewHeroPanel/txtHeroName label=\"Swordsman\"", screens[2]);
		Assert.Contains("GUI_Toturial/txtContent label=\"Heroes are found in the tavern. Tap it.\"", screens[3]);
		Assert.Contains("GUI_TownUIBar/txtPlayerLevel label=\"1\"", screens[3]);
		Assert.Contains("GUI_GetNewHeroPanel/txtHeroName label=\"Mage\"", screens[4]);
		Assert.Contains("GUI_Toturial/txtContent label=\"To battle!\"", screens[5]);
		Assert.Equal(2, screens[5].Split("TeamerPanel/GUI_MoveIcon/txtLevel").Length - 1);
		Assert.Contains("GUI_Toturial/txtContent label=\"Won! Go on.\"", screens[6]);
		Assert.Contains("UILayer2D/GUI_CopyReward", screens[6]);
		Assert.Contains("GUI_GetNewHeroPanel/txtHeroName label=\"Ranger\"", screens[7]);
		Assert.Contains("GUI_Toturial/txtContent label=\"To battle!\"", screens[8]);
		Assert.Equal(3, screens[8].Split("TeamerPanel/GUI_MoveIcon/txtLevel").Length - 1);
		Assert.Contains("GUI_Toturial/txtContent label=\"Won! Go on.\"", screens[9]);
		Assert.Contains("GUI_Toturial/txtContent label=\"Close the hero.\"", screens[10]);
		Assert.Equal(3, screens[10].Split("label=\"Can equip\"").Length - 1);
		Assert.Contains("GUI_Toturial/txtContent label=\"Choose the third turn.\"", screens[11]);
		Assert.Contains("GUI_Toturial/txtContent label=\"Won! Go on.\"", screens[12]);
		Assert.Equal(3, screens[12].Split("txtExp label=\"EXP+120\"").Length - 1);
		Assert.Contains("GUI_Toturial/txtContent label=\"Won! Go on.\"", screens[13]);
		Assert.Contains("GUI_Toturial/txtContent label=\"Advanced! Close this.\"", screens[14]);
		Assert.Contains("UILayer2D/GUI_AdvanceSuccessPanel", screens[14]);
		Assert.Contains("GUI_Toturial/txtContent label=\"Won! Go on.\"", screens[15]);
		Assert.Contains("GUI_Toturial/txtContent label=\"Short of gold? Exchange diamonds for it.\"", screens[16]);
		Assert.Contains("phalanx/skill0/skilllevel label=\"lv.4\"", screens[16]);
		Assert.Contains("phalanx/skill1/skilllevel label=\"lv.2\"", screens[16]);
		Assert.DoesNotContain("GUI_Toturial", screens[17]);
		Assert.Contains("UILayer2D/GUI_TownUIBar", screens[18]);
		Assert.DoesNotContain("GUI_Toturial", screens[18]);
		Assert.DoesNotContain("GUI_DotaUI", screens[18]);
		Assert.DoesNotContain("Exception", output);
	}
}
