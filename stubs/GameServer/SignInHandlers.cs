// Stand-in for the game's server: the month's sign-in (17002 lists it, see StartHandlers) and
// claiming today's reward (64014), doubled where the day's VIP level is reached.
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		void _RegistSignIn()
		{
			_On<Daily_sign_reward_tplDown>(64014, _SignIn);
		}

		/// <summary>
		/// Today's first claim takes the next day's reward (twice its number with the day's VIP level);
		/// a second claim the same day is the VIP extra of a day whose VIP level was reached since.
		/// </summary>
		Daily_sign_reward_tplDown _SignIn()
		{
			Daily_sign_tplDown s = _account.signIn;
			PlayerData p = _account.player;
			Daily_sign_tpl_list day;
			int count;
			if (s.today_get_reward_count == 0 && s.get_times < s.daily_sign_tpl_list.Length)
			{
				day = s.daily_sign_tpl_list[s.get_times];
				bool vip = day.least_vip > 0 && p.playerVipLevel >= day.least_vip;
				count = vip ? day.num * 2 : day.num;
				s.get_times++;
				s.today_get_reward_count = (byte)(vip ? 2 : 1);
			}
			else if (s.today_get_reward_count == 1 && s.get_times > 0 && s.daily_sign_tpl_list[s.get_times - 1].least_vip > 0
				&& p.playerVipLevel >= s.daily_sign_tpl_list[s.get_times - 1].least_vip)
			{
				day = s.daily_sign_tpl_list[s.get_times - 1];
				count = day.num;
				s.today_get_reward_count = 2;
			}
			else
			{
				return _Fail<Daily_sign_reward_tplDown>(1);
			}
			_Give(day.good_id, count);
			_Push(64018, new Daily_sign_Update_Down { month = (byte)s.month, get_times = (byte)s.get_times, today_get_reward_count = s.today_get_reward_count });
			return new Daily_sign_reward_tplDown { good_id = day.good_id, count = count, get_time = (byte)s.get_times };
		}
	}
}
