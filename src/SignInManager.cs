using System;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

/// <summary>
/// Holds the month's sign-in data (17002) and keeps it current from the change notices (64018).
/// get_times counts the days claimed this month; today_get_reward_count is 0, 1 or 2 claims today.
/// </summary>
public class SignInManager
{
	public const string UPDATESIGNINSHOW = "UPDATESIGNINSHOW";

	private Daily_sign_tplDown _dailySignData;

	private static SignInManager _instance = new SignInManager();

	public static SignInManager instance
	{
		get { return _instance; }
	}

	public SignInManager()
	{
		if (_instance != null)
		{
			JZLog.Log("Please use instance to get SignInManager");
		}
	}

	public Daily_sign_tplDown dailySignData
	{
		get { return _dailySignData; }
	}

	/// <summary>
	/// True while a claim is open today: the day's first claim, or today's VIP extra claim once the
	/// player's VIP level reaches it.
	/// </summary>
	public bool isOperate
	{
		get
		{
			if (_dailySignData == null)
				return false;
			Daily_sign_tpl_list[] list = _dailySignData.daily_sign_tpl_list;
			int times = _dailySignData.get_times;
			if (_dailySignData.today_get_reward_count == 0)
				return times < list.Length;
			// One claim made, so today's day is the last claimed one (index times - 1).
			if (_dailySignData.today_get_reward_count == 1 && times > 0 && times <= list.Length)
			{
				int leastVip = list[times - 1].least_vip;
				return leastVip > 0 && PlayerManager.me.playerVipLevel >= leastVip;
			}
			return false;
		}
	}

	public void Init()
	{
		ProtocolManager.AddListener<PtAction<Daily_sign_tplDown>>(PackageType.DAILY_SIGN_TPL, _OnGetSignData);
		ProtocolManager.AddListener<PtAction<Daily_sign_Update_Down>>(PackageType.DAILY_SIGN_UPDATE, _OnUpdateSignData);
		ProtocolManager.Send(PackageType.DAILY_SIGN_TPL);
	}

	private void _OnGetSignData(int errCode, Daily_sign_tplDown down = null)
	{
		if (errCode == 0)
		{
			_dailySignData = down;
			EventManager.Dispatch(this, UPDATESIGNINSHOW);
		}
	}

	/// <summary>
	/// A new month has a new reward list, so its data is asked for again.
	/// </summary>
	private void _OnUpdateSignData(int errCode, Daily_sign_Update_Down down = null)
	{
		if (errCode != 0 || _dailySignData == null)
			return;
		bool newMonth = _dailySignData.month != down.month;
		_dailySignData.month = down.month;
		_dailySignData.get_times = down.get_times;
		_dailySignData.today_get_reward_count = down.today_get_reward_count;
		if (newMonth)
		{
			ProtocolManager.Send(PackageType.DAILY_SIGN_TPL);
		}
		EventManager.Dispatch(this, UPDATESIGNINSHOW);
	}
}
