// Stand-in for the game's server: the game's own tables the bag, forging and enchanting requests
// read (goods prices, uses, forging recipes; heroes' equipment), from the Resources beside it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	public partial class Account
	{
		List<GoodsEntity> _goodsTpl;
		List<EquipTplItem> _equipTpl;
		List<EnchantingTplItem> _enchantingTpl;
		readonly Dictionary<int, HeroEquips> _heroEquips = new Dictionary<int, HeroEquips>();

		public GoodsEntity GoodsTpl(int id)
		{
			if (_goodsTpl == null) _goodsTpl = _ReadTpl<Table<GoodsEntity>>("TPL/data_goods").tpls;
			return _goodsTpl.Find(g => g.id == id);
		}

		public EquipTplItem EquipTpl(int id)
		{
			if (_equipTpl == null) _equipTpl = _ReadTpl<Table<EquipTplItem>>("TPL/data_equips").tpls;
			return _equipTpl.Find(e => e.id == id);
		}

		public EnchantingTplItem EnchantingTpl(int gradeColor)
		{
			if (_enchantingTpl == null) _enchantingTpl = _ReadTpl<Table<EnchantingTplItem>>("TPL/data_enchanting").tpls;
			return _enchantingTpl.Find(e => e.equip_grade == gradeColor);
		}

		/// <summary>
		/// The goods id of a hero's equipment at a slot (from 0) for a hero grade.
		/// </summary>
		public int EquipGoodsId(int heroId, int pos, int grade)
		{
			HeroEquips hero;
			if (!_heroEquips.TryGetValue(heroId, out hero)) _heroEquips[heroId] = hero = _ReadTpl<HeroAsset>("HERODATA/Hero" + heroId).fields;
			int[] ids = hero.equips[pos].baseEquipID;
			return ids[Math.Clamp(grade - 1, 0, ids.Length - 1)];
		}

		static T _ReadTpl<T>(string path)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".asset.json");
			return JsonSerializer.Deserialize<T>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
		}

		class Table<T> { public List<T> tpls = new List<T>(); }
		class HeroAsset { public HeroEquips fields; }
		public class HeroEquips { public List<EquipIds> equips = new List<EquipIds>(); }
		public class EquipIds { public int[] baseEquipID = new int[0]; }
	}
}
