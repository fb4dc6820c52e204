// Stand-in for the game's server: the campaign book's state (the copy records are in Account.copies).
using System.Collections.Generic;

namespace GameServer
{
	public partial class Account
	{
		public List<CopyTurnRow> copyTurns = new List<CopyTurnRow>();	// what each turn costs and gives
		public int[] eliteBreakDiamonds = new int[0];				// price of the n-th reset of an elite turn today
		public int fightingTurn;									// the turn entered by 12902, until 12903
		public int[] fightingHeroes = new int[0];					// the heroes that entered it
	}

	public class CopyTurnRow
	{
		public int turn_id;
		public int vit;
		public int lose_vit;
		public int coin;
		public int exp;
		public int heroExp;											// each hero's, for a won fight
		public int itemId;
		public int maxTimes;
	}
}
