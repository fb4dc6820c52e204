// Stand-in for the game's server: the guild fight (info and time, the enemy guild's resources,
// locking an enemy member, the fight and its over, statistics and videos).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const byte ENEMY_IN_FIGHT = 0, ENEMY_RECOVER = 1, ENEMY_IDLE = 2, GUILD_FIGHT_ON = 3;

		void _RegistGuildFight()
		{
			_On<Guild_fight_infoDown>(30030, () => _GuildInFight() ? _account.guildFight.info : null);
			_On<Guild_FightTimeDown>(30039, () => new Guild_FightTimeDown { RemainStart = _account.guildFight.info.fightStartTime, RemainOver = _account.guildFight.info.endTime, rewardsIndex = _account.guildFight.info.rewardsIndex, rewardsRemain = _account.guildFight.info.rewardsRemain });
			// Type 5: the player's guild is not in the fight.
			_On<GuildFightStatusDown>(30042, () => new GuildFightStatusDown { type = _GuildInFight() ? _account.guildFight.info.type : (byte)5, startRemain = _account.guildFight.info.fightStartTime, endRemain = _account.guildFight.info.endTime, rewardsIndex = _account.guildFight.info.rewardsIndex, rewardsRemain = _account.guildFight.info.rewardsRemain });
			_On<GuildUpdateOppGuildResourcesDown>(30041, () => new GuildUpdateOppGuildResourcesDown { type = _account.guildFight.info.type, oppGuildName = _account.guildFight.info.enemyGuildName, resources = _account.guildFight.enemyResources, rank = _account.guildFight.info.rank });
			_On<Guild_fight_offensiveUp>(30031, up => _GuildLock(up.playerId));
			_On<Guild_fight_cancel_locking>(30033, up =>
			{
				EnemyPlayerInfo e = _GuildEnemy(up.playerId);
				if (e == null || _account.guildFight.locked != up.playerId) { _Fail(ERR_GUILD); return; }
				e.canFight = ENEMY_IDLE;
				_account.guildFight.locked = 0;
			});
			_On<Guild_FightUp, Guild_FightDown>(30035, _GuildFight);
			_On<GuildFightOverUp, GuildFightOverDown>(30032, _GuildFightOver);
			_On<Guild_fight_statistics[]>(30034, () => _account.guildFight.records.ConvertAll(r => r.statistics).ToArray());
			_On<GuildFightVideoUp, GuildFightVideoDown>(30036, up =>
			{
				GuildFightRecord r = _account.guildFight.records.Find(x => x.statistics.video_time_stamp == up.videoTimeStamp);
				if (r == null) { _Fail(ERR_GUILD); return null; }
				return new GuildFightVideoDown { video = r.video };
			});
		}

		bool _GuildInFight()
		{
			if (_account.guildMine.guildId != 0) return true;
			_Fail(ERR_GUILD);
			return false;
		}

		EnemyPlayerInfo _GuildEnemy(long playerId)
		{
			return System.Array.Find(_account.guildFight.info.enemyPlayerInfo ?? new EnemyPlayerInfo[0], e => e.playerId == playerId);
		}

		/// <summary>
		/// An idle enemy member is locked for the account while the fight is on and attacks remain.
		/// </summary>
		void _GuildLock(long playerId)
		{
			EnemyPlayerInfo e = _GuildEnemy(playerId);
			if (!_GuildInFight() || e == null || _account.guildFight.info.type != GUILD_FIGHT_ON || e.canFight != ENEMY_IDLE
				|| _GuildOneself().atkTimes <= 0 || _account.guildFight.locked != 0) { _Fail(ERR_GUILD); return; }
			e.canFight = ENEMY_IN_FIGHT;
			_account.guildFight.locked = playerId;
		}

		Guild_FightDown _GuildFight(Guild_FightUp up)
		{
			EnemyPlayerInfo e = _GuildEnemy(up.playerId);
			if (e == null || _account.guildFight.locked != up.playerId || up.heroIds == null || up.heroIds.Length == 0) { _Fail(ERR_GUILD); return null; }
			if (_GuildOneself().atkTimes == GUILD_FIGHT_TIMES) _account.guildAtkSince = _Now();
			_account.guildMine.atkTimes--;
			List<Opp_heroes> opp = new List<Opp_heroes>();
			foreach (PlayerHero h in e.heors ?? new PlayerHero[0])
				opp.Add(new Opp_heroes { hero_player_id = e.playerId, hero_id = h.cfg_id, hero_grade = h.color, hero_star = h.star, hero_lv = (byte)h.level, hero_hp = h.hp, hero_max_hp = h.hp_limit, hero_skills = new Hero_skills[0], hero_equips = new Hero_equips[0] });
			return new Guild_FightDown { opp_heroes = opp.ToArray(), expedition_reward = new Expedition_reward[0] };
		}

		/// <summary>
		/// A win plunders the enemy member's points for the account and its guild and sends the
		/// member to recover; the fight goes into the statistics with its video.
		/// </summary>
		GuildFightOverDown _GuildFightOver(GuildFightOverUp up)
		{
			GuildFightRow f = _account.guildFight;
			EnemyPlayerInfo e = _GuildEnemy(f.locked);
			GuildRow g = _Guild(_account.guildMine.guildId);
			if (e == null || g == null) { _Fail(ERR_GUILD); return null; }
			bool win = up.fightResult == 1;
			int plunder = win ? System.Math.Min(e.point, f.enemyResources) : 0;
			e.canFight = win ? ENEMY_RECOVER : ENEMY_IDLE;
			f.enemyResources -= plunder;
			f.info.guildPoint += plunder;
			g.info.res += plunder;
			_account.guildMine.robPoint += plunder;
			f.locked = 0;
			f.records.Add(new GuildFightRecord
			{
				statistics = new Guild_fight_statistics { offensiveName = _account.player.playerName, defendName = e.nickname, result = up.fightResult, plunderRes = plunder, video_time_stamp = _Now() * 1000L + f.records.Count },
				video = up.video ?? new byte[0]
			});
			return new GuildFightOverDown { resourcePoints = plunder };
		}
	}
}
