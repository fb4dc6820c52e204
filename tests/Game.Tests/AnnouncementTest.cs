using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class AnnouncementTest
{
	static AnnouncementTplItem _Notice(string pic, int position, string end)
	{
		return new AnnouncementTplItem { pic_id = pic, pic_position = position, type = AnnouncementType.activeLevel, begintime = "2020-01-01 00:00:00", endtime = end };
	}

	/// <summary>
	/// The announcement panel shows the icons of the announcements running now, in their picture
	/// order; one that has ended is left out.
	/// </summary>
	[Fact]
	public void PanelShowsRunningAnnouncementsInOrder()
	{
		AnnouncementManager.instance.annouTpl = new List<AnnouncementTplItem> {
			_Notice("b", 2, "2099-01-01 00:00:00"), _Notice("old", 0, "2021-01-01 00:00:00"), _Notice("a", 1, "2099-01-01 00:00:00") };
		// The prefab loader finds component types among the loaded assemblies; NGUI's is loaded here.
		System.Reflection.Assembly.Load(typeof(UIPanel).Assembly.GetName());
		GameObject go = Object.Instantiate(Resources.Load<GameObject>("GUI/GUI_AnnouncementPanel"));
		AnnouncementPanel panel = go.GetComponent<AnnouncementPanel>();
		panel.setData();
		Assert.Equal(new[] { "a", "b" }, panel.page.items.Where(i => i.activeSelf).Select(i => i.GetComponent<AnnouncementIcon>().icon.spriteName));
	}
}
