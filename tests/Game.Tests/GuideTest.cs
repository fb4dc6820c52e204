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
	/// turn and the formation, whose two heroes it places; skipping then covers the whole guide
	/// (33003), and it is gone: entering again from another device goes straight to the town.
	/// </summary>
	[Fact]
	public void NewRoleIsGuidedFromTheLearnFightToTheFirstTurn()
	{
		string[] enterServer2 = { "tap GUI_Entry/btnEnter", "type GUI_LoginPanel/txtAccount player1", "tap GUI_LoginPanel/btnOK",
			"tap GUI_NoticePanel/btnClose", "", "tap GUI_Entry/select", "", "tap GUI_SelectServer/ph/server1", "", "", "tap GUI_Entry/btnEnter", "", "", "", "", "screen" };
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
		Assert.DoesNotContain("GUI_Toturial", screens[6]);
		Assert.Contains("UILayer2D/GUI_TownUIBar", screens[7]);
		Assert.DoesNotContain("GUI_Toturial", screens[7]);
		Assert.DoesNotContain("GUI_DotaUI", screens[7]);
		Assert.DoesNotContain("Exception", output);
	}
}
