// Stand-in for the game's server: chat. A message sent goes into its channel and back to the
// client (28004); a world message spends a free chat time, or 5 diamonds when none is left.
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int WORLD_CHAT = 2;
		const int CHAT_DIAMONDS = 5;

		void _RegistChat()
		{
			_On<Send_msg_updateUp, Send_msg_down>(28001, up =>
			{
				if (up.type == WORLD_CHAT)
				{
					if (_account.chatTimes > 0) _account.chatTimes--;
					else if (_account.player.playerDiamond >= CHAT_DIAMONDS)
					{
						_account.player.playerDiamond -= CHAT_DIAMONDS;
						_PushGoodsChange(new List<GoodsArray>());
					}
					else return new Send_msg_down { chatTimes = _account.chatTimes };
				}
				var msg = new Get_msgDown
				{
					type = up.type, subtype = up.subtype, content = up.content, name = _account.player.playerName,
					level = (short)_account.player.playerLevel, icon = _account.player.playerIcon.ToString(),
					time = _Now(), fightId = up.fightId, isWin = up.isWin, nametwo = string.Empty
				};
				_account.chats.Add(msg);
				_Push(28004, new[] { msg });
				return new Send_msg_down { chatTimes = _account.chatTimes };
			});
			_On<Request_fight_dataUp, Request_fight_dataDown>(28003, up =>
			{
				FightRecord record = _account.fightRecords.Find(r => r.fightId == up.fight_data_id);
				return new Request_fight_dataDown { fight_data = record == null ? new byte[0] : DotaProxy.SerializeDotaSaveData(record.match) };
			});
			_On<object>(28005, up => { });
		}
	}
}
