/*
 * Holds the outcome of the most recent lottery purchase: the items drawn, the hero ids listed in
 * the result and the lottery id. UpdateData replaces all three together, and the instance is
 * created lazily on first access to Instance.
 */
using NetProtocol;
using System;
using System.Collections.Generic;
using UnityEngine;

public class LotteryGoodsDownManager
{
	private int _iLotteryId;

	private bool _bShowNewHeroPanel;

	public List<lotteryItem> downGoodsList = new List<lotteryItem>();

	public List<int> oldHeroTeam = new List<int>();

	private static LotteryGoodsDownManager _instance = null;

	private LotteryGoodsDownManager()
	{
		this.InitTpl();
	}

	public void InitTpl()
	{
	}

	public void UpdateData(BuyLotteryGoodsResult down)
	{
		// Both lists are cleared first, so each result replaces the previous one instead of adding
		// to it.
		this.downGoodsList.Clear();
		this.oldHeroTeam.Clear();
		for (int i = 0; i < down.Item.Length; i++)
		{
			this.downGoodsList.Add(down.Item[i]);
		}
		for (int j = 0; j < down.hero.Length; j++)
		{
			this.oldHeroTeam.Add(down.hero[j].heroId);
		}
		this._iLotteryId = (int)down.lotteryId;
	}

	public List<lotteryItem> DownGoodsList
	{
		get
		{
			return this.downGoodsList;
		}
	}

	public static LotteryGoodsDownManager Instance
	{
		get
		{
			if (LotteryGoodsDownManager._instance == null)
			{
				LotteryGoodsDownManager._instance = new LotteryGoodsDownManager();
			}
			return LotteryGoodsDownManager._instance;
		}
	}

	public int LotteryId
	{
		get
		{
			return this._iLotteryId;
		}
	}

	public bool IsInOldTeam(int heroId)
	{
		return this.oldHeroTeam.Contains(heroId);
	}

	public bool IsGuideHero(int heroId)
	{
		GuideHeroIdTPlItem[] guideHeroIdTplItems = TPLManager.instance.guideHeroIdTplItems;
		for (int i = 0; i < guideHeroIdTplItems.Length; i++)
		{
			// A hero counts as a guide hero when its id equals the subtype of any goods template
			// whose id is listed in the guide-hero templates.
			if (heroId == ItemManager.instance.GetGoodsEntity(guideHeroIdTplItems[i].id).subtype)
			{
				return true;
			}
		}
		return false;
	}

	public bool ShowNewHeroPanel
	{
		get
		{
			return this._bShowNewHeroPanel;
		}
		set
		{
			this._bShowNewHeroPanel = value;
		}
	}
}
