using System.Linq;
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
		Assert.Contains("GUI_Hint/content label=\"You have none of these potions.\"", output);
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
	/// The Mage, wearing all six pieces of his grade, advances from +1 to +2; at +2 he wears none of
	/// the new grade's pieces, so advancing again is refused.
	/// </summary>
	[Fact]
	public void AdvanceNeedsTheGradesFullEquipment()
	{
		string output = Game.Tests.Play.Run(Game.Tests.Play.IntoTown.Concat(new[] {
			"tap GUI_TownUIBar/btnShowRightTownBar", "", "tap btnHero", "", "tap GUI_HeroPanel/btnMiddle", "tap getPhalanx/hero0", "", "",
			"tap btnAdvance", "", "", "screen", "tap btnAdvance", "screen" }).ToArray());
		string[] screens = output.Split("> screen");
		Assert.Contains("item/txtHeroName label=\"[000000]Mage[-]+2\"", screens[1]);
		Assert.Contains("GUI_Hint/content label=\"Equip all six pieces to advance.\"", screens[2]);
		Assert.DoesNotContain("Exception", output);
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
}
