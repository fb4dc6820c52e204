// Stand-in for the game's server: the heroes' part of the account (skill points; the heroes
// themselves and the goods are in Account.cs).
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public Update_timeDown skillTime = new Update_timeDown();	// points held, seconds to the next, buys made
		public int skillPointsPerBuy;								// points one buy (64015) gives
	}
}
