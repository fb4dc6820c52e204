/*
 * Keeps the list of lottery offers shown to the player, taken from TPLManager's lottery templates,
 * and tracks free-draw counts and timers for two of them. Init builds the list with default
 * free-draw state, then listens for player updates, for the server's lottery data (message 23001)
 * and for template reloads. The soul-box offer (Lottery_Id 10) enters the list only when the
 * player's VIP level is at least 9, either when the list is built or later when a player update
 * raises the level. Server data refreshes the timers and hero ids, then sends the UPDATE_LOTTERY
 * notification.
 */
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LotteryGoodsManager
{
	public enum LotterType
	{
		LOTTERY_COIN_1,
		LOTTERY_COIN_10,
		LOTTERY_DIAMOND_1,
		LOTTERY_DIAMOND_10,
		LOTTERY_SOUL_BOX
	}

	public const int VIP_FOR_SOUL_BOX_BUY = 11;

	public const int VIP_FOR_SOUL_BOX_VISIBLE = 9;

	public const int SOUL_BOX_ID = 10;

	public const string UPDATE_LOTTERY = "UPDATE_LOTTERY";

	private List<LotteryGoods> m_LotteryGoodsList = new List<LotteryGoods>();

	private static LotteryGoodsManager instance = new LotteryGoodsManager();

	private bool _isDrag;

	private bool _isFirstMove = true;

	private int _weeklyHeroId;

	private int[] _dailyHeroIds;

	public LotteryGoodsManager()
	{
	}

	public void Init()
	{
		this.InitTpl();
		EventManager.instance.AddEventListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", new Action(this._OnUpdatePlayer), false, false);
		ProtocolManager.AddListener<PtAction<RequestLotteryData>>(23001, new PtAction<RequestLotteryData>(this._OnGetItemInfoComplete));
		TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.lotteryGoodsTplItems.ToString(), new Action(this.GetLotteryGoodsLocalData));
	}

	public void InitTpl()
	{
		this._InitLotteryData();
	}

	private void _OnUpdatePlayer()
	{
		// The list only ever leaves out the soul box, so being shorter than the template array
		// means the soul box is missing; this length check stops it from being added twice.
		if (PlayerManager.me.playerVipLevel >= 9 && this.m_LotteryGoodsList.Count < TPLManager.instance.lotteryGoodsTplItems.Length)
		{
			LotteryGoods lotteryGoods = Array.Find<LotteryGoods>(TPLManager.instance.lotteryGoodsTplItems, (LotteryGoods p) => (int)p.Lottery_Id == 10);
			if (lotteryGoods != null)
			{
				this.m_LotteryGoodsList.Add(lotteryGoods);
			}
		}
	}

	private void _InitLotteryData()
	{
		this.InitLotteryGoodsLocalData();
		// Indexes 0 and 2 share ordinals with LOTTERY_COIN_1 and LOTTERY_DIAMOND_1, and the list
		// must hold at least three offers or these writes throw. The list holds the template
		// objects themselves, so these values land on the template entries.
		this.m_LotteryGoodsList[0].Lottery_FreeCount = 0;
		this.m_LotteryGoodsList[0].Lottery_Timestamp = 0;
		this.m_LotteryGoodsList[0].Lottery_LocalTime = (int)TimeManager.instance.GetTimeInterval(0);
		this.m_LotteryGoodsList[2].Lottery_FreeCount = 1;
		this.m_LotteryGoodsList[2].Lottery_Timestamp = (int)TimeManager.instance.GetTimeInterval(0);
		this.m_LotteryGoodsList[2].Lottery_LocalTime = (int)TimeManager.instance.GetTimeInterval(0);
	}

	private void _OnGetItemInfoComplete(int errCode, RequestLotteryData down = null)
	{
		if (errCode == 0)
		{
			// Only the coin offer takes its free count from the server. The diamond offer is
			// always set to one free draw, and its timer decides whether it is available.
			this.m_LotteryGoodsList[0].Lottery_FreeCount = (int)down.freeCount;
			this.m_LotteryGoodsList[0].Lottery_Timestamp = down.goldTimestamp;
			this.m_LotteryGoodsList[0].Lottery_LocalTime = (int)TimeManager.instance.GetTimeInterval(0);
			this.m_LotteryGoodsList[2].Lottery_FreeCount = 1;
			this.m_LotteryGoodsList[2].Lottery_Timestamp = down.diamondTimestamp;
			this.m_LotteryGoodsList[2].Lottery_LocalTime = (int)TimeManager.instance.GetTimeInterval(0);
			this.weeklyHeroId = (int)down.weeklyHeroId;
			this.dailyHeroIds = down.dailyHeroIds;
			Facade.Instance.SendNotification("UPDATE_LOTTERY");
		}
	}

	public int weeklyHeroId
	{
		get
		{
			return this._weeklyHeroId;
		}
		set
		{
			this._weeklyHeroId = value;
		}
	}

	public int[] dailyHeroIds
	{
		get
		{
			return this._dailyHeroIds;
		}
		set
		{
			this._dailyHeroIds = value;
		}
	}

	public void GetLotteryGoodsLocalData()
	{
		// Unlike InitLotteryGoodsLocalData, this rebuild leaves the free counts and timers on the
		// entries as they are.
		this.m_LotteryGoodsList.Clear();
		LotteryGoods[] lotteryGoodsTplItems = TPLManager.instance.lotteryGoodsTplItems;
		for (int i = 0; i < lotteryGoodsTplItems.Length; i++)
		{
			LotteryGoods lotteryGoods = lotteryGoodsTplItems[i];
			if ((int)lotteryGoods.Lottery_Id != 10 || PlayerManager.me.playerVipLevel >= 9)
			{
				this.m_LotteryGoodsList.Add(lotteryGoods);
			}
		}
	}

	public void InitLotteryGoodsLocalData()
	{
		this.m_LotteryGoodsList.Clear();
		LotteryGoods[] lotteryGoodsTplItems = TPLManager.instance.lotteryGoodsTplItems;
		for (int i = 0; i < lotteryGoodsTplItems.Length; i++)
		{
			LotteryGoods lotteryGoods = lotteryGoodsTplItems[i];
			if ((int)lotteryGoods.Lottery_Id != 10 || PlayerManager.me.playerVipLevel >= 9)
			{
				lotteryGoods.Lottery_FreeCount = 0;
				this.m_LotteryGoodsList.Add(lotteryGoods);
			}
		}
	}

	/// <summary>
	/// Same search as GetLotteryInforByID, but this one logs an error when no offer matches.
	/// </summary>
	public LotteryGoods GetLotteryGoodsById(int id)
	{
		foreach (LotteryGoods current in this.m_LotteryGoodsList)
		{
			if ((int)current.Lottery_Id == id)
			{
				return current;
			}
		}
		JZLog.LogError("No find the lottery goods by id : " + id);
		return null;
	}

	public List<LotteryGoods> LotteryGoodsList
	{
		get
		{
			return this.m_LotteryGoodsList;
		}
	}

	public LotteryGoods GetLotteryInforByID(int id)
	{
		foreach (LotteryGoods current in this.m_LotteryGoodsList)
		{
			if ((int)current.Lottery_Id == id)
			{
				return current;
			}
		}
		return null;
	}

	public static LotteryGoodsManager Instance
	{
		get
		{
			if (LotteryGoodsManager.instance == null)
			{
				LotteryGoodsManager.instance = new LotteryGoodsManager();
			}
			return LotteryGoodsManager.instance;
		}
	}

	public bool IsDrag
	{
		get
		{
			return this._isDrag;
		}
		set
		{
			this._isDrag = value;
			if (this._isDrag)
			{
				// Starting a drag always resets IsFirstMove to true.
				this._isFirstMove = true;
			}
		}
	}

	public bool IsFirstMove
	{
		get
		{
			return this._isFirstMove;
		}
		set
		{
			this._isFirstMove = value;
		}
	}

	public bool IsFree(int index)
	{
		int count = this.m_LotteryGoodsList.Count;
		if (index < 0 || index >= count)
		{
			JZLog.Log("lotteryGoodsList index is error !!!!");
		}
		if (this.m_LotteryGoodsList[index].Lottery_FreeCount <= 0)
		{
			return false;
		}
		// An offer is free when it has free draws left and the interval measured from
		// Lottery_LocalTime exceeds Lottery_Timestamp. For example, with timestamp 300, an
		// interval of 301 gives 300 - 301 < 0 and is free, while an interval of 300 gives 0 and is
		// not.
		int num = (int)TimeManager.instance.GetTimeInterval(this.m_LotteryGoodsList[index].Lottery_LocalTime);
		return this.m_LotteryGoodsList[index].Lottery_Timestamp - num < 0;
	}
}
