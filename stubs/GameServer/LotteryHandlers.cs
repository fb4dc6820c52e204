// Stand-in for the game's server: the lottery's data (23001) and draws (23002). Costs, cooldowns
// and counts come from the game's lottery table; what a draw gives comes from the account's pools.
using System;
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int LotteryUnknown = 2;
		const int LotteryVipLimit = 4;

		void _RegistLottery()
		{
			_On<RequestLotteryData>(23001, _LotteryData);
			_On<LotteryUp, BuyLotteryGoodsResult>(23002, _DrawLottery);
		}

		// The free draws' waits are sent as the seconds still to go.
		RequestLotteryData _LotteryData()
		{
			return new RequestLotteryData
			{
				freeCount = _account.lotteryFreeCount,
				goldTimestamp = Math.Max(0, _account.lotteryGoldFreeAt - _Now()),
				diamondTimestamp = Math.Max(0, _account.lotteryDiamondFreeAt - _Now()),
				weeklyHeroId = _account.lotteryWeeklyHero,
				dailyHeroIds = _account.lotteryDailyHeroes,
			};
		}

		/// <summary>
		/// A single gold draw (1) is free while free draws are left and its cooldown is over, a single
		/// diamond draw (3) when its cooldown is over; a free draw starts the cooldown again. Other
		/// draws cost the table's price. A hero the player has is given as its own soul stones, as
		/// many as the row of its birth star gives. The guide's draw gives the first guide hero
		/// (data_player_init) the player doesn't have.
		/// </summary>
		BuyLotteryGoodsResult _DrawLottery(LotteryUp up)
		{
			LotteryGoods tpl = Array.Find(_Tpl<LotteryGoods>("data_lottery"), l => l.Lottery_Id == up.goodsId);
			LotteryPool pool = _account.lotteryPools.Find(p => p.lotteryId == up.goodsId);
			if (tpl == null || pool == null || pool.items.Count == 0)
			{
				_Fail(LotteryUnknown);
				return null;
			}
			if (tpl.Lottery_Id == LotteryGoodsManager.SOUL_BOX_ID && _account.player.playerVipLevel < LotteryGoodsManager.VIP_FOR_SOUL_BOX_BUY)
			{
				_Fail(LotteryVipLimit);
				return null;
			}
			int now = _Now();
			if (tpl.Lottery_Id == 1 && _account.lotteryFreeCount > 0 && now >= _account.lotteryGoldFreeAt)
			{
				_account.lotteryFreeCount--;
				_account.lotteryGoldFreeAt = now + tpl.Lottery_Cooldown;
			}
			else if (tpl.Lottery_Id == 3 && now >= _account.lotteryDiamondFreeAt)
			{
				_account.lotteryDiamondFreeAt = now + tpl.Lottery_Cooldown;
			}
			else if (!_ShopPay((byte)(tpl.Lottery_CostType == (byte)LotteryCostType.LCT_DIAMOND ? ShopCommodity.CurrencyType.Diamond : ShopCommodity.CurrencyType.Gold), tpl.Lottery_CostNum))
			{
				_Fail(ShopNoMoney);
				return null;
			}

			BuyLotteryGoodsResult result = new BuyLotteryGoodsResult { lotteryId = tpl.Lottery_Id };
			result.hero = _account.heroes.ConvertAll(h => new lotteryHeroItem { heroId = h.id }).ToArray();
			GoodsEntity[] goods = _Tpl<GoodsEntity>("data_goods");
			HeroToStone[] stones = _Tpl<HeroToStone>("data_hero_to_stone");
			List<lotteryItem> drawn = new List<lotteryItem>();
			List<int> newHeroes = new List<int>();
			GuideHeroIdTPlItem guide = up.isToturialLottery == 0 ? null : Array.Find(_Tpl<GuideHeroIdTPlItem>("data_player_init"), g => !_account.heroes.Exists(h => h.id == Array.Find(goods, e => e.id == g.id).subtype));
			for (int i = 0; i < tpl.Lottery_GoodsNum; i++)
			{
				lotteryItem item = guide != null ? new lotteryItem { goodid = guide.id, count = 1 } : pool.items[pool.next];
				if (guide == null) pool.next = (pool.next + 1) % pool.items.Count;
				drawn.Add(item);
				GoodsEntity entity = Array.Find(goods, g => g.id == item.goodid);
				if (entity != null && entity.type == (byte)ItemGoods.GoodsType.HERO)
				{
					Update_heroDown had = _account.heroes.Find(h => h.id == entity.subtype);
					if (had == null)
					{
						_account.heroes.Add(new Update_heroDown { id = entity.subtype, level = 1, star = 1, grade = 1, skills = new int[] { 1, 1, 1, 1 }, equip_grades = new int[6], equip_exps = new int[6] });
						newHeroes.Add(entity.subtype);
					}
					else
					{
						HeroToStone row = Array.Find(stones, s => s.star_level == _HeroTplInt(had.id, "baseStar"));
						_GoodsAdd(_HeroTplInt(had.id, "soulStoneTplID"), row == null ? 0 : row.stone_num);
					}
				}
				else
				{
					_GoodsAdd(item.goodid, item.count);
				}
			}
			result.Item = drawn.ToArray();
			if (newHeroes.Count > 0)
			{
				_Push(64001, _account.heroes.FindAll(h => newHeroes.Contains(h.id)).ToArray());
			}
			_ShopPushGoods();
			_ShopPushPlayer(PlayerManager.COIN, PlayerManager.DIAMOND);
			_Push(23001, _LotteryData());
			return result;
		}
	}
}
