using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Singleton holding the player's heroes. Templates come from the AllHeroData asset; owned heroes
/// (mercenaries) are clones of them filled from 64001, and 64013 adds newly got heroes. Teams are
/// kept in PlayerPrefs by team type.
/// </summary>
public class HeroManager
{
	#region types
	/// <summary>
	/// Property codes, the same as the skill property codes and the display keys 3 to 20.
	/// </summary>
	public enum OtherAddProperty
	{
		strength = 3,
		intelligence,
		agility,
		maxhealth,
		attack,
		magic,
		defense,
		anti_magic,
		phy_crit,
		magic_crit,
		hpspeed,
		mpspeed,
		phy_pen,
		magic_pen,
		vampire,
		cure,
		dodge,
		energy_cost_dec
	}

	/// <summary>
	/// Team types; the value is the team type callers pass as an int.
	/// </summary>
	public enum TeamSituation
	{
		T_EXPEDITION = 3
	}

	/// <summary>
	/// A hero's state left over from earlier expedition fights.
	/// </summary>
	public class UserHeroData
	{
		public int heroHp;
		public int heroMp;
		public int maxHp;
	}
	#endregion

	public const string UPDATE_HERO = "UPDATE_HERO";

	private static HeroManager _instance = new HeroManager();

	private List<HeroData> _templates;
	private List<HeroData> _mercenaries = new List<HeroData>();
	private List<HeroData> _unmercenaries;
	private Dictionary<int, Update_heroDown> _heroInfos = new Dictionary<int, Update_heroDown>();
	private DotaBackground _dotaBg;

	public Dictionary<int, UserHeroData> usedHeroData = new Dictionary<int, UserHeroData>();
	public Color fullExpColor = new Color(1f, 0.8f, 0f);
	public Color notFullExpColor = new Color(0.2f, 0.8f, 0.2f);

	public static HeroManager instance
	{
		get { return _instance; }
	}

	public HeroManager()
	{
		if (_instance != null)
		{
			throw new UnityException("Error: Please use instance to get HeroManager.");
		}
	}

	public void Init()
	{
		ProtocolManager.AddListener<PtAction<Update_heroDown[]>>(64001, _OnUpdateHero);
		ProtocolManager.AddListener<PtAction<Get_heroDown>>(64013, _OnGetHero);
	}

	#region lists
	/// <summary>
	/// Owned heroes.
	/// </summary>
	public List<HeroData> mercenaries
	{
		get { return _mercenaries; }
	}

	/// <summary>
	/// Templates of the heroes not owned yet; rebuilt after each change of the owned heroes.
	/// </summary>
	public List<HeroData> unmercenaries
	{
		get
		{
			if (_unmercenaries == null)
			{
				_unmercenaries = _Templates.FindAll(t => GetHeroByPetid(t.tplID) == null);
			}
			return _unmercenaries;
		}
	}

	public DotaBackground dotaBg
	{
		get
		{
			if (_dotaBg == null)
			{
				_dotaBg = Resourcer.Get<DotaBackground>(ResConfig.DOTABG_ID, ResConfig.TPL_DOTA_BG);
			}
			return _dotaBg;
		}
	}

	private List<HeroData> _Templates
	{
		get
		{
			// Loaded on first use, after the asset packages are ready.
			if (_templates == null)
			{
				AllHeroData all = Resourcer.Get<AllHeroData>(ResConfig.HERODATA_ID, ResConfig.TPL_ALL_HERO_DATA);
				_templates = all != null && all.heroes != null ? all.heroes : new List<HeroData>();
			}
			return _templates;
		}
	}
	#endregion

	#region server updates
	/// <summary>
	/// Adds the heroes not owned yet and updates the others in place, so references held by panels
	/// follow. UPDATE_HERO is sent once, after the whole batch.
	/// </summary>
	private void _OnUpdateHero(int errCode, Update_heroDown[] down = null)
	{
		if (errCode == 0)
		{
			for (int i = 0; i < down.Length; i++)
			{
				_ApplyHeroInfo(down[i]);
			}
			_unmercenaries = null;
			EventManager.Dispatch(_instance, UPDATE_HERO);
		}
		else
		{
			JZLog.Log("Error: Update Hero Error.");
		}
	}

	/// <summary>
	/// A hero just got starts at level 1, grade 1 and its birth star until 64001 brings its state.
	/// </summary>
	private void _OnGetHero(int errCode, Get_heroDown down = null)
	{
		if (errCode == 0)
		{
			for (int i = 0; i < down.id.Length; i++)
			{
				if (GetHeroByPetid(down.id[i]) == null)
				{
					HeroData tpl = GetAllHeroByPetid(down.id[i]);
					_ApplyHeroInfo(new Update_heroDown { id = down.id[i], level = 1, grade = 1, star = tpl == null ? 1 : tpl.baseStar });
				}
			}
			_unmercenaries = null;
			EventManager.Dispatch(_instance, UPDATE_HERO);
		}
	}

	private void _ApplyHeroInfo(Update_heroDown info)
	{
		HeroData hero = GetHeroByPetid(info.id);
		if (hero == null)
		{
			hero = GetHeroDataClone(info.id);
			if (hero == null)
			{
				JZLog.LogError("===== Hero Not Exists, Id:" + info.id);
				return;
			}
			_mercenaries.Add(hero);
		}
		_heroInfos[info.id] = info;

		HeroDynamicData data = new HeroDynamicData
		{
			ownerID = PlayerManager.me.playerId,
			tplID = info.id,
			level = info.level,
			exp = info.exp,
			star = info.star,
			grade = info.grade
		};
		// A fight's own numbers (health, damage dealt) stay with the hero until the fight clears them.
		if (hero.dynamicData != null) data.other = hero.dynamicData.other;
		_CopyInto(info.skills, data.skillLvs);
		_CopyInto(info.equip_grades, data.equipGrades);
		_CopyInto(info.equip_exps, data.equipEnchs);
		hero.dynamicData = data;

		data.BuildEquipDynamicData(hero).ForEach(e =>
		{
			if (e.positionIndex < hero.equips.Count)
			{
				hero.equips[e.positionIndex].dynamicData = e;
			}
		});

		hero.skills = new List<SkillData>();
		for (int pos = 1; pos <= data.skillLvs.Length; pos++)
		{
			if (GetSkillTpl(info.id, pos) != null)
			{
				hero.skills.Add(new SkillData { dynamicData = new SkillDynamicData { heroID = info.id, position = pos, level = data.skillLvs[pos - 1] } });
			}
		}
	}

	private static void _CopyInto(int[] from, int[] to)
	{
		if (from == null)
		{
			return;
		}
		Array.Copy(from, to, Math.Min(from.Length, to.Length));
	}
	#endregion

	#region lookups
	/// <summary>
	/// Owned hero, or null.
	/// </summary>
	public HeroData GetHeroByPetid(int id)
	{
		return _mercenaries.Find(h => h.tplID == id);
	}

	/// <summary>
	/// Not-owned hero template, or null.
	/// </summary>
	public HeroData GetUnHeroByPetid(int id)
	{
		return unmercenaries.Find(h => h.tplID == id);
	}

	/// <summary>
	/// The owned hero when there is one, else the template.
	/// </summary>
	public HeroData GetAllHeroByPetid(int id)
	{
		HeroData hero = GetHeroByPetid(id);
		return hero ?? _Templates.Find(h => h.tplID == id);
	}

	/// <summary>
	/// A fresh copy of the template with its own stat lists and equipment, so callers may change
	/// it and set its dynamic data without touching the template. Null for an unknown id.
	/// </summary>
	public HeroData GetHeroDataClone(int tplID)
	{
		HeroData tpl = _Templates.Find(h => h.tplID == tplID);
		if (tpl == null)
		{
			return null;
		}
		HeroData clone = UnityEngine.Object.Instantiate(tpl);
		foreach (FieldInfo field in typeof(HeroData).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(List<int>) && field.GetValue(tpl) != null)
			{
				field.SetValue(clone, new List<int>((List<int>)field.GetValue(tpl)));
			}
		}
		clone.equips = tpl.equips.ConvertAll(e => e.BuildEquipData(tpl.type));
		clone.skills = new List<SkillData>(tpl.skills);
		return clone;
	}

	/// <summary>
	/// The hero state last sent by the server, or null.
	/// </summary>
	public Update_heroDown GetHeroInfo(int heroId)
	{
		Update_heroDown info;
		return _heroInfos.TryGetValue(heroId, out info) ? info : null;
	}

	public EquipData GetEquipData(int heroId, int pos)
	{
		return GetHeroByPetid(heroId).equips[pos];
	}

	public EquipTplItem GetEquipTpl(int id)
	{
		return Array.Find(TPLManager.instance.equipTplItems, e => e.id == id);
	}

	/// <summary>
	/// position counts from 1.
	/// </summary>
	public SkillTplItem GetSkillTpl(int heroId, int position)
	{
		return Array.Find(TPLManager.instance.skillTplTplItems, s => s.hero_id == heroId && s.positon == position);
	}

	/// <summary>
	/// The birth star of the heroes called with this many soul stones; 1 when none matches.
	/// </summary>
	public int GetStarLevelByBirthSoulStone(int birthSoulStone)
	{
		HeroData tpl = _Templates.Find(h => h.birthSoulStone == birthSoulStone);
		return tpl == null ? 1 : tpl.baseStar;
	}

	/// <summary>
	/// Grade 1 shows nothing, grade 3 shows "+2".
	/// </summary>
	public string ShowGradeTxtByLevel(int grade)
	{
		return grade > 1 ? "+" + (grade - 1) : string.Empty;
	}

	/// <summary>
	/// Hero, enabled equipment and skill values of each property, keyed by its code (3 to 20).
	/// </summary>
	public Dictionary<int, AllProperty> GetHeroAllPropertyData(HeroData hero)
	{
		Dictionary<int, AllProperty> result = new Dictionary<int, AllProperty>();
		int[] heroValues = { hero.strength, hero.intelligence, hero.agility, hero.maxHealth, hero.attack, hero.magic, hero.defense, hero.antiMagic, hero.phyCrit, hero.magicCrit, hero.hpSpeed, hero.mpSpeed, hero.phyPen, hero.magicPen, hero.vampire, hero.cure, hero.dodge, hero.energyCostDec };
		int[] equipValues = new int[heroValues.Length];
		int[] skillValues = new int[heroValues.Length];
		foreach (EquipData e in hero.equips)
		{
			if (e.dynamicData != null && e.dynamicData.isEnabled)
			{
				_Add(equipValues, e.strength, e.intelligence, e.agility, e.maxHealth, e.attack, e.magic, e.defense, e.antiMagic, e.phyCrit, e.magicCrit, e.hpSpeed, e.mpSpeed, e.phyPen, e.magicPen, e.vampire, e.cure, e.dodge, e.energyCostDec);
			}
		}
		foreach (SkillData s in hero.skills)
		{
			if (s.dynamicData != null)
			{
				_Add(skillValues, s.strength, s.intelligence, s.agility, s.maxhealth, s.attack, s.magic, s.defense, s.anti_magic, s.phy_crit, s.magic_crit, s.hpspeed, s.mpspeed, s.phy_pen, s.magic_pen, s.vampire, s.cure, s.dodge, s.energy_cost_dec);
			}
		}
		for (int i = 0; i < heroValues.Length; i++)
		{
			OtherAddProperty key = OtherAddProperty.strength + i;
			result.Add((int)key, new AllProperty
			{
				heroPropertyName = OTManager.Get("Hero_" + key),
				heroProperty = heroValues[i],
				equipsProperty = equipValues[i],
				skillProperty = skillValues[i]
			});
		}
		return result;
	}

	private static void _Add(int[] sums, params int[] values)
	{
		for (int i = 0; i < sums.Length; i++)
		{
			sums[i] += values[i];
		}
	}
	#endregion

	#region state checks
	/// <summary>
	/// True when some hero not owned yet has enough soul stones to be called.
	/// </summary>
	public bool CanOperate()
	{
		return unmercenaries.Exists(h => ItemManager.instance.GetGoodsNum(h.tplID) >= h.birthSoulStone);
	}

	/// <summary>
	/// True when the backpack holds equipment for a slot of an owned hero that is not enabled yet.
	/// </summary>
	public bool HasEquip()
	{
		return _mercenaries.Exists(h =>
		{
			for (int pos = 0; pos < h.equips.Count; pos++)
			{
				if (!h.equips[pos].dynamicData.isEnabled && ItemManager.instance.IfHasEquipment(h, pos))
				{
					return true;
				}
			}
			return false;
		});
	}
	#endregion

	#region tutorial
	/// <summary>
	/// Until the Fight_End guide step is passed, the first guide hero is not shown as owned.
	/// </summary>
	public List<HeroData> SubHeroByToturial(List<HeroData> heroes)
	{
		if (!GuideModule.IsToturialPassed(ToturialType.Fight_End))
		{
			int guideHeroId = _FirstGuideHeroId();
			heroes.RemoveAll(h => h.tplID == guideHeroId);
		}
		return heroes;
	}

	/// <summary>
	/// Until the Fight_End guide step is passed, the first guide hero is shown as not owned.
	/// </summary>
	public List<HeroData> AddHeroByToturial(List<HeroData> heroes)
	{
		if (!GuideModule.IsToturialPassed(ToturialType.Fight_End))
		{
			int guideHeroId = _FirstGuideHeroId();
			HeroData tpl = _Templates.Find(h => h.tplID == guideHeroId);
			if (tpl != null && !heroes.Exists(h => h.tplID == guideHeroId))
			{
				heroes.Add(tpl);
			}
		}
		return heroes;
	}

	private int _FirstGuideHeroId()
	{
		return ItemManager.instance.GetGoodsEntity(TPLManager.instance.guideHeroIdTplItems[0].id).subtype;
	}
	#endregion

	#region teams
	/// <summary>
	/// The saved team of this type, as a new list the caller may change.
	/// </summary>
	public List<int> GetTeamIDsFromPlayerPrefs(int teamType)
	{
		List<int> ids = new List<int>();
		string saved = PlayerPrefs.GetString(_TeamKey(teamType), string.Empty);
		foreach (string id in saved.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
		{
			ids.Add(int.Parse(id));
		}
		return ids;
	}

	public void SaveTeamIDsFromPlayerPrefs(int teamType, List<int> ids)
	{
		PlayerPrefs.SetString(_TeamKey(teamType), string.Join(",", ids));
		PlayerPrefs.Save();
	}

	/// <summary>
	/// The saved team of this type, without heroes no longer owned.
	/// </summary>
	public List<int> GetTeamHeroIDs(int teamType)
	{
		return GetTeamIDsFromPlayerPrefs(teamType).FindAll(id => GetHeroByPetid(id) != null);
	}

	public List<HeroData> GetTeamHeroData(int teamType)
	{
		return GetTeamHeroIDs(teamType).ConvertAll(id => GetHeroByPetid(id));
	}

	/// <summary>
	/// One key per player and team type, so accounts on one device keep their own teams.
	/// </summary>
	private string _TeamKey(int teamType)
	{
		return "TEAM_" + PlayerManager.me.playerId + "_" + teamType;
	}
	#endregion
}

/// <summary>
/// One property of a hero, split by where it comes from.
/// </summary>
public class AllProperty
{
	public string heroPropertyName;
	public int heroProperty;
	public int equipsProperty;
	public int skillProperty;
}

/// <summary>
/// One property given by a single equipment.
/// </summary>
public class SingleProperty
{
	public string singlePropertyName;
	public int singleEquipProperty;
}
