using System.Linq;
using Xunit;

public class LotteryTest
{
	/// <summary>
	/// From the town: the lottery shows its cards with the free gold draw; the free draw gives its
	/// goods without spending, drawing again from the result costs 10000 coins, and the single
	/// diamond draw is free once; drawing it again for 280 diamonds brings the Priest, shown in one
	/// new-hero panel.
	/// </summary>
	[Fact]
	public void LotteryRunsFromTheTown()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap Town/btnLottery", "", "", "screen",
			"tap coin1/m_BuyBtn", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnAgain", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnEnter", "tap grid/diamond1", "", "", "tap diamond1/m_BuyBtn", "", "", "", "", "", "", "", "", "screen",
			"tap GUI_LotteryGoods_Panel/m_btnAgain", "", "", "", "", "", "", "", "", "tap GUI_GetNewHeroPanel/Mask", "", "", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("grid/coin1/m_labMoneyNum label=\"Free\"", screens[1]);
		Assert.Contains("grid/coin1/m_labTime label=\"Free today: 5/5\"", screens[1]);
		Assert.Contains("grid/diamond10/m_labMoneyNum label=\"2520\"", screens[1]);
		Assert.Contains("GUI_LotteryGoods_Panel/goods/goods0/m_labName label=\"Small EXP Potion\"", screens[2]);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"312000\"", screens[2]);
		Assert.Contains("goods0/m_labName label=\"Iron Ore\"", screens[3]);
		Assert.Contains("GUI_TownUIBar/txtPlayerCoin label=\"302000\"", screens[3]);
		Assert.Contains("goods0/m_labName label=\"Warrior Soul Stone\"", screens[4]);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"500\"", screens[4]);
		Assert.Contains("GUI_NewHeroAnimationPanel/txtHeroName label=\"Priest\"", screens[5]);
		Assert.DoesNotContain("GUI_GetNewHeroPanel", screens[5]);
		Assert.Contains("GUI_TownUIBar/txtPlayerDiamond label=\"220\"", screens[5]);
		Assert.DoesNotContain("Exception", output);
	}

	/// <summary>
	/// Pressing a daily hero in the soul box (the VIP 9 lottery) shows that hero's card until the
	/// finger lifts.
	/// </summary>
	[Fact]
	public void PressingASoulBoxHeroShowsIt()
	{
		System.Reflection.Assembly.Load(typeof(UIPanel).Assembly.GetName());
		if (Pool.instance == null) new UnityEngine.GameObject("Pool", typeof(Pool));
		TPLManager.instance.goodstplItems = Resourcer.Get<GoodsTpl>("TPL", "data_goods").tpls;
		UnityEngine.GameObject panel = Pool.Get("GUI_Lottery_Panel_Soul", Scene.Instance.uiLayer2D);
		LotteryHero daily = panel.transform.Find("scroll/grid/soulBox/daily0").GetComponent<LotteryHero>();
		daily._lottryHeroId = 10005;
		daily.SendMessage("OnPress", true);
		Assert.Equal("Knight", Scene.Instance.uiLayer2D.GetComponentInChildren<LotteryHeroShow>().heroName.text);
		daily.SendMessage("OnPress", false);
		UnityEngine.EngineLoop.DestroyPending();
		Assert.Null(Scene.Instance.uiLayer2D.GetComponentInChildren<LotteryHeroShow>());
		UnityEngine.Object.DestroyImmediate(panel);
	}
}
