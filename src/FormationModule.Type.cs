/// <summary>
/// Formation modes. The value is MutualFormation.type and the team type the team is saved under in
/// HeroManager, so it must match what the callers pass: 1 the book copies, 2 the arena defence team
/// (the guild fight opens 2 as well), 3 the expedition, 4/5/7/9/10 the activity copies, 8 the arena
/// challenge. No caller passes 6.
/// </summary>
public partial class FormationModule
{
	public enum Type
	{
		Pve = 1,
		Arena = 2,
		Expedition = 3,
		CavernDare = 4,		// ActivityType.Caverns
		WorldBattle = 5,	// ActivityType.Ragnarok
		BloodyHunter = 6,
		Curse = 7,			// ActivityType.Curse
		RollCall = 8,
		GalaxyroadBattle = 9,	// ActivityType.Galaxyroad
		Valkery = 10		// ActivityType.Valkyrie
	}
}
