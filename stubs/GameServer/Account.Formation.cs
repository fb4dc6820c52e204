// Stand-in for the game's server: the arena info the defence team's entry (the PVP panel) reads.
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public Pvp_player_infoDown pvpInfo = new Pvp_player_infoDown();
	}
}
