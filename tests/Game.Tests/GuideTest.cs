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
	/// team; after that fight the guide puts three pieces of equipment on the first hero and points
	/// at the third turn. Skipping then covers the whole guide (33003), and it is gone: entering
	/// again from another device goes straight to the town.
	/// </summary>
	[Fact]
	public void NewRoleIsGuidedFromTheLearnFightThroughTheFirstTurns()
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
		taps.AddRange(new[] { "screen", "tap GUI_Toturial/txtContent" });
		for (int heroes = 2; heroes <= 3; heroes++)
		{
			// Each wave ends on the tip that leads to the next; the heroes' super skills are tapped
			// as their energy fills. The first fight opens with the energy step.
			List<string> supers = new List<string> { "" };
			for (int i = 0; i < heroes; i++) supers.Insert(i, "tap GUI_DotaUI/heroBar/phalanx/hero" + i);
			for (int wave = 0; wave < 3; wave++)
			{
				if (wave == 0 && heroes == 2) taps.Add("tap GUI_Toturial/imgMask");
				for (int i = 0; i < (wave < 2 ? 3 : 7); i++) taps.AddRange(supers);
				if (wave < 2) taps.Add("tap GUI_DotaUI/goNextTip");
			}
			taps.AddRange(new[] { "", "", "screen" });
			for (int i = 0; i < (heroes == 2 ? 4 : 10); i++) taps.AddRange(ring);
			taps.AddRange(new[] { "", "", "", "screen" });
			if (heroes == 3) break;
			taps.AddRange(newHero);
			for (int i = 0; i < 6; i++) taps.AddRange(ring);
			taps.AddRange(new[] { "screen", "tap GUI_Toturial/imgMask" });
		}
		taps.AddRange(ring);
		taps.AddRange(new[] { "screen", "tap GUI_Toturial/imgAcrossToturial", "", "", "tap GUI_Alert/btnOK", "", "", "screen", Game.Tests.Play.RestartPlayer });
		taps.AddRange(enterServer2);
		string output = Game.Tests.Play.Run(taps.ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_Toturial/txtContent label=\"Your heroes fight by themselves. Tap to watch.\"", screens[1]);
		Assert.Contains("UILayer2D/GUI_DotaUI", screens[1]);
		Assert.Contains("GUI_GetNewHeroPanel/txtHeroName label=\"Warrior\"", screens[2]);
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
		Assert.Equal(3, screens[10].Split("label=\"Hero_can_equip\"").Length - 1);
		Assert.Contains("GUI_Toturial/txtContent label=\"Choose the third turn.\"", screens[11]);
		Assert.DoesNotContain("GUI_Toturial", screens[12]);
		Assert.Contains("UILayer2D/GUI_TownUIBar", screens[13]);
		Assert.DoesNotContain("GUI_Toturial", screens[13]);
		Assert.DoesNotContain("GUI_DotaUI", screens[13]);
		Assert.DoesNotContain("Exception", output);
	}
}
