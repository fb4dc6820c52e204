// Stand-in for the game's server: what the formation's entries ask for. The team itself is saved
// by 64004 (StartHandlers).
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		void _RegistFormation()
		{
			_On<Pvp_player_infoDown>(21004, () => _account.pvpInfo);
		}
	}
}
