// Stand-in for the game's server: entering the game (the player's data pushed after 10004) and the
// requests the client sends as it starts.
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		void _RegistStart()
		{
			_On<Daily_sign_tplDown>(17002, () => _account.signIn);
			_On<AnouncementDown[]>(17003, () => _account.announcements.ToArray());
			_On<Pvp_reward_tplDown>(17001, () => new Pvp_reward_tplDown { pvp_reward = _account.pvpRewards.ToArray() });
			_On<Pvp_rank_dataDown>(21007, _PvpRankList);
			_On<Get_msgUp, Get_msg_list>(28002, up => new Get_msg_list { chatTimes = _account.chatTimes, chatList = _account.chats.FindAll(m => m.type == up.type).ToArray() });
			_On<GetSocialInfoDown>(29000, () => _account.social);
			_On<GetFriendListDown>(29010, () => new GetFriendListDown { socialInfo = _account.friends.ToArray() });
			_On<Update_achievementDown[]>(31001, () => _account.achievements.ToArray());
			_On<Update_mailsDown[]>(19004, () => _account.mails.ToArray());
			_On<Get_copy_dataUp, Get_copy_active_dayDown>(27004, up => new Get_copy_active_dayDown { day = _account.activeCopyDay });
			_On<Get_copy_active_dataUp, Get_copy_active_dataDown>(27000, up => _account.activeCopies.Find(c => c.type_id == up.type_id) ?? new Get_copy_active_dataDown { type_id = up.type_id });
			_On<Update_teamUp>(64004, up => _account.team = up.hero_id);
			_On<UpdateActivityDown[]>(35001, () => _account.activities.ToArray());
		}

		/// <summary>
		/// After entering, the server sends the player's profile, strength, heroes, goods and copies.
		/// </summary>
		void _PushPlayer()
		{
			RoleRow role = _account.roles.Find(r => r.id == _account.currentPlayerId);
			_account.player.playerId = role.id;
			_account.player.playerName = role.name;
			_Push(13001, _account.player);
			_Push(64016, _account.strength);
			_Push(64001, _account.heroes.ToArray());
			_Push(64012, _account.skillTime);
			_Push(15510, new ItemData { goodsArray = _account.goods.ToArray() });
			foreach (Get_copy_dataDown copy in _account.copies) _Push(12900, copy);
			_PushMysteryShop();
			_Push(30000, _GuildOneself());
			foreach (System_noticeDown notice in _account.hornNotices) _Push(32001, notice);
		}
	}
}
