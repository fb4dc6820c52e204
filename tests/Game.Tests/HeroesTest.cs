using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using Xunit;

public class HeroesTest
{
	/// <summary>
	/// From the town's right bar to the hero list: the Priest, with enough soul stones, is called;
	/// the Mage's detail pages right and back, two small potions raise its experience (a large one,
	/// not held, is refused) and a skill goes up a level for a skill point and coin; the Warrior, with
	/// 35 of the 30 stones he needs, evolves for 300000 coin.
	/// </summary>
	[Fact]
	public void HeroListDetailLevelUpCallAndSkills()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "", "tap btnHero", "", "screen",
			"tap getPhalanx/hero0", "", "", "tap GUI_GetNewHeroPanel/Mask", "", "screen", "tap btnEnter", "",
			"tap GUI_HeroPanel/btnMiddle", "tap getPhalanx/hero0", "", "", "tap goRightPointer", "tap goLeftPointer", "",
			"tap btnExperienceUp", "", "tap GUI_ExperiencePanel/goods0", "", "tap GUI_ExperiencePanel/goods0", "",
			"tap GUI_ExperiencePanel/goods2", "", "screen", "tap GUI_ExperiencePanel/close", "", "", "",
			"tap btnSkillUp", "", "tap phalanx/skill0/add", "", "", "", "screen", "tap GUI_HeroDetailedInfoPanel/btnClose", "", "tap GUI_HeroPanel/btnAll", "",
			"tap getPhalanx/hero1", "", "", "tap btnEvolution", "", "tap GUI_Alert/btnOK", "", "", "", "screen" }).ToArray());
		string list = output.Substring(output.IndexOf("> screen"));
		Assert.Contains("getPhalanx/hero0/name label=\"Priest\"", list);
		Assert.Contains("getPhalanx/hero1/name label=\"[ffffff]Knight[-]\"", list);
		Assert.Contains("GUI_NewHeroAnimationPanel/txtHeroName label=\"Priest\"", output);
		Assert.Contains("GUI_Hint/content label=\"Hero_no_expence_potion\"", output);
		string[] screens = output.Split("> screen");
		string last = screens[4];
		Assert.Contains("item/txtHeroName label=\"[000000]Mage[-]+1\"", last);
		Assert.Contains("item/txtExperience label=\"200/800\"", last);
		Assert.Contains("phalanx/skill0/skilllevel label=\"lv.2\"", last);
		Assert.Contains("GUI_SkillPanel/ableAdd label=\"4\"", last);
		Assert.Contains("item/txtHeroName label=\"[000000]Warrior[-]\"", screens[5]);
		Assert.Contains("item/txtEvolutionPercent label=\"5/40\"", screens[5]);
		Assert.Contains("txtPlayerCoin label=\"11500\"", screens[5]);
	}

	/// <summary>
	/// Calling takes the birth stones once; a second call of an owned hero, or a call without
	/// enough stones, changes nothing.
	/// </summary>
	[Fact]
	public void CallingAHeroTakesItsBirthStones()
	{
		GameServer.Account account = _Seed();
		Assert.Equal(new[] { 10004 }, _Ask<Get_heroDown>(account, 64013, new Get_heroUp { id = 10004 }).id);
		Assert.Equal(2, account.goods.Find(g => g.goodsId == 10004).goodsNum);
		Update_heroDown priest = account.heroes.Find(h => h.id == 10004);
		Assert.Equal(1, priest.level);
		Assert.Equal(1, priest.star);
		Assert.Empty(_Ask<Get_heroDown>(account, 64013, new Get_heroUp { id = 10004 }).id);
		Assert.Equal(2, account.goods.Find(g => g.goodsId == 10004).goodsNum);
	}

	/// <summary>
	/// Experience is cumulative: the Ranger (level 5, 1000) reaches level 6 at 1500. Goods not held
	/// give nothing.
	/// </summary>
	[Fact]
	public void ExperienceGoodsRaiseTheLevelByTheCumulativeTable()
	{
		GameServer.Account account = _Seed();
		_Ask<UseGoods>(account, 15550, new RequestUseGoods { heroId = 10003, goodsId = 73, useNum = 1 });
		Update_heroDown ranger = account.heroes.Find(h => h.id == 10003);
		Assert.Equal(1000, ranger.exp);
		UseGoods left = _Ask<UseGoods>(account, 15550, new RequestUseGoods { heroId = 10003, goodsId = 71, useNum = 9 });
		Assert.Equal(1500, ranger.exp);
		Assert.Equal(6, ranger.level);
		Assert.Equal(0, left.num);
		Assert.DoesNotContain(account.goods, g => g.goodsId == 71);
	}

	/// <summary>
	/// Evolution costs the star's soul stones and (star + 1) * 100000 coin; without the coin the
	/// hero and the stones stay as they were.
	/// </summary>
	[Fact]
	public void EvolutionNeedsStonesAndCoin()
	{
		GameServer.Account account = _Seed();
		account.player.playerCoin = 12000;
		Update_heroDown warrior = account.heroes.Find(h => h.id == 10001);
		_Ask<ApplyForEvolution>(account, 64011, new ApplyForEvolution { id = 10001 });
		Assert.Equal(2, warrior.star);
		Assert.Equal(35, account.goods.Find(g => g.goodsId == 10001).goodsNum);
		account.player.playerCoin = 400000;
		_Ask<ApplyForEvolution>(account, 64011, new ApplyForEvolution { id = 10001 });
		Assert.Equal(3, warrior.star);
		Assert.Equal(5, account.goods.Find(g => g.goodsId == 10001).goodsNum);
		Assert.Equal(100000, account.player.playerCoin);
	}

	/// <summary>
	/// Advance needs every equipment at the hero's grade: the Knight advances, the Warrior (no
	/// equipment) does not.
	/// </summary>
	[Fact]
	public void AdvanceNeedsAllEquipmentAtTheGrade()
	{
		GameServer.Account account = _Seed();
		_Ask<Advance_Good_Info>(account, 64010, new ApplyForAdvanceUp { id = 10005 });
		_Ask<Advance_Good_Info>(account, 64010, new ApplyForAdvanceUp { id = 10001 });
		Assert.Equal(2, account.heroes.Find(h => h.id == 10005).grade);
		Assert.Equal(1, account.heroes.Find(h => h.id == 10001).grade);
	}

	/// <summary>
	/// Buying skill points needs VIP 2 and costs 10 diamonds more each time.
	/// </summary>
	[Fact]
	public void BuyingSkillPointsNeedsVipTwo()
	{
		GameServer.Account account = _Seed();
		Assert.Equal(5, _Ask<Update_BuyDown>(account, 64015, null).points);
		account.player.playerVipLevel = 2;
		_Ask<Update_BuyDown>(account, 64015, null);
		Update_BuyDown second = _Ask<Update_BuyDown>(account, 64015, null);
		Assert.Equal(25, second.points);
		Assert.Equal(2, second.times);
		Assert.Equal(500 - 10 - 20, account.player.playerDiamond);
	}

	/// <summary>
	/// Hero templates come from HERODATA; an owned hero is a copy whose lists are its own.
	/// </summary>
	[Fact]
	public void HeroClonesDoNotShareTheTemplatesLists()
	{
		HeroData clone = HeroManager.instance.GetHeroDataClone(10001);
		clone.experienceLevel[0] = -1;
		Assert.Equal(100, HeroManager.instance.GetAllHeroByPetid(10001).experienceLevel[0]);
		Assert.Null(HeroManager.instance.GetHeroDataClone(99999));
	}

	/// <summary>
	/// An owned hero drawn again turns into stones by its birth star; an unknown star gives -1.
	/// </summary>
	[Fact]
	public void HeroToStoneByBirthStar()
	{
		TPLManager.instance.heroToStoneTplItems = Resourcer.Get<HeroToStoneTpl>("TPL", "data_hero_to_stone").tpls;
		HeroToStoneManager.Instance.InitTpl();
		int star = HeroManager.instance.GetStarLevelByBirthSoulStone(HeroManager.instance.GetAllHeroByPetid(10002).birthSoulStone);
		Assert.Equal(10 * star, HeroToStoneManager.Instance.GetStoneNumByStarLevel(star));
		Assert.Equal(-1, HeroToStoneManager.Instance.GetStoneNumByStarLevel(9));
	}

	static GameServer.Account _Seed()
	{
		return GameServer.Account.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
	}

	/// <summary>
	/// Sends one request to a server stand-in keeping the account and returns the decoded reply.
	/// </summary>
	internal static TDown _Ask<TDown>(GameServer.Account account, int id, object up) where TDown : class
	{
		GameServer.Server server = new GameServer.Server(account);
		int port = server.Start(IPAddress.Loopback, 0);
		TDown reply = null;
		PtAction<TDown> listener = (code, down) => { reply = down ?? (TDown)Activator.CreateInstance(typeof(TDown)); };
		try
		{
			ProtocolManager.instance.Init(typeof(Get_heroCmd).Assembly);
			SocketManager.instance.Init();
			ProtocolManager.AddListener(id, listener);
			SocketManager.instance.Connect("127.0.0.1", port);
			bool sent = false;
			Stopwatch watch = Stopwatch.StartNew();
			while (reply == null && watch.ElapsedMilliseconds < 5000)
			{
				ProtocolManager.instance.Update();
				if (!sent && SocketManager.instance.socket.Connected)
				{
					ProtocolManager.instance.SendMessage(id, up);
					sent = true;
				}
				Thread.Sleep(5);
			}
			return reply;
		}
		finally
		{
			ProtocolManager.RemoveListener(id, listener);
			SocketManager.instance.Close();
			server.Stop();
		}
	}
}
