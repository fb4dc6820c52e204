// Stand-in for the game's server: the arena (info, the rank list, opponents' heroes, challenge check,
// buying times, clearing the cooldown, the fight and its result, fight records).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int PVP_COOLDOWN = 600, PVP_BUY_DIAMOND = 100, PVP_BUY_TIMES = 5, PVP_RESET_DIAMOND = 50;
		const int ERR_PVP_FIGHT_COUNT = 2100000, ERR_PVP_FIGHT_TIME = 2100001, ERR_DIAMOND = 1;

		void _RegistPVP()
		{
			_On<Pvp_player_infoDown>(21004, _PvpInfo);
			_On<Pvp_PlayerPet_dataUp, Player_pet_list[]>(21010, up => _PvpPets(up.playerId));
			_On<Buy_pvp_timesDown>(21006, _PvpBuyTimes);
			_On<object>(22001, up => _Fail(_PvpCheck()));
			_On<object>(22004, up => { if (_Spend(PVP_RESET_DIAMOND)) _account.pvpArena.pvp_internal_time = 0; });
			_On<Request_pvp_battleUp, Request_pvp_battleDown>(22002, _PvpBattle);
			_On<Pvp_fight_resultUp>(22003, _PvpResult);
			_On<Get_Fight_RecordDown[]>(24000, () => _account.pvpRecords.ConvertAll(r => r.record).ToArray());
			_On<Request_fight_dataUp, Request_fight_dataDown>(24001, up =>
			{
				PvpRecordRow row = _account.pvpRecords.Find(r => r.record.fightRecordId == up.fight_data_id);
				if (row == null) { _Fail(ERR_PVP_FIGHT_COUNT); return null; }
				return new Request_fight_dataDown { fight_data = row.fightData };
			});
		}

		/// <summary>
		/// The arena state with the (up to three) players ranked just above the account as opponents.
		/// </summary>
		Pvp_player_infoDown _PvpInfo()
		{
			Pvp_player_infoDown a = _account.pvpArena;
			List<Player_list> above = _account.pvpRanks.FindAll(p => p.rank < a.pvp_rank);
			above.Sort((x, y) => y.rank.CompareTo(x.rank));
			if (above.Count == 0) above = _account.pvpRanks.FindAll(p => p.rank > a.pvp_rank);
			a.pvp_fight_players = above.GetRange(0, System.Math.Min(3, above.Count)).ConvertAll(p => new Player_list_hero
			{
				nickname = p.nickname, power = p.power, player_id = p.player_id, player_level = p.player_level,
				rank = p.rank, win_count = p.win_count, playerIcon = p.playerIcon, player_pet_list = _PvpPets(p.player_id)
			}).ToArray();
			return a;
		}

		/// <summary>
		/// The ranked players with the account among them at its own rank.
		/// </summary>
		Pvp_rank_dataDown _PvpRankList()
		{
			List<Player_list> list = new List<Player_list>(_account.pvpRanks);
			list.Add(new Player_list { nickname = _account.player.playerName, power = _GuildMyPower(), player_id = _account.currentPlayerId, player_level = _account.player.playerLevel,
				rank = _account.pvpArena.pvp_rank, win_count = _account.pvpRecords.FindAll(r => r.record.win_or_lose == 1).Count, playerIcon = _account.player.playerIcon });
			return new Pvp_rank_dataDown { rank_player_list = list.ToArray() };
		}

		Player_pet_list[] _PvpPets(long playerId)
		{
			Player_pet_list[] pets;
			return _account.pvpPets.TryGetValue(playerId.ToString(), out pets) ? pets : new Player_pet_list[0];
		}

		int _PvpCheck()
		{
			if (_account.pvpArena.pvp_times <= 0) return ERR_PVP_FIGHT_COUNT;
			if (_Now() - _account.pvpArena.pvp_internal_time < PVP_COOLDOWN) return ERR_PVP_FIGHT_TIME;
			return 0;
		}

		Buy_pvp_timesDown _PvpBuyTimes()
		{
			if (_Spend(PVP_BUY_DIAMOND))
			{
				_account.pvpArena.pvp_times += PVP_BUY_TIMES;
				_account.pvpArena.buy_pvp_time++;
			}
			return new Buy_pvp_timesDown { pvp_times = _account.pvpArena.pvp_times, pvp_buy_times = _account.pvpArena.buy_pvp_time };
		}

		/// <summary>
		/// Spends diamonds and pushes the new amount; without enough, the reply fails.
		/// </summary>
		bool _Spend(int diamond)
		{
			if (_account.player.playerDiamond < diamond) { _Fail(ERR_DIAMOND); return false; }
			_account.player.playerDiamond -= diamond;
			_Push(13018, new UpdatePlayerDate_L { singleDate = new[] { new PlayerSingleData_L { key = 2, value = _account.player.playerDiamond } } });
			return true;
		}

		Request_pvp_battleDown _PvpBattle(Request_pvp_battleUp up)
		{
			int err = _PvpCheck();
			Player_list opp = _account.pvpRanks.Find(p => p.player_id == up.opp_player_id);
			if (err == 0 && opp == null) err = ERR_PVP_FIGHT_COUNT;
			if (err != 0) { _Fail(err); return null; }
			_account.pvpArena.pvp_times--;
			_account.pvpArena.pvp_internal_time = _Now();
			_account.pvpOpponent = opp.player_id;
			List<PVP_Opp_heroes> heroes = new List<PVP_Opp_heroes>();
			foreach (Player_pet_list p in _PvpPets(opp.player_id))
				heroes.Add(new PVP_Opp_heroes { hero_id = p.cfg_pet_id, hero_grade = p.grade, hero_star = p.star, hero_lv = (byte)p.hero_level, hero_skills = new PVP_Hero_skills[0], hero_equips = new PVP_Hero_equips[0] });
			return new Request_pvp_battleDown
			{
				opp_player_id = opp.player_id, playerName1 = _account.player.playerName, playerName2 = opp.nickname,
				playerIcon1 = (short)_account.player.playerIcon, playerIcon2 = (short)opp.playerIcon,
				playerLevel1 = (byte)_account.player.playerLevel, playerLevel2 = (byte)opp.player_level,
				addExp = 0, opp_heroes = heroes.ToArray()
			};
		}

		/// <summary>
		/// A rank better than the best before earns a diamond for each place gained.
		/// </summary>
		void _PvpBestRank()
		{
			int rank = _account.pvpArena.pvp_rank;
			if (_account.pvpBestRank != 0 && rank >= _account.pvpBestRank) return;
			int diamond = _account.pvpBestRank == 0 ? 0 : _account.pvpBestRank - rank;
			_account.pvpBestRank = rank;
			_account.player.playerDiamond += diamond;
			_Push(13018, new UpdatePlayerDate_L { singleDate = new[] { new PlayerSingleData_L { key = 2, value = _account.player.playerDiamond } } });
			_Push(21009, new Rank_pvp_MaxDown { pvp_rankTimes = rank, pvp_diamond = diamond });
		}

		/// <summary>
		/// A win over a better-ranked player swaps the two ranks; the fight is kept as a record.
		/// </summary>
		void _PvpResult(Pvp_fight_resultUp up)
		{
			Player_list opp = _account.pvpRanks.Find(p => p.player_id == _account.pvpOpponent);
			if (opp == null) { _Fail(ERR_PVP_FIGHT_COUNT); return; }
			int change = 0;
			if (up.is_win == 1 && opp.rank < _account.pvpArena.pvp_rank)
			{
				change = _account.pvpArena.pvp_rank - opp.rank;
				opp.rank = _account.pvpArena.pvp_rank;
				_account.pvpArena.pvp_rank -= change;
				_PvpBestRank();
			}
			_account.pvpRecords.Add(new PvpRecordRow
			{
				record = new Get_Fight_RecordDown { fightRecordId = _account.nextFightRecordId++, win_or_lose = up.is_win, rank_change = change, player_name = opp.nickname, player_level = opp.player_level, fight_time = _Now(), player_icon = opp.playerIcon },
				fightData = up.fight_data ?? new byte[0]
			});
			_account.pvpOpponent = 0;
		}
	}
}
