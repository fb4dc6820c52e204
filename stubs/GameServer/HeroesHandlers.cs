// Stand-in for the game's server: the heroes' requests (experience goods, evolution, advance,
// skills and skill points, calling a hero from soul stones). The rules' numbers come from the
// same data the client reads: the hero templates (Resources/HERODATA) and the goods table.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int EVOLUTION_COIN = 100000;	// per star after the evolution, as HeroDetailedInfoItem.COSTOFEVOLUTION

		void _RegistHeroes()
		{
			_On<RequestUseGoods, UseGoods>(15550, up =>
			{
				Update_heroDown hero = _account.heroes.Find(h => h.id == up.heroId);
				GoodsArray goods = _account.goods.Find(g => g.goodsId == up.goodsId);
				int used = goods == null ? 0 : Math.Min(up.useNum, (int)goods.goodsNum);
				if (hero != null && used > 0)
				{
					_GoodsAdd(up.goodsId, -used);
					hero.exp += _GoodsRow(up.goodsId).GetProperty("event_value").GetInt32() * used;
					int[] levels = _HeroTpl(hero.id, "experienceLevel");
					hero.level = (short)Math.Min(1 + levels.Count(e => hero.exp >= e), levels.Length);
					_PushHeroAndGoods(hero);
				}
				return new UseGoods { goodsId = up.goodsId, num = (short)_BagNum(up.goodsId) };
			});
			_On<ApplyForEvolution, ApplyForEvolution>(64011, up =>
			{
				Update_heroDown hero = _account.heroes.Find(h => h.id == up.id);
				int need = hero == null || hero.star >= 5 ? int.MaxValue : _HeroTpl(hero.id, "needSoulStone")[hero.star];
				int coin = hero == null ? 0 : (hero.star + 1) * EVOLUTION_COIN;
				if (_BagNum(up.id) >= need && _account.player.playerCoin >= coin)
				{
					_GoodsAdd(up.id, -need);
					_account.player.playerCoin -= coin;
					hero.star++;
					_PushHeroAndGoods(hero);
					_Push(13001, _account.player);
				}
				return new ApplyForEvolution { id = up.id };
			});
			_On<ApplyForAdvanceUp, Advance_Good_Info>(64010, up =>
			{
				Update_heroDown hero = _account.heroes.Find(h => h.id == up.id);
				if (hero != null && hero.equip_grades.All(g => g >= hero.grade))
				{
					hero.grade++;
					_Push(64001, new[] { hero });
				}
				return new Advance_Good_Info { id = up.id, good_info = new int[0] };
			});
			_On<Update_SkillUp>(64009, up =>
			{
				Update_heroDown hero = _account.heroes.Find(h => h.id == up.id);
				int slot = up.index - 1;
				if (hero == null || slot < 0 || slot >= hero.skills.Length || _account.skillTime.point <= 0) return;
				int coin = _SkillCoin(slot, hero.skills[slot]);
				if (_account.player.playerCoin < coin) return;
				_account.player.playerCoin -= coin;
				_account.skillTime.point--;
				hero.skills[slot]++;
				_Push(64001, new[] { hero });
				_Push(13001, _account.player);
			});
			_On<Update_timeDown>(64012, () => _account.skillTime);
			_On<Update_BuyDown>(64015, () =>
			{
				int price = (_account.skillTime.buyTimes + 1) * 10;
				if (_account.player.playerVipLevel >= 2 && _account.player.playerDiamond >= price)
				{
					_account.player.playerDiamond -= price;
					_account.skillTime.buyTimes++;
					_account.skillTime.point += _account.skillPointsPerBuy;
					_Push(13001, _account.player);
				}
				return new Update_BuyDown { points = _account.skillTime.point, times = _account.skillTime.buyTimes };
			});
			_On<Get_heroUp, Get_heroDown>(64013, up =>
			{
				int need = _HeroTplInt(up.id, "birthSoulStone");
				if (_account.heroes.Exists(h => h.id == up.id) || need <= 0 || _BagNum(up.id) < need) return new Get_heroDown { id = new int[0] };
				_GoodsAdd(up.id, -need);
				Update_heroDown hero = new Update_heroDown { id = up.id, level = 1, star = _HeroTplInt(up.id, "baseStar"), grade = 1,
					skills = new[] { 1, 1, 1, 1 }, equip_grades = new int[6], equip_exps = new int[6] };
				_account.heroes.Add(hero);
				_PushHeroAndGoods(hero);
				return new Get_heroDown { id = new[] { up.id } };
			});
		}

		// As SkillInfo.GetSkillCoin: the coin a skill slot's next level costs.
		static int _SkillCoin(int slot, int level)
		{
			if (slot <= 1) return level > 40 ? (level - 40) * 1000 + 20000 : level * 500;
			if (slot == 2) return level > 10 ? (level - 10) * 1000 + 20000 : level * 500 + 10000;
			return level * 1000 + 20000;
		}

		/// <summary>
		/// Gives each of these heroes experience as the client's reward panel counts it (HeroReward.UpdateExp):
		/// no further than the experience of the level cap that the player's level sets (data_player's
		/// hero_max_lv); their levels follow, up to the cap.
		/// </summary>
		void _AddHeroesExp(int[] heroIds, int exp)
		{
			int maxLevel = _Tpl("data_player")[_account.player.playerLevel - 1].GetProperty("hero_max_lv").GetInt32();
			Update_heroDown[] heroes = _account.heroes.FindAll(h => heroIds.Contains(h.id)).ToArray();
			foreach (Update_heroDown hero in heroes)
			{
				int[] levels = _HeroTpl(hero.id, "experienceLevel");
				hero.exp += Math.Max(0, Math.Min(exp, levels[maxLevel - (maxLevel >= levels.Length ? 2 : 1)] - hero.exp));
				hero.level = (short)Math.Max(hero.level, Math.Min(1 + levels.Count(e => hero.exp >= e), maxLevel));
			}
			if (heroes.Length > 0) _Push(64001, heroes);
		}

		void _PushHeroAndGoods(Update_heroDown hero)
		{
			_Push(64001, new[] { hero });
			_Push(15510, new ItemData { goodsArray = _account.goods.ToArray() });
		}

		static JsonElement _HeroFields(int heroId)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "HERODATA", "Hero" + heroId + ".asset.json");
			return File.Exists(file) ? JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("fields") : default(JsonElement);
		}

		static int[] _HeroTpl(int heroId, string list)
		{
			return _HeroFields(heroId).GetProperty(list).EnumerateArray().Select(e => e.GetInt32()).ToArray();
		}

		static int _HeroTplInt(int heroId, string field)
		{
			JsonElement fields = _HeroFields(heroId);
			return fields.ValueKind == JsonValueKind.Object ? fields.GetProperty(field).GetInt32() : 0;
		}

		static JsonElement _GoodsRow(int goodsId)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "TPL", "data_goods.asset.json");
			return JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("tpls").EnumerateArray().First(r => r.GetProperty("id").GetInt32() == goodsId);
		}
	}
}
