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
		const int SHARED_FIGHT = 2;			// a message's subtype when it shares a fight; up.name is the opponent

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
					time = _Now(), fightId = up.fightId, isWin = up.isWin, nametwo = up.subtype == SHARED_FIGHT ? up.name : string.Empty
				};
				_account.chats.Add(msg);
				_Push(28004, new[] { msg });
				return new Send_msg_down { chatTimes = _account.chatTimes };
			});
			_On<Request_fight_dataUp, Request_fight_dataDown>(28003, up =>
			{
				// A seeded record, else an arena fight the player shared.
				FightRecord record = _account.fightRecords.Find(r => r.fightId == up.fight_data_id);
				if (record != null) return new Request_fight_dataDown { fight_data = DotaProxy.SerializeDotaSaveData(record.match) };
				PvpRecordRow row = _account.pvpRecords.Find(r => r.record.fightRecordId == up.fight_data_id);
				return new Request_fight_dataDown { fight_data = row == null ? new byte[0] : row.fightData };
			});
			_On<object>(28005, up => { });
		}
	}
}
