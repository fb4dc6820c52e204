// Stand-in for the game's server: the login path (server list, platform login, create role,
// enter game, ping, and the re-login after a dropped connection).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		void _RegistLogin()
		{
			_On<Get_server_listUp, Get_server_listDown>(65000, _GetServerList);
			_On<PlatformLoginUp, PlayerBaseData[]>(10000, _PlatformLogin);
			_On<CreatRole, CreatRoleResult>(10003, _CreateRole);
			_On<EnterGameEntity, EnterGameDown>(10004, _EnterGame);
			_On<PingResult>(10006, () => new PingResult { unixtime = _Now() });
			_On<ReconnectUp>(10001, up => _account.currentPlayerId = up.playerId);
			_On<PlayerData>(13001, () => _account.player);
			// Every table is the client's own version, so none is sent again.
			_On<UpdateTplDown>(16000, () => new UpdateTplDown { suffix = string.Empty, tplName = new string[0], tplVersion = new int[0] });
		}

		/// <summary>
		/// The account signs in as the platform account of the request; every listed server is this stand-in.
		/// </summary>
		Get_server_listDown _GetServerList(Get_server_listUp up)
		{
			_account.userId = up.accName;
			_account.platformId = up.accId;
			List<ServerList> list = new List<ServerList>();
			foreach (ServerRow s in _account.servers)
			{
				list.Add(new ServerList { serverNo = s.serverNo, serverName = s.serverName, status = s.status, serverIp = "127.0.0.1", serverPort = _port });
			}
			return new Get_server_listDown
			{
				userId = _account.userId,
				platformId = _account.platformId,
				gameTick = _account.gameTick,
				serverTime = _Now(),
				isBinded = _account.isBinded,
				notice = _account.notice,
				serverList = list.ToArray()
			};
		}

		/// <summary>
		/// The account's roles on the server asked for.
		/// </summary>
		PlayerBaseData[] _PlatformLogin(PlatformLoginUp up)
		{
			List<PlayerBaseData> list = new List<PlayerBaseData>();
			foreach (RoleRow r in _account.roles)
			{
				if (r.sn == up.sn) list.Add(new PlayerBaseData { id = r.id, state = r.state, level = r.level, sn = r.sn, name = r.name });
			}
			return list.ToArray();
		}

		CreatRoleResult _CreateRole(CreatRole up)
		{
			RoleRow r = new RoleRow { id = _account.nextPlayerId++, sn = up.sn };
			_account.roles.Add(r);
			return new CreatRoleResult { id = r.id };
		}

		EnterGameDown _EnterGame(EnterGameEntity up)
		{
			_account.currentPlayerId = up.playerId;
			_account.EnterRole(up.playerId);
			_PushPlayer();
			return new EnterGameDown { curTimeZone = _account.timeZone };
		}
	}
}
