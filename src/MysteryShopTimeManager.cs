/*
 * Tracks when the mystery shop appears, using server message 15514, and whether it should be
 * shown. Init must run first: it sets the first-response flag and registers the handler.
 */
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class MysteryShopTimeManager
{
	private int m_iShowTime;

	private bool m_bIsFirstTimes;

	private bool m_bFindMysteryShop;

	private const int MaxShowTime = 120;

	private static MysteryShopTimeManager instance = new MysteryShopTimeManager();

	public MysteryShopTimeManager()
	{
	}

	public void Init()
	{
		this.m_bIsFirstTimes = true;
		this.m_bFindMysteryShop = false;
		ProtocolManager.AddListener<PtAction<RequestMysteryShopTime>>(15514, new PtAction<RequestMysteryShopTime>(this._OnGetMysteryShopTime));
	}

	private void _OnGetMysteryShopTime(int errCode, RequestMysteryShopTime down = null)
	{
		if (errCode == 0)
		{
			// The first response only records the start time. For later responses, players below
			// VIP 9 get the shop if the interval TimeManager reports since the start is under 120
			// (MaxShowTime), and HIDE_MYSTERY_SHOP is sent otherwise. Later responses are ignored
			// for VIP 9 and above.
			if (this.m_bIsFirstTimes)
			{
				this.m_iShowTime = (int)down.mysteryShopStartTime;
				this.m_bIsFirstTimes = false;
			}
			else if (PlayerManager.me.playerVipLevel < 9)
			{
				int num = (int)TimeManager.instance.GetTimeInterval((int)down.mysteryShopStartTime);
				this.m_iShowTime = (int)down.mysteryShopStartTime;
				if (num < 120)
				{
					this.m_bFindMysteryShop = true;
				}
				else
				{
					Facade.Instance.SendNotification("HIDE_MYSTERY_SHOP");
				}
			}
		}
	}

	public int ShowTime
	{
		get
		{
			return this.m_iShowTime;
		}
	}

	public bool FindMysteryShop
	{
		get
		{
			return this.m_bFindMysteryShop;
		}
		set
		{
			this.m_bFindMysteryShop = value;
		}
	}

	public static MysteryShopTimeManager Instance
	{
		get
		{
			if (MysteryShopTimeManager.instance == null)
			{
				MysteryShopTimeManager.instance = new MysteryShopTimeManager();
			}
			return MysteryShopTimeManager.instance;
		}
	}
}
