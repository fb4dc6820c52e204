// Stand-in for the game's server: the expedition (data, another team, fight and result, chest
// rewards, reset).
using System.Collections.Generic;
using System.Text.Json;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int EXPEDITION_LEVELS = 15, ERR_EXPEDITION = 2600000;

		void _RegistExpedition()
		{
			_On<GetExpeditionDateDown>(26000, () => _account.expedition);
			_On<CheckExpeditionHeroDateUp, CheckExpeditionHeroDateDown>(26003, up => _ExpeditionTeam(up.level));
			_On<Expedition_FightUp, Expedition_FightDown>(26004, _ExpeditionFight);
			_On<ExpeditionFightResultUp>(26005, _ExpeditionResult);
			_On<GetExpeditionRewardDown[]>(26006, _ExpeditionReward);
			_On<object>(26002, up => _ExpeditionReset());
		}

		CheckExpeditionHeroDateDown _ExpeditionTeam(int level)
		{
			if (_account.expeditionRun == null) _ExpeditionNewRun();
			CheckExpeditionHeroDateDown team = _account.expeditionRun.Find(t => t.level == level);
			if (team == null) _Fail(ERR_EXPEDITION);
			return team;
		}

		/// <summary>
		/// The next level's team, once the chests of the levels won are claimed.
		/// </summary>
		Expedition_FightDown _ExpeditionFight(Expedition_FightUp up)
		{
			GetExpeditionDateDown e = _account.expedition;
			CheckExpeditionHeroDateDown team = e.currentLevel < EXPEDITION_LEVELS && e.getRewardCount == e.currentLevel ? _ExpeditionTeam(e.currentLevel) : null;
			if (team == null || up.fightHeroList == null || up.fightHeroList.Length == 0) { _Fail(ERR_EXPEDITION); return null; }
			List<Opp_heroes> opp = new List<Opp_heroes>();
			foreach (EnemyHeroList h in team.otherHeroList)
			{
				if (h.heroCurrentHp == 0) continue;
				opp.Add(new Opp_heroes { hero_player_id = team.playerId, hero_id = h.heroTplId, hero_grade = h.heroGrade, hero_star = h.heroStar, hero_lv = (byte)h.heroLevel, hero_hp = h.heroCurrentHp < 0 ? h.heroMaxHp : h.heroCurrentHp, hero_max_hp = h.heroMaxHp, hero_skills = new Hero_skills[0], hero_equips = new Hero_equips[0] });
			}
			return new Expedition_FightDown { opp_heroes = opp.ToArray(), expedition_reward = new Expedition_reward[0] };
		}

		/// <summary>
		/// Keeps the winners' hp and marks the losers dead, on both sides; a win opens the next level.
		/// </summary>
		void _ExpeditionResult(ExpeditionFightResultUp up)
		{
			GetExpeditionDateDown e = _account.expedition;
			CheckExpeditionHeroDateDown team = _ExpeditionTeam(e.currentLevel);
			if (team == null) return;
			bool win = up.fightResult == 1;
			List<UsedHeroList> used = new List<UsedHeroList>(e.usedHeroList ?? new UsedHeroList[0]);
			foreach (WinPlayerList w in up.winPlayerList ?? new WinPlayerList[0])
			{
				if (win) _ExpeditionHurt(used, w.heroTplId, w.heroHp, w.heroMp, w.heroMaxHp);
				else { EnemyHeroList h = System.Array.Find(team.otherHeroList, x => x.heroTplId == w.heroTplId); if (h != null) h.heroCurrentHp = w.heroHp; }
			}
			foreach (LostPlayerList l in up.lostPlayerList ?? new LostPlayerList[0])
			{
				if (!win) _ExpeditionHurt(used, l.heroTplId, 0, 0, 0);
				else { EnemyHeroList h = System.Array.Find(team.otherHeroList, x => x.heroTplId == l.heroTplId); if (h != null) h.heroCurrentHp = 0; }
			}
			e.usedHeroList = used.ToArray();
			if (win) e.currentLevel++;
			_Push(26001, new UpdateExpeditionDateDown { currentLevel = e.currentLevel, getRewardCount = e.getRewardCount });
		}

		static void _ExpeditionHurt(List<UsedHeroList> used, int tplId, int hp, short mp, int maxHp)
		{
			UsedHeroList u = used.Find(x => x.heroTplId == tplId);
			if (u == null) used.Add(u = new UsedHeroList { heroTplId = tplId, maxHp = maxHp });
			u.heroHp = hp;
			u.heroMp = mp;
			if (maxHp > 0) u.maxHp = maxHp;
		}

		/// <summary>
		/// The next chest of a level won: its gold.
		/// </summary>
		GetExpeditionRewardDown[] _ExpeditionReward()
		{
			GetExpeditionDateDown e = _account.expedition;
			if (e.getRewardCount >= e.currentLevel) { _Fail(ERR_EXPEDITION); return null; }
			int gold = e.levelRewardMoney[e.getRewardCount];
			e.getRewardCount++;
			_account.player.playerCoin += gold;
			_Push(13018, new UpdatePlayerDate_L { singleDate = new[] { new PlayerSingleData_L { key = 1, value = _account.player.playerCoin } } });
			_Push(26001, new UpdateExpeditionDateDown { currentLevel = e.currentLevel, getRewardCount = e.getRewardCount });
			return new[] { new GetExpeditionRewardDown { type = 3, itemTplId = GOLD_ID, itemNum = gold } };
		}

		void _ExpeditionReset()
		{
			GetExpeditionDateDown e = _account.expedition;
			if (e.remaindCount <= 0) { _Fail(ERR_EXPEDITION); return; }
			e.remaindCount--;
			e.currentLevel = 0;
			e.getRewardCount = 0;
			e.usedHeroList = new UsedHeroList[0];
			_ExpeditionNewRun();
			// The client asks for nothing after a reset, so the new state follows it.
			_Push(26000, e);
		}

		/// <summary>
		/// The run's 15 teams at full health: the seed's teams in turn, each at its level.
		/// </summary>
		void _ExpeditionNewRun()
		{
			_account.expeditionRun = new List<CheckExpeditionHeroDateDown>();
			for (short level = 0; level < EXPEDITION_LEVELS; level++)
			{
				CheckExpeditionHeroDateDown team = _Copy(_account.expeditionLevels[level % _account.expeditionLevels.Count]);
				team.level = level;
				_account.expeditionRun.Add(team);
			}
		}

		static T _Copy<T>(T o)
		{
			JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
			return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(o, options), options);
		}
	}
}
