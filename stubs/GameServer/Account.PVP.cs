// Stand-in for the game's server: the arena's state of the account (seed keys pvpArena, pvpRanks,
// pvpPets, pvpRecords).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public Pvp_player_infoDown pvpArena = new Pvp_player_infoDown();
		// Each other player's heroes, by player id.
		public Dictionary<string, Player_pet_list[]> pvpPets = new Dictionary<string, Player_pet_list[]>();
		public List<PvpRecordRow> pvpRecords = new List<PvpRecordRow>();
		public int pvpBestRank;					// the best rank reached; a better one is rewarded
		public long pvpOpponent;				// set by 22002
		public long nextFightRecordId = 1;
	}

	public class PvpRecordRow
	{
		public Get_Fight_RecordDown record = new Get_Fight_RecordDown();
		public byte[] fightData = new byte[0];
	}
}
