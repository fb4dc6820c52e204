// Stand-in for the game's server: the campaign book's copies: entering a turn's fight, its result,
// wiping a passed turn and resetting an elite turn's times.
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		void _RegistBook()
		{
			_On<Enter_copy_dataUp, Enter_copy_dataDown[]>(12902, up =>
			{
				CopyTurnRow row = _account.copyTurns.Find(t => t.turn_id == up.turn_id);
				_account.fightingTurn = up.turn_id;
				_account.fightingHeroes = up.heroes;
				// The drops the fight may show: coin, exp, the turn's item and the heroes' experience.
				return new[]
				{
					new Enter_copy_dataDown { type = 1, count = row.coin },
					new Enter_copy_dataDown { type = 2, count = row.exp },
					new Enter_copy_dataDown { type = 3, item_id = row.itemId, count = 1 },
					new Enter_copy_dataDown { type = 12, count = row.heroExp },
				};
			});
			_On<Get_copy_rewardUp>(12903, up =>
			{
				CopyTurnRow row = _account.copyTurns.Find(t => t.turn_id == up.turn_id);
				if (up.turn_id != _account.fightingTurn) return;
				_account.fightingTurn = 0;
				// A lost fight costs lose_vit; a won one costs vit, gives the drops and the heroes' experience,
				// keeps the best stars and counts for the tasks.
				if (up.star == 0)
				{
					_SpendStrength(row.lose_vit);
				}
				else
				{
					_SpendStrength(row.vit);
					_account.player.playerCoin += row.coin;
					_AddExp(row.exp);
					_AddHeroesExp(_account.fightingHeroes, row.heroExp);
					_AddGoods(row.itemId, 1);
					Turn_data td = _TurnData(up.turn_id);
					if (up.star > td.star) td.star = up.star;
					if (_TurnType(up.turn_id) == 2) td.wipe_times_today++;
					_PushTurn(td);
					_CountWonTurn(up.turn_id);
				}
				_Push(13001, _account.player);
			});
			_On<Wipe_copyUp, Wipe_copyDown[]>(12904, up =>
			{
				CopyTurnRow row = _account.copyTurns.Find(t => t.turn_id == up.turn_id);
				Turn_data td = _TurnData(up.turn_id);
				// Only a turn passed with three stars is wiped, and only with the strength for every time.
				if (td.star < 3 || _account.player.playerPhysicalStrength < row.vit * up.wipe_times) return new Wipe_copyDown[0];
				// Type 2 pays one diamond a time once the free wipes are used.
				if (up.wipe_type == 2) _account.player.playerDiamond -= up.wipe_times;
				List<Wipe_copyDown> downs = new List<Wipe_copyDown>();
				for (int i = 0; i < up.wipe_times; i++)
				{
					_SpendStrength(row.vit);
					_account.player.playerCoin += row.coin;
					_AddExp(row.exp);
					_AddGoods(row.itemId, 1);
					downs.Add(new Wipe_copyDown
					{
						wipe_reward = new[] { new Wipe_reward { type = 1, count = row.coin }, new Wipe_reward { type = 2, count = row.exp }, new Wipe_reward { type = 3, item_id = row.itemId, count = 1 } },
						wipe_other_reward = new Wipe_other_reward[0],
					});
				}
				_account.copies.ForEach(c => c.left_wipe_times += up.wipe_times);
				if (up.type == 2)
				{
					td.wipe_times_today += up.wipe_times;
					_PushTurn(td);
				}
				_Push(13001, _account.player);
				return downs.ToArray();
			});
			_On<Reset_Elite_Wipe_TimeUp, Reset_Elite_Wipe_TimeUp>(12905, up =>
			{
				Turn_data td = _TurnData(up.turn_id);
				int price = _account.eliteBreakDiamonds[System.Math.Min(td.break_times_today, _account.eliteBreakDiamonds.Length - 1)];
				if (_account.player.playerDiamond < price) return up;
				_account.player.playerDiamond -= price;
				td.break_times_today++;
				td.wipe_times_today = 0;
				_PushTurn(td);
				_Push(13001, _account.player);
				return up;
			});
		}

		// The turn's type is its id's first digit: 1 normal, 2 elite.
		static byte _TurnType(int turnId)
		{
			return (byte)(turnId / 100000000);
		}

		// The account's record of the turn, made when missing.
		Turn_data _TurnData(int turnId)
		{
			Get_copy_dataDown series = _account.copies.Find(c => c.type == _TurnType(turnId));
			Turn_data td = System.Array.Find(series.turn_data, t => t.turn_id == turnId);
			if (td == null)
			{
				td = new Turn_data { turn_id = turnId };
				List<Turn_data> list = new List<Turn_data>(series.turn_data);
				list.Add(td);
				series.turn_data = list.ToArray();
			}
			return td;
		}

		void _PushTurn(Turn_data td)
		{
			_Push(12901, new Update_copy_dataDown { turn_id = td.turn_id, star = td.star, wipe_times_today = td.wipe_times_today, break_times_today = td.break_times_today, type = _TurnType(td.turn_id) });
		}

		void _SpendStrength(int vit)
		{
			_UpdateStrength();
			_account.strength.physicalStrength = System.Math.Max(0, _account.strength.physicalStrength - vit);
			_account.player.playerPhysicalStrength = _account.strength.physicalStrength;
			_Push(64016, _account.strength);
		}

		void _AddGoods(int goodsId, int count)
		{
			_GoodsAdd(goodsId, count);
			_Push(15510, new ItemData { goodsArray = _account.goods.ToArray() });
		}
	}
}
