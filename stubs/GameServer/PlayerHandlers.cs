// Stand-in for the game's server: the player's profile (renaming, free once then for diamonds,
// and the icon), rewards, the player's experience with its level-ups, and physical strength (one point
// back every 6 minutes up to the maximum, bought for diamonds) and the reminder flag.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int RENAME_DIAMOND = 100;
		const int STRENGTH_SECONDS = 360;

		void _RegistPlayer()
		{
			// A seed strength without a time is the strength as the server starts.
			if (_account.strength.lastUpdateTime == 0) _account.strength.lastUpdateTime = _Now();
			_On<Motify_Player_Info_Up, Motify_Player_Info_Down>(13102, _MotifyPlayerInfo);
			_On<object>(13100, _BuyStrength);
			_On<SetJpushFlagUp>(13105, _SetJpushFlag);
		}

		/// <summary>
		/// The strength now: the points come back since the last update are added, up to the maximum.
		/// </summary>
		void _UpdateStrength()
		{
			UpdatePhysicalStrength s = _account.strength;
			int max = _account.player.playerMaxPhysicalStrength;
			int points = (_Now() - s.lastUpdateTime) / STRENGTH_SECONDS;
			if (s.physicalStrength >= max) s.lastUpdateTime = _Now();
			else if (s.physicalStrength + points >= max)
			{
				s.physicalStrength = max;
				s.lastUpdateTime = _Now();
			}
			else
			{
				s.physicalStrength += points;
				s.lastUpdateTime += points * STRENGTH_SECONDS;
			}
			_account.player.playerPhysicalStrength = s.physicalStrength;
		}

		/// <summary>
		/// Buys strength for diamonds: the price row is the number of buys today (data_diamond_exchange_ps);
		/// the rows open to the player's VIP level are the day's limit. Error 1 past it, 2 without the diamonds.
		/// </summary>
		void _BuyStrength(object up)
		{
			PlayerData p = _account.player;
			List<JsonElement> rows = _Tpl("data_diamond_exchange_ps");
			int limit = rows.FindIndex(r => r.GetProperty("vip").GetInt32() > p.playerVipLevel);
			if (limit < 0) limit = rows.Count;
			if (p.playerexchangePs >= limit) { _errCode = 1; return; }
			JsonElement row = rows[p.playerexchangePs];
			if (p.playerDiamond < row.GetProperty("diamond").GetInt32()) { _errCode = 2; return; }
			_UpdateStrength();
			p.playerDiamond -= row.GetProperty("diamond").GetInt32();
			p.playerexchangePs++;
			_account.strength.physicalStrength += row.GetProperty("phyStrength").GetInt32();
			p.playerPhysicalStrength = _account.strength.physicalStrength;
			_PushLong(PlayerManager.DIAMOND, p.playerDiamond, PlayerManager.EXCHANGEPS, p.playerexchangePs, PlayerManager.PHYSICALSTRENGTH, p.playerPhysicalStrength);
			_Push(64016, _account.strength);
		}

		/// <summary>
		/// Keeps the player's reminder flag (a set bit is a reminder off) and pushes it back.
		/// </summary>
		void _SetJpushFlag(SetJpushFlagUp up)
		{
			_account.player.jpushFlag = up.flag;
			_PushLong(PlayerManager.JPUSHFLAG, up.flag);
		}

		/// <summary>
		/// Type 0 changes the icon; type 1 the name, free the first time, then for diamonds.
		/// </summary>
		Motify_Player_Info_Down _MotifyPlayerInfo(Motify_Player_Info_Up up)
		{
			PlayerData p = _account.player;
			if (up.type == 0)
			{
				p.playerIcon = up.icon;
				_PushLong(PlayerManager.PLAYERICON, p.playerIcon);
				return new Motify_Player_Info_Down { type = 0 };
			}
			if (string.IsNullOrEmpty(up.name)) return _Fail<Motify_Player_Info_Down>(1);
			if (p.hadMotifyName != 0)
			{
				if (p.playerDiamond < RENAME_DIAMOND) return _Fail<Motify_Player_Info_Down>(2);
				p.playerDiamond -= RENAME_DIAMOND;
				_PushLong(PlayerManager.DIAMOND, p.playerDiamond);
			}
			p.hadMotifyName = 1;
			p.playerName = up.name;
			_account.roles.Find(r => r.id == _account.currentPlayerId).name = up.name;
			_PushLong(PlayerManager.HADMOTIFYNAME, 1);
			_Push(13019, new UpdatePlayerDate_S { singleDate = new[] { new PlayerSingleData_S { key = PlayerManager.NAME, value = up.name } } });
			return new Motify_Player_Info_Down { type = 1 };
		}

		/// <summary>
		/// Gives a reward: gold, diamonds and team experience go to the player, other goods to the backpack.
		/// </summary>
		void _Give(int goodId, int count)
		{
			PlayerData p = _account.player;
			if (goodId == 77)
			{
				p.playerCoin += count;
				_PushLong(PlayerManager.COIN, p.playerCoin);
			}
			else if (goodId == 78)
			{
				p.playerDiamond += count;
				_PushLong(PlayerManager.DIAMOND, p.playerDiamond);
			}
			else if (goodId == 83)
			{
				_AddExp(count);
			}
			else
			{
				_AddGoods(goodId, count);
			}
		}

		/// <summary>
		/// Pushes the new values of some numeric player fields (key, value, key, value, ...).
		/// </summary>
		void _PushLong(params long[] pairs)
		{
			List<PlayerSingleData_L> list = new List<PlayerSingleData_L>();
			for (int i = 0; i < pairs.Length; i += 2) list.Add(new PlayerSingleData_L { key = (byte)pairs[i], value = pairs[i + 1] });
			_Push(13018, new UpdatePlayerDate_L { singleDate = list.ToArray() });
		}

		/// <summary>
		/// Adds experience (cumulative); each level-up threshold of data_player passed raises the level
		/// and adds the level's strength; the maximum strength grows as the table's does.
		/// </summary>
		void _AddExp(int exp)
		{
			PlayerData p = _account.player;
			p.playerExp += exp;
			List<JsonElement> levels = _Tpl("data_player");
			int level = p.playerLevel;
			if (p.playerExp >= levels[level - 1].GetProperty("exp").GetInt32()) _UpdateStrength();
			while (level < levels.Count && p.playerExp >= levels[level - 1].GetProperty("exp").GetInt32())
			{
				level++;
				_account.strength.physicalStrength += levels[level - 1].GetProperty("add_ps").GetInt32();
			}
			if (level == p.playerLevel)
			{
				_PushLong(PlayerManager.EXP, p.playerExp);
				return;
			}
			p.playerMaxPhysicalStrength += levels[level - 1].GetProperty("physical_strength_max").GetInt32()
				- levels[p.playerLevel - 1].GetProperty("physical_strength_max").GetInt32();
			p.playerLevel = level;
			p.playerPhysicalStrength = _account.strength.physicalStrength;
			_account.roles.Find(r => r.id == _account.currentPlayerId).level = (byte)level;
			_PushLong(PlayerManager.EXP, p.playerExp, PlayerManager.MAXPHYSICALSTRENGTH, p.playerMaxPhysicalStrength,
				PlayerManager.PHYSICALSTRENGTH, p.playerPhysicalStrength, PlayerManager.LEVEL, level);
			_Push(64016, _account.strength);
		}

		/// <summary>
		/// The rows of a data table (Resources/TPL/name.asset.json), the same data the client reads.
		/// </summary>
		static List<JsonElement> _Tpl(string name)
		{
			string file = Path.Combine(System.AppContext.BaseDirectory, "Resources", "TPL", name + ".asset.json");
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				List<JsonElement> rows = new List<JsonElement>();
				foreach (JsonElement row in doc.RootElement.GetProperty("tpls").EnumerateArray()) rows.Add(row.Clone());
				return rows;
			}
		}
	}
}
