using System.Collections.Generic;
using System.Linq;
using PureMVC.Patterns;
using UnityEngine;
using Xunit;

public class AnnouncementTest
{
	static AnnouncementTplItem _Notice(string pic, int position, string end)
	{
		return new AnnouncementTplItem { pic_id = pic, pic_position = position, type = AnnouncementType.activeLevel, begintime = "2020-01-01 00:00:00", endtime = end };
	}

	/// <summary>
	/// The town's notice board asks for the announcements (17003) and shows the server's two by
	/// their picture order; one opens its description, which goes back, and the panel closes.
	/// </summary>
	[Fact]
	public void NoticeBoardOpensFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] { "tap Town/btnNoticeWar", "", "", "screen",
			"tap GUI_AnnouncementPanel/page/notice1/btnRead", "", "", "screen", "tap GUI_AnnouncementActionDesc/back", "", "tap GUI_AnnouncementPanel/close", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("GUI_AnnouncementPanel/page/notice0/icon sprite=notic_1", screens[1]);
		Assert.Contains("GUI_AnnouncementPanel/page/notice1/icon sprite=notic_2", screens[1]);
		Assert.Contains("UILayer2D/GUI_AnnouncementActionDesc", screens[2]);
		Assert.DoesNotContain("GUI_Announcement", screens[3]);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// The announcement panel shows the icons of the announcements running now, in their picture
	/// order, leaving out one that has ended; tapping an icon opens its description.
	/// </summary>
	[Fact]
	public void PanelShowsRunningAnnouncementsAndOpensOne()
	{
		// The prefab loader finds component types among the loaded assemblies; NGUI's is loaded here.
		System.Reflection.Assembly.Load(typeof(UIPanel).Assembly.GetName());
		if (Pool.instance == null) new GameObject("Pool", typeof(Pool));
		AnnouncementManager.instance.annouTpl = new List<AnnouncementTplItem> {
			_Notice("b", 2, "2099-01-01 00:00:00"), _Notice("old", 0, "2021-01-01 00:00:00"), _Notice("a", 1, "2099-01-01 00:00:00") };
		Facade.Instance.RegisterCommand(AnnouncementNotes.ACTION_CLICK, typeof(AnnouncementCmd));
		Facade.Instance.RegisterMediator(new AnnouncementMediator());
		try
		{
			Facade.Instance.SendNotification(AnnouncementNotes.SHOW_ANNOUNCEMENT_PANEL);
			AnnouncementPanel panel = Scene.Instance.uiLayer2D.GetComponentInChildren<AnnouncementPanel>();
			EngineLoop.RunFrame(0.1f);
			List<GameObject> icons = panel.page.items.Where(i => i.activeSelf).ToList();
			Assert.Equal(new[] { "a", "b" }, icons.Select(i => i.GetComponent<AnnouncementIcon>().icon.spriteName));

			icons[1].transform.GetChild(0).gameObject.SendMessage("OnClick");
			AnnouncementDescView view = Scene.Instance.uiLayer2D.GetComponentInChildren<AnnouncementDescView>();
			Assert.Equal("b", view.entity.pic_id);
		}
		finally
		{
			Facade.Instance.RemoveMediator(AnnouncementMediator.NAME);
			Facade.Instance.RemoveCommand(AnnouncementNotes.ACTION_CLICK);
		}
	}
}
