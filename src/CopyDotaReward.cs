/*
 * Victory panel for a Dota battle. UpdateContent first sets which buttons show for the battle
 * type, then starts _IntervalShow. That coroutine reveals the panel in timed steps: stars or the
 * victory image, animated exp and coin counters, item icons through _ShowImageIcon, and finally
 * one experience bar per hero. goParent is indexed 0 to 4, so it needs at least five groups. Every
 * exit path saves a winning battle record, recycles the panel, removes DotaModule and sends
 * EXTERNAL_EXIT_DOTA. The flag is true for the next button and false for the again and expedition
 * buttons.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;

public class CopyDotaReward : Panel 
{
	/// <summary>
	/// Offsets for the three-star layout: the side stars sit 137.5 to each side of the middle star
	/// and 20 lower.
	/// </summary>
	const float 	verticalSpace 	= 20;
	const float 	horizontalSpace = 137.5f;
	DotaProxy 		proxy 			{get {return Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;}}

	public UISprite[] 	imgStars; // 1 : left ; 2 : mid ; 3 : right
	public UISprite 	imgVictory; // 胜利文字图片
	public UILabel 		txtLv;
	public UILabel 		txtExp; // 经验
	public UILabel 		txtCoin; // 金币
	public Phalanx 		phalanxHero; 	// 英雄经验条，预留4个
	public Phalanx 		phalanxItem; 	// 宝石
	public UIButton 	btnAgain; 
	public UIButton 	btnNext; 
	public UIButton 	btnData; 
	public UIButton 	btnExpeditionNext; 
	public UILabel 		countDown; 		// 倒数
	public GameObject 	goLight; 		// 实例化光斑
	public List<GameObject> goParent; 	// 去激活父节点
	public float 		showInterval; 	// 显示间隔

	/// <summary>
	/// Reassigned in _Init as well, so a pooled panel always starts from the same middle star
	/// position.
	/// </summary>
	Vector3 midStarPos = new Vector3(12.5f, 195, 0);
	public float 		starShowInterval = 0.2f;// 星星闪烁间隔
	public int 			leaveSeconds = 10;

	/// <summary>
	/// Ticks once a second and writes the remaining seconds into the label. On reaching zero it
	/// leaves through OnClickBtnNext, so 10 seconds gives ten updates and then the exit.
	/// </summary>
	IEnumerator _DoCountDown()
	{
		while (leaveSeconds > 0)
		{
			yield return new WaitForSeconds(1);
			leaveSeconds--;
			countDown.text = OTManager.Get("copy_auto_exit_notice",new string[]{leaveSeconds.ToString()});
			if (leaveSeconds == 0)
			{
				OnClickBtnNext();
			}
		}
	}

	protected override void _Init()
	{
		midStarPos = new Vector3(12.5f, 195, 0);
		Pool.GetComponent<UIEventListener>(btnAgain).onClick += _OnClickBtnAgain;
		Pool.GetComponent<UIEventListener>(btnNext).onClick += _OnClickBtnNext;
		Pool.GetComponent<UIEventListener>(btnData).onClick += _OnClickBtnData;
		// The expedition button shares the again handler, so it exits with the false flag.
		Pool.GetComponent<UIEventListener>(btnExpeditionNext).onClick += _OnClickBtnAgain;
		base._Init();
		Audio.PlayClip("FightVictory");
	}

	protected override void _Dispose()
	{
		// Hides every reveal group and empties both grids, so that a reused panel starts blank
		// before the next UpdateContent.
		goParent.ForEach(item => item.SetActive(false));
		phalanxHero.Reset(0, 0, 0);
		phalanxItem.Reset(0, 0, 0);
		Pool.GetComponent<UIEventListener>(btnAgain).onClick -= _OnClickBtnAgain;
		Pool.GetComponent<UIEventListener>(btnNext).onClick -= _OnClickBtnNext;
		Pool.GetComponent<UIEventListener>(btnData).onClick -= _OnClickBtnData;
		Pool.GetComponent<UIEventListener>(btnExpeditionNext).onClick -= _OnClickBtnAgain;
		base._Dispose();
	}

	void _OnClickBtnData(GameObject go)
	{
		Pool.Get("GUI_DotaDataUI", Scene.Instance.uiLayer2D);
	}

	public void OnClickBtnNext()
	{
		_OnClickBtnNext(gameObject);
	}

	/// <summary>
	/// Before exiting, closes any open item-detail and statistics panels, which may have been
	/// opened from this one.
	/// </summary>
	void _OnClickBtnNext(GameObject go)
	{
		DotaProxy d = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		SaveBattleRecord(d);
		BookProxy b = Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
		MutualDotaData data =  d.data;
		
		if(UIUtil.GetPanel<WipeRewardInfo>()!=null)
		{
			Pool.Recycle(UIUtil.GetPanel<WipeRewardInfo>().gameObject);
		}

		if(UIUtil.GetPanel<DotaStatistics>()!=null)
		{
			Pool.Recycle(UIUtil.GetPanel<DotaStatistics>().gameObject);
		}
		Pool.Recycle(gameObject);
		ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));
		Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA",new object[]{data,true});

	}

	/// <summary>
	/// The panel is recycled before the proxy is read. This order works because the proxy is
	/// fetched from the facade, not from the panel.
	/// </summary>
	void _OnClickBtnAgain(GameObject go)
	{

		Pool.Recycle(gameObject);

		DotaProxy d = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
		
		SaveBattleRecord(d);

		MutualDotaData data =  d.data;

		ModuleManager.instance.RemoveAdditionalModule(typeof(DotaModule));

		Facade.Instance.SendNotification("EXTERNAL_EXIT_DOTA",new object[]{data,false});
	}

	/// <summary>
	/// Writes to PlayerPrefs only on a win, and only when both the key and the record are
	/// non-empty. Save flushes the write at once.
	/// </summary>
	static void SaveBattleRecord(DotaProxy proxy)
	{
		if (proxy.isWin && !string.IsNullOrEmpty(proxy.battleRecordKey) && !string.IsNullOrEmpty(proxy.battleRecord))
		{
			PlayerPrefs.SetString(proxy.battleRecordKey, proxy.battleRecord);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Expedition, guild and PVP battles show only the expedition button. Activity battles keep the
	/// again button and hide next. Any type not listed in the switch keeps the buttons' current
	/// state.
	/// </summary>
	public void UpdateContent(int star, MutualDotaData data, int heroExpReward = 0)
	{
		
		btnExpeditionNext.gameObject.SetActive(false);
		switch (proxy.type)
		{
			case DotaType.Activity:
				btnNext.gameObject.SetActive(false);
				imgVictory.gameObject.SetActive(false);
				btnAgain.gameObject.SetActive(true);
				SetStarDisable();
				StartCoroutine(SetImgVivtoryTrue());
				break;
			case DotaType.Expedition:
			case DotaType.GuildDota:
			case DotaType.PVP:
				goParent[0].SetActive(true);
				btnNext.gameObject.SetActive(false);
				btnAgain.gameObject.SetActive(false);
				btnExpeditionNext.gameObject.SetActive(true);
				SetStarDisable();
				StartCoroutine(SetImgVivtoryTrue());
				break;
			case DotaType.Elite:
				btnExpeditionNext.gameObject.SetActive(false);
				btnNext.gameObject.SetActive(true);
				btnAgain.gameObject.SetActive(true);
				imgVictory.gameObject.SetActive(false);
				break;
			case DotaType.Normal:
				btnExpeditionNext.gameObject.SetActive(false);
				btnNext.gameObject.SetActive(true);
				// In normal battles the again button appears only if this book turn is marked
				// repeatable.
				btnAgain.gameObject.SetActive(BookManager.instance.GetBookTurn(data.id).turn.canRepeate);
				imgVictory.gameObject.SetActive(false);
				break;
		}
		StartCoroutine(_IntervalShow(star, data, heroExpReward));
	}
	
	IEnumerator _IntervalShow(int star, MutualDotaData data, int heroExpReward)
	{
		// Only specific normal-battle ids trigger tutorial notifications; every other id goes
		// straight to the reveal.
		if(proxy.data.type == DotaType.Normal)
		{
			var turn = BookManager.instance.GetBookTurn(data.id);
			
			if(proxy.data.id == 100001001 )
			{
				Facade.Instance.SendNotification(
					"SHOW_TOTURIAL",
					new object[]{ToturialType.Copy_fight_entry_end, 1});	
			}
			else if(turn.id ==100001002)
			{
				Facade.Instance.SendNotification(
					"SHOW_TOTURIAL",
					new object[]{ToturialType.Copy_fight_entry_0_end, 1});
			}
			else if(turn.id ==100001003)
			{
				Facade.Instance.SendNotification(
					"SHOW_TOTURIAL",
					new object[]{ToturialType.Copy_fight_entry_1_end, 1});
			}
			else if(turn.id ==100001004)
			{
				Facade.Instance.SendNotification(
					"SHOW_TOTURIAL",
					new object[]{ToturialType.Copy_fight_entry_2_end, 1});
			}
			else if(turn.id ==100001005)
			{
				Facade.Instance.SendNotification(
					"SHOW_TOTURIAL",
					new object[]{ToturialType.Copy_fight_entry_3_end, 1});
			}

		}

		print("_IntervalShow");
		List<MutualDotaData.DotaReward> rewards = data.rewards;
		int i;
		yield return new WaitForSeconds(showInterval);
		goParent[0].SetActive(true);
		// PVP, guild and expedition battles show the victory image instead of stars. Every other
		// type positions and animates the stars.
		if (proxy.type != DotaType.PVP && proxy.type != DotaType.GuildDota && proxy.type != DotaType.Expedition) // PVP没有星星
		{
			if (star == 1)
			{
				// With midStarPos (12.5, 195), one star sits at the middle. Two stars sit at x
				// -56.25 and 81.25. Three stars sit at (-125, 175), (12.5, 195) and (150, 175).
				imgStars[0].transform.localPosition = midStarPos;
			}
			else if (star == 2)
			{
				imgStars[0].transform.localPosition = midStarPos - new Vector3(68.75f, 0, 0);
				imgStars[1].transform.localPosition = midStarPos + new Vector3(68.75f, 0, 0);
			}
			else if (star == 3)
			{
				imgStars[0].transform.localPosition = midStarPos - new Vector3(horizontalSpace, verticalSpace, 0);
				imgStars[1].transform.localPosition = midStarPos;
				imgStars[2].transform.localPosition = midStarPos + new Vector3(horizontalSpace, -verticalSpace, 0);
			}

			for (i = 0; i < imgStars.Length; i++)
			{
				if (i > 0)
				{
					yield return new WaitForSeconds(starShowInterval);
				}

				// Stars at or beyond the earned count are hidden, while their animation is still
				// started. From the second star on, the stars appear starShowInterval apart.
				imgStars[i].enabled = i < star;
				imgStars[i].gameObject.SetActive(i < star);
				imgStars[i].transform.GetComponent<Animation>().Play();
			}

			yield return new WaitForSeconds(showInterval);
		}
		else
		{
			imgVictory.gameObject.SetActive(true);
		}

		goLight.gameObject.SetActive(true);
		txtLv.text = "LV: " + PlayerManager.me.playerLevel.ToString();
		// Reward type 2 feeds the exp label and type 1 the coin label. _ShowImageIcon handles type
		// 3 as items. A missing entry shows 0.
		MutualDotaData.DotaReward expReward = rewards.Find(r => r.type == 2);
		MutualDotaData.DotaReward coinReward = rewards.Find(r => r.type == 1);
		goParent[1].SetActive(true);
		goParent[1].GetComponent<TweenScale>().PlayForward();

		if (expReward != null)
		{
			if ( proxy.data.type != DotaType.PVP)
			{
				yield return StartCoroutine(_ShowNumChange(txtExp, expReward.count));
			}else{
				txtExp.text = "0";
			}
		}
		else
		{
			txtExp.text = "0";
		}
		
		if (coinReward != null)
		{
			yield return StartCoroutine(_ShowNumChange(txtCoin, coinReward.count));
		}
		else
		{
			txtCoin.text = "0";
		}
	

		yield return new WaitForSeconds(showInterval);
		
		// Not awaited, so the item reveal runs alongside the hero bars that follow.
		StartCoroutine(_ShowImageIcon(rewards));

		goParent[2].SetActive(true);
		
		goParent[2].GetComponent<TweenScale>().PlayForward();

		phalanxHero.Reset(1, data.dotaMyData.Count, data.dotaMyData.Count);

		for (i = 0; i < data.dotaMyData.Count; i++)
		{
			// Heroes are shown in reverse list order, and each one waits 0.2 s before and after
			// its exp update.
			var hero = data.dotaMyData[data.dotaMyData.Count - i - 1];
			phalanxHero.Get<HeroReward>(i).UpdateContent(hero);
			yield return new WaitForSeconds(.2f);
			phalanxHero.Get<HeroReward>(i).UpdateExp(hero, heroExpReward);
			yield return new WaitForSeconds(.2f);
		}
		

	}

	IEnumerator _ShowImageIcon(List<MutualDotaData.DotaReward> rewards)
	{
		yield return new WaitForSeconds(showInterval);
		// Merges item rewards with the same item_id into one icon. The first DotaReward for an id
		// is added by reference, so adding later counts also changes that object inside
		// data.rewards.
		var itemRewards = rewards.FindAll(r => r.type == 3);
		List<MutualDotaData.DotaReward> rewardsCopy = new List<MutualDotaData.DotaReward>();
		for (int i = 0; i < itemRewards.Count; i++)
		{
			if (rewardsCopy.Exists(item => item.item_id == itemRewards[i].item_id))
			{
				rewardsCopy.Find(item => item.item_id == itemRewards[i].item_id).count += itemRewards[i].count;
			}
			else
			{
				rewardsCopy.Add(itemRewards[i]);
			}
		}

		// The grid is sized to the number of merged entries; goParent[3] and then goParent[4] fade
		// in afterwards.
		phalanxItem.Reset(1, rewardsCopy.Count, rewardsCopy.Count);

		for (int i = 0; i < rewardsCopy.Count; i++)
		{
			phalanxItem.Get<ImageIcon>(i).UpdateContent(rewardsCopy[i].item_id, rewardsCopy[i].count);
		}

		goParent[3].SetActive(true);
		goParent[3].GetComponent<TweenScale>().PlayForward();

		yield return new WaitForSeconds(showInterval);
		
		goParent[4].SetActive(true);
		goParent[4].GetComponent<TweenScale>().PlayForward();
	}

	IEnumerator _ShowNumChange(UILabel txtNum, int finalNum, int originalNum = 0)
	{
		int num = 0;
		// The step is a tenth of the gain, but at least 1. A gain of 250 counts +25, +50 up to
		// +250. A gain of 7 counts by 1. The last step is clamped to finalNum. The count always
		// starts from 0, and a finalNum of 0 or less prints at once.
		int step = Math.Max((finalNum - originalNum) / 10, 1);
		while (true)
		{
			if (num < finalNum)
			{	
				num += step;
				num = num > finalNum ? finalNum : num;
				txtNum.text = "+" + num.ToString();
				yield return new WaitForSeconds(.01f);
			}
			else
			{
				txtNum.text = "+" + finalNum.ToString();
				break;
			}
			
		}
	}

	void SetStarDisable()
	{
		for(int i = 0; i< imgStars.Length ;i++)
		{
			imgStars[i].enabled = false;
		}
		goLight.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shows the victory image and then the light, 0.2 s apart.
	/// </summary>
	IEnumerator SetImgVivtoryTrue()
	{
		yield return new WaitForSeconds(0.2f);
		imgVictory.gameObject.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		goLight.gameObject.SetActive(true);
	}
}
