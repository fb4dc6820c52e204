// Stand-in for the game's server: the backpack (sell goods; using goods is the heroes' part), forging and wearing equipment,
// and enchanting a hero's equipment. Each change is pushed after the reply: goods by 15140, the
// hero by 64001 (before the reply to enchanting, whose result panel reads it), coin and
// diamonds by 13018.
using System;
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int ERR_SELL = 1500001, ERR_ENCHANT = 1500002;

		void _RegistBag()
		{
			_On<SellGoods, SellResult>(15522, _SellGoods);
			_On<EquipmentForgingComplete, EquipmentForgingRsult>(15534, _Forge);
			_On<WearEquipmentUp, WearEquipResult>(15536, _WearEquip);
			_On<EnchantingEquipUp>(15537, _Enchant);
		}

		/// <summary>
		/// Sells up to the count held at the goods' price; zero or a goods not held is refused.
		/// </summary>
		SellResult _SellGoods(SellGoods up)
		{
			int num = Math.Min(Math.Max((int)up.num, 0), _BagNum(up.goodsId));
			GoodsEntity tpl = _account.GoodsTpl(up.goodsId);
			if (num == 0 || tpl == null) return _Fail<SellResult>(ERR_SELL);
			int money = num * tpl.sell_price;
			_BagChange(up.goodsId, -num);
			_BagMoney(money, 0);
			return new SellResult { sellMoney = money };
		}


		/// <summary>
		/// Makes one piece of the goods from its recipe: the coin and every material are spent;
		/// result 1 when something is short.
		/// </summary>
		EquipmentForgingRsult _Forge(EquipmentForgingComplete up)
		{
			GoodsEntity tpl = _account.GoodsTpl(up.id);
			if (tpl == null || tpl.forgingMaterials == null || tpl.forgingMaterials.Length == 0 || _account.player.playerCoin < tpl.forgingCost
				|| Array.Exists(tpl.forgingMaterials, m => _BagNum(m.goodsId) < m.num))
			{
				return new EquipmentForgingRsult { result = 1 };
			}
			foreach (GoodsSpec m in tpl.forgingMaterials) _BagChange(m.goodsId, -m.num);
			_BagChange(up.id, 1);
			_BagMoney(-tpl.forgingCost, 0);
			return new EquipmentForgingRsult { result = 0 };
		}

		/// <summary>
		/// Puts the equipment of the hero's grade on the slot, taking it from the bag.
		/// </summary>
		WearEquipResult _WearEquip(WearEquipmentUp up)
		{
			Update_heroDown hero = _account.heroes.Find(h => h.id == up.id);
			if (hero == null || up.pos >= hero.equip_grades.Length) return new WearEquipResult { result = 1 };
			int goodsId = _account.EquipGoodsId(hero.id, up.pos, hero.grade);
			if (hero.equip_grades[up.pos] == hero.grade || _BagNum(goodsId) < 1) return new WearEquipResult { result = 1 };
			_BagChange(goodsId, -1);
			hero.equip_grades[up.pos] = hero.grade;
			_Push(64001, new[] { hero });
			return new WearEquipResult { result = 0 };
		}

		/// <summary>
		/// Type 1 spends the materials (their enchanting experience, up to what the equipment still
		/// takes) and coin per experience; type 2 fills the equipment for diamonds per experience.
		/// Nothing to enchant is refused with ERR_ENCHANT, too little coin or diamonds with ShopNoMoney.
		/// </summary>
		void _Enchant(EnchantingEquipUp up)
		{
			Update_heroDown hero = _account.heroes.Find(h => h.id == up.heroTplId);
			if (hero == null || up.equipPos >= hero.equip_exps.Length) { _Fail(ERR_ENCHANT); return; }
			EquipTplItem equip = _account.EquipTpl(_account.EquipGoodsId(hero.id, up.equipPos, hero.grade));
			EnchantingTplItem tpl = equip == null ? null : _account.EnchantingTpl(equip.gradeColor);
			if (tpl == null) { _Fail(ERR_ENCHANT); return; }
			int room = Math.Max(0, tpl.GetAllExp() - hero.equip_exps[up.equipPos]);
			int gain = room;
			if (up.type == 1)
			{
				EnchantingMaterial[] materials = up.materials ?? new EnchantingMaterial[0];
				if (Array.Exists(materials, m => m.itemCount < 0 || _BagNum(m.itemId) < m.itemCount)) { _Fail(ERR_ENCHANT); return; }
				int exp = 0;
				foreach (EnchantingMaterial m in materials) exp += m.itemCount * (_account.GoodsTpl(m.itemId)?.enchantingExp ?? 0);
				gain = Math.Min(exp, room);
				if (gain <= 0 || _account.player.playerCoin < gain * tpl.enchanting_cost) { _Fail(gain <= 0 ? ERR_ENCHANT : ShopNoMoney); return; }
				foreach (EnchantingMaterial m in materials) _BagChange(m.itemId, -m.itemCount);
				_BagMoney(-gain * tpl.enchanting_cost, 0);
			}
			else
			{
				if (gain <= 0 || _account.player.playerDiamond < gain * tpl.diamond_cost) { _Fail(gain <= 0 ? ERR_ENCHANT : ShopNoMoney); return; }
				_BagMoney(0, -gain * tpl.diamond_cost);
			}
			hero.equip_exps[up.equipPos] += gain;
			_PushBefore(64001, new[] { hero });
		}

		int _BagNum(int goodsId)
		{
			GoodsArray g = _account.goods.Find(x => x.goodsId == goodsId);
			return g == null ? 0 : g.goodsNum;
		}

		/// <summary>
		/// Adds (or with a negative count takes) goods; an emptied stack leaves the bag. Every part
		/// changes the bag through this and tells the client its own way.
		/// </summary>
		GoodsArray _GoodsAdd(int goodsId, int count)
		{
			GoodsArray g = _account.goods.Find(x => x.goodsId == goodsId);
			if (g == null) _account.goods.Add(g = new GoodsArray { goodsId = goodsId });
			g.goodsNum = (ushort)Math.Max(0, g.goodsNum + count);
			if (g.goodsNum == 0) _account.goods.Remove(g);
			return g;
		}

		/// <summary>
		/// Adds (or takes) goods and pushes the new count.
		/// </summary>
		void _BagChange(int goodsId, int delta)
		{
			GoodsArray g = _GoodsAdd(goodsId, delta);
			_Push(15140, new BackPackChange { goodsArray = new[] { new GoodsArray { goodsId = goodsId, goodsNum = g.goodsNum } } });
		}

		void _BagMoney(int coin, int diamond)
		{
			_account.player.playerCoin += coin;
			_account.player.playerDiamond += diamond;
			_Push(13018, new UpdatePlayerDate_L { singleDate = new[] {
				new PlayerSingleData_L { key = 1, value = _account.player.playerCoin },
				new PlayerSingleData_L { key = 2, value = _account.player.playerDiamond } } });
		}
	}
}
