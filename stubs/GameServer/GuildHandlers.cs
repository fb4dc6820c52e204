// Stand-in for the game's server: guilds (list, create, apply and cancel, own info and members,
// appliers accepted or refused, apply mode, managers, removing, transfer, quitting, ranks) and the
// guild fight (info and time, locking an enemy, the fight and its over, statistics, videos).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const int GUILD_OWNER = 1, GUILD_MANAGER = 2, GUILD_MEMBER = 3, GUILD_MAX_MEMBERS = 25, GUILD_MAX_MANAGERS = 2;
		const int GUILD_CREATE_DIAMOND = 300, GUILD_FIGHT_TIMES = 2, GUILD_ATTACK_CD = 3600;
		const int ERR_GUILD = 3000001, ERR_GUILD_NAME = 3000002, ERR_GUILD_FULL = 3000003;

		void _RegistGuild()
		{
			_On<Guild_oneself_infoDown>(30000, _GuildOneself);
			_On<Guild_createUp, Guild_createDown>(30001, _GuildCreate);
			_On<Guild_apply_joinUp>(30002, up => _GuildJoin(up.guild_id));
			_On<Guild_cancel_joinUp>(30003, up => { if (!_account.guildApplied.Remove(up.guild_id)) _Fail(ERR_GUILD); else _Guild(up.guild_id).appliers.RemoveAll(a => a.player_id == _account.currentPlayerId); });
			_On<Search_guildDown[]>(30004, () => _account.guilds.ConvertAll(g => _GuildInfo(g.info.guild_id)).ConvertAll(i => new Search_guildDown { guild_id = i.guild_id, guild_name = i.guild_name, member_count = i.member_count, power = i.power }).ToArray());
			_On<object>(30007, up => _GuildQuit());
			_On<Trans_guild_ownerUp, Trans_guild_ownerDown>(30008, _GuildTransfer);
			_On<Get_guildUp, Get_guildDown>(30010, up => _GuildInfo(up.guild_id));
			_On<Update_player_guildDown>(30011, () => new Update_player_guildDown { guild_id = _account.guildMine.guildId, office = _account.guildMine.office, point = _account.guildMine.point, rob_point = _account.guildMine.robPoint });
			_On<Publish_guild_noticeUp>(30012, up => { GuildRow g = _GuildMine(GUILD_MANAGER); if (g != null) g.info.notice = up.notice; });
			_On<Get_guild_memberUp, Get_guild_memberDown[]>(30013, up => { GuildRow g = _Guild(up.guild_id); if (g == null) { _Fail(ERR_GUILD); return null; } return _GuildMembers(g).ToArray(); });
			_On<Delete_guild_memberUp>(30014, up => _GuildChange(GUILD_MANAGER, g => g.members.RemoveAll(m => m.player_id == up.player_id && m.office > _account.guildMine.office) > 0));
			_On<Add_guild_memberUp>(30015, up => _GuildChange(GUILD_MANAGER, g => _GuildAccept(g, up.player_id)));
			_On<Set_guild_managerUp>(30016, up => _GuildChange(GUILD_OWNER, g => g.members.FindAll(m => m.office == GUILD_MANAGER).Count < GUILD_MAX_MANAGERS && _GuildOffice(g, up.player_id, GUILD_MEMBER, GUILD_MANAGER)));
			_On<Cancel_guild_managerUp>(30017, up => _GuildChange(GUILD_OWNER, g => _GuildOffice(g, up.player_id, GUILD_MANAGER, GUILD_MEMBER)));
			_On<Guild_rankDown[]>(21002, _GuildRank);
			_On<Guild_player_rankDown[]>(21003, _GuildPlayerRank);
			_On<Get_applied_guildsDown[]>(30024, () => _account.guildApplied.ConvertAll(id => new Get_applied_guildsDown { guild_id = id }).ToArray());
			_On<Get_applied_memberDowm>(30025, () => { GuildRow g = _GuildMine(GUILD_MANAGER); return g == null ? null : new Get_applied_memberDowm { memberInfos = g.appliers.ToArray(), applyStep = 1 }; });
			_On<Refusal_guild_memberUp>(30026, up => _GuildChange(GUILD_MANAGER, g => g.appliers.RemoveAll(a => up.player_id.Length == 0 || System.Array.IndexOf(up.player_id, a.player_id) >= 0) > 0));
			_On<Guild_player_infoUp, Guild_player_infoDown>(30027, _GuildPlayerInfo);
			_On<SetGuildApplyModeUp>(30043, up => { GuildRow g = _GuildMine(GUILD_OWNER); if (g == null) return; g.info.agreeMode = up.autoAgree; _Push(30044, new GetGuildApplyModeDown { autoAgree = up.autoAgree }); });
			_RegistGuildFight();
		}

		/// <summary>
		/// The account's guild state; spent attacks come back one an hour (atkTime: seconds to the next).
		/// </summary>
		Guild_oneself_infoDown _GuildOneself()
		{
			Guild_oneself_infoDown me = _account.guildMine;
			if (me.atkTimes < GUILD_FIGHT_TIMES)
			{
				long passed = _Now() - _account.guildAtkSince;
				me.atkTimes = (int)System.Math.Min(GUILD_FIGHT_TIMES, me.atkTimes + passed / GUILD_ATTACK_CD);
				_account.guildAtkSince += passed / GUILD_ATTACK_CD * GUILD_ATTACK_CD;
				me.atkTime = me.atkTimes < GUILD_FIGHT_TIMES ? (int)(GUILD_ATTACK_CD - (_Now() - _account.guildAtkSince)) : 0;
			}
			return me;
		}

		GuildRow _Guild(long id)
		{
			return _account.guilds.Find(g => g.info.guild_id == id);
		}

		/// <summary>
		/// The account's guild when its office is at least the one asked (1 owner, 2 manager); else
		/// the reply fails.
		/// </summary>
		GuildRow _GuildMine(int office)
		{
			GuildRow g = _Guild(_account.guildMine.guildId);
			if (g == null || _account.guildMine.office > office) { _Fail(ERR_GUILD); return null; }
			return g;
		}

		/// <summary>
		/// A change of the account's guild by an owner or manager; the members follow it.
		/// </summary>
		void _GuildChange(int office, System.Func<GuildRow, bool> change)
		{
			GuildRow g = _GuildMine(office);
			if (g == null) return;
			if (!change(g)) { _Fail(ERR_GUILD); return; }
			_Push(30013, _GuildMembers(g).ToArray());
			_Push(30040, new GuildGetAppliersNumDown { num = g.appliers.Count, step = 1 });
		}

		// The guild's members with the account among them when it belongs.
		List<Get_guild_memberDown> _GuildMembers(GuildRow g)
		{
			List<Get_guild_memberDown> list = new List<Get_guild_memberDown>(g.members);
			if (_account.guildMine.guildId == g.info.guild_id)
				list.Add(new Get_guild_memberDown { office = (byte)_account.guildMine.office, player_id = _account.currentPlayerId, player_name = _account.player.playerName, player_lv = _account.player.playerLevel, player_power = _GuildMyPower(), player_icon = _account.player.playerIcon, player_vip = _account.player.playerVipLevel });
			return list;
		}

		int _GuildMyPower()
		{
			int power = 0;
			foreach (Update_heroDown h in _account.heroes) power += h.level * 100;
			return power;
		}

		bool _GuildOffice(GuildRow g, long playerId, int from, int to)
		{
			Get_guild_memberDown m = g.members.Find(x => x.player_id == playerId && x.office == from);
			if (m == null) return false;
			m.office = (byte)to;
			return true;
		}

		bool _GuildAccept(GuildRow g, long playerId)
		{
			AppliedMemberInfo a = g.appliers.Find(x => x.player_id == playerId);
			if (a == null || _GuildMembers(g).Count >= GUILD_MAX_MEMBERS) return false;
			g.appliers.Remove(a);
			g.members.Add(new Get_guild_memberDown { office = GUILD_MEMBER, player_id = a.player_id, player_name = a.player_name, player_lv = a.player_lv, player_power = a.player_power, player_icon = 1 });
			return true;
		}

		void _GuildEnter(GuildRow g, int office)
		{
			_account.guildMine = new Guild_oneself_infoDown { guildId = g.info.guild_id, guildName = g.info.guild_name, office = office, atkTimes = GUILD_FIGHT_TIMES };
			foreach (long id in _account.guildApplied) { GuildRow other = _Guild(id); if (other != null) other.appliers.RemoveAll(a => a.player_id == _account.currentPlayerId); }
			_account.guildApplied.Clear();
			_Push(30000, _account.guildMine);
		}

		/// <summary>
		/// A new guild, owned by the account, for diamonds; its name must be free.
		/// </summary>
		Guild_createDown _GuildCreate(Guild_createUp up)
		{
			string name = (up.guild_name ?? string.Empty).Trim();
			if (_account.guildMine.guildId != 0) { _Fail(ERR_GUILD); return null; }
			if (name.Length == 0 || _account.guilds.Exists(g => g.info.guild_name == name)) { _Fail(ERR_GUILD_NAME); return null; }
			if (!_Spend(GUILD_CREATE_DIAMOND)) return null;
			long id = 700001;
			foreach (GuildRow g in _account.guilds) id = System.Math.Max(id, g.info.guild_id + 1);
			GuildRow row = new GuildRow { info = new Get_guildDown { guild_id = id, guild_name = name, notice = string.Empty, agreeMode = 2, total_rank = _account.guilds.Count + 1, apply_joiner = new long[0] } };
			_account.guilds.Add(row);
			_GuildEnter(row, GUILD_OWNER);
			return new Guild_createDown { guild_id = id };
		}

		/// <summary>
		/// A guild in auto mode takes the account at once; else the account waits among its appliers.
		/// </summary>
		void _GuildJoin(long guildId)
		{
			GuildRow g = _Guild(guildId);
			if (g == null || _account.guildMine.guildId != 0 || _account.guildApplied.Contains(guildId)) { _Fail(ERR_GUILD); return; }
			if (_GuildMembers(g).Count >= GUILD_MAX_MEMBERS) { _Fail(ERR_GUILD_FULL); return; }
			if (g.info.agreeMode == 1) { _GuildEnter(g, GUILD_MEMBER); return; }
			_account.guildApplied.Add(guildId);
			g.appliers.Add(new AppliedMemberInfo { player_id = _account.currentPlayerId, player_name = _account.player.playerName, player_lv = _account.player.playerLevel, player_power = _GuildMyPower() });
		}

		/// <summary>
		/// An owner leaves only a guild of its own, which then ends.
		/// </summary>
		void _GuildQuit()
		{
			GuildRow g = _Guild(_account.guildMine.guildId);
			if (g == null || (_account.guildMine.office == GUILD_OWNER && g.members.Count > 0)) { _Fail(ERR_GUILD); return; }
			if (_account.guildMine.office == GUILD_OWNER) _account.guilds.Remove(g);
			_account.guildMine = new Guild_oneself_infoDown { guildName = string.Empty, atkTimes = GUILD_FIGHT_TIMES };
		}

		Trans_guild_ownerDown _GuildTransfer(Trans_guild_ownerUp up)
		{
			GuildRow g = _GuildMine(GUILD_OWNER);
			Get_guild_memberDown m = g == null ? null : g.members.Find(x => x.player_id == up.player_id);
			if (m == null) { if (g != null) _Fail(ERR_GUILD); return null; }
			m.office = GUILD_OWNER;
			_account.guildMine.office = GUILD_MEMBER;
			_Push(30011, new Update_player_guildDown { guild_id = g.info.guild_id, office = GUILD_MEMBER, point = _account.guildMine.point, rob_point = _account.guildMine.robPoint });
			_Push(30013, _GuildMembers(g).ToArray());
			return new Trans_guild_ownerDown { playrId = m.player_id, office = GUILD_OWNER, name = m.player_name, level = m.player_lv, power = m.player_power, icon = m.player_icon, vipLevel = m.player_vip };
		}

		Get_guildDown _GuildInfo(long guildId)
		{
			GuildRow g = _Guild(guildId);
			if (g == null) { _Fail(ERR_GUILD); return null; }
			List<Get_guild_memberDown> members = _GuildMembers(g);
			g.info.member_count = members.Count;
			g.info.power = _GuildPower(members);
			g.info.rank = 1 + _account.guilds.FindAll(o => _GuildPower(_GuildMembers(o)) > g.info.power).Count;
			g.info.apply_joiner = g.appliers.ConvertAll(a => a.player_id).ToArray();
			return g.info;
		}

		int _GuildPower(List<Get_guild_memberDown> members)
		{
			int power = 0;
			foreach (Get_guild_memberDown m in members) power += m.player_power;
			return power;
		}

		/// <summary>
		/// The guilds ranked by power (the rank each guild's info carries), with their wins.
		/// </summary>
		Guild_rankDown[] _GuildRank()
		{
			List<GuildRow> list = new List<GuildRow>(_account.guilds);
			list.ForEach(g => _GuildInfo(g.info.guild_id));
			list.Sort((a, b) => b.info.power.CompareTo(a.info.power));
			return list.ConvertAll(g => new Guild_rankDown { guildId = g.info.guild_id, rank_index = g.info.rank, guild_name = g.info.guild_name, guild_level = g.info.win, serverName = _account.servers.Count > 0 ? _account.servers[0].serverName : string.Empty }).ToArray();
		}

		Guild_player_rankDown[] _GuildPlayerRank()
		{
			GuildRow g = _Guild(_account.guildMine.guildId);
			if (g == null) { _Fail(ERR_GUILD); return null; }
			List<Get_guild_memberDown> members = _GuildMembers(g);
			members.Sort((a, b) => b.player_power.CompareTo(a.player_power));
			return members.ConvertAll(m => new Guild_player_rankDown { player_id = m.player_id, rank_index = members.IndexOf(m) + 1, nickname = m.player_name, player_level = m.player_lv, player_members = members.Count, snatch_res = m.player_id == _account.currentPlayerId ? _account.guildMine.robPoint : 0 }).ToArray();
		}

		/// <summary>
		/// A member's (type 2) or an applier's (type 1) profile.
		/// </summary>
		Guild_player_infoDown _GuildPlayerInfo(Guild_player_infoUp up)
		{
			foreach (GuildRow g in _account.guilds)
			{
				Get_guild_memberDown m = _GuildMembers(g).Find(x => x.player_id == up.player_id);
				if (m != null) return new Guild_player_infoDown { player_id = m.player_id, type = up.type, player_name = m.player_name, player_icon = m.player_icon, player_lv = m.player_lv, player_power = m.player_power, player_vip = m.player_vip, office = m.office, heroes = new PlayerHero[0] };
				AppliedMemberInfo a = g.appliers.Find(x => x.player_id == up.player_id);
				if (a != null) return new Guild_player_infoDown { player_id = a.player_id, type = up.type, player_name = a.player_name, player_icon = 1, player_lv = a.player_lv, player_power = a.player_power, heroes = new PlayerHero[0] };
			}
			_Fail(ERR_GUILD);
			return null;
		}
	}
}
