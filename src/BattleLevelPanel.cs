/*
 * Shows the detail panel for one battle turn, adding stamina checks, elite attempt counts and wipe
 * controls to the shared base panel. UpdateLevelPanel redraws the base view at the configured
 * scale and then the wipe and turn status. A BookManager UPDATE_CHAPTER event reruns it on the
 * stored _bookTurn. Fighting opens a formation module whose confirm sends BOOK_ENTER_COPY_FIGHT,
 * wipes send BOOK_WIPE_COPY with the turn and a count, and elite resets go to the server after a
 * diamond check. Limits come from the VIP template row indexed by the player's VIP level.
 */
using UnityEngine;
using System;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using System.Linq;

public class BattleLevelPanel : BaseBattleLevelPanel
{
	public const int WIPE_VIP_LEVEL = 0;				// 扫荡的vip等级要求
	public const int WIPE_STAR_LEVEL = 3;				// 扫荡的星级要求
	public const int INIT_LEVEL = 2;					// 初始星级
	public const int MAX_WIPE_TIME = 10;				// 普通副本最大扫荡次数
	public const int ELITE_MAX_WIPE_TIME = 3;			// 精英副本最大扫荡次数

	public UIButton btnWebClose;
	public UIButton btnWipe;							// 扫荡按钮
	public UIButton btnWipe10;							// 十倍扫荡按钮
	public UIButton btnAddEliteTime;					// 重置挑战次数
	public UISprite spWipe;								// 扫荡spirte
	public UISprite spWipe10;							// 十倍扫荡按钮
	public GameObject goWipeParent;						// 扫荡部分的父类游戏物体
	public GameObject goRemainWipeTimesParent;			// 扫荡剩余次数的父类游戏物体
	public UILabel txtWipeCount;						// 扫荡级别文本
	public UILabel txtRemainWipeTimes; 					// 扫荡剩余次数文本
	public UILabel txtEliteRemainTimes; 				// 精英副本剩余次数
	public GameObject goEliteEnterCount;				// 剩余次数
	public float scale;

	/// <summary>
	/// 十倍扫荡的vip等级要求
	/// </summary>
	private int WIPE10_VIP_LEVEL = 4;

	/// <summary>
	/// Registers three button handlers and the chapter update listener. _Dispose removes each of
	/// them before the base cleanup.
	/// </summary>
	protected override void _Init()
	{
		base._Init();
		Pool.GetComponent<UIEventListener>(btnWipe).onClick += _OnClickWipe;
		Pool.GetComponent<UIEventListener>(btnWipe10).onClick += _OnClickWipe10;
		Pool.GetComponent<UIEventListener>(btnAddEliteTime).onClick += _OnClickAddEliteTime;
		EventManager.AddListener (BookManager.instance, "UPDATE_CHAPTER", _OnLevelUpdata);
		spWipe.color = PlayerManager.me.playerVipLevel >= 0 ? Color.white : Color.gray;
		// Replaces the field's default with the VIP level of the first template row whose
		// can_wipe_ten_times is 1.
		WIPE10_VIP_LEVEL = Array.Find(TPLManager.instance.vipTplItems,  item => item.can_wipe_ten_times == 1).vip_level;
		if (btnWebClose)
			btnWebClose.gameObject.SetActive(false);
		btnClose.gameObject.SetActive(true);
	}

	/// <summary>
	/// Redraws using the stored turn, so the event only refreshes what the panel already shows.
	/// </summary>
	void _OnLevelUpdata(params object[] args)
	{
		Debug.Log("接到更新消息");
		UpdateLevelPanel(_bookTurn);
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnWipe).onClick -= _OnClickWipe;
		Pool.GetComponent<UIEventListener>(btnWipe10).onClick -= _OnClickWipe10;
		Pool.GetComponent<UIEventListener>(btnAddEliteTime).onClick -= _OnClickAddEliteTime;
		EventManager.RemoveListener (BookManager.instance, "UPDATE_CHAPTER", _OnLevelUpdata);
		base._Dispose();
	}

	/// <summary>
	/// break_times_today counts the resets already bought today. Once it reaches reset_elite_times
	/// in the player's VIP row, an alert is shown and nothing is sent.
	/// </summary>
	void _OnClickAddEliteTime(GameObject go)
	{
		Audio.PlayClickOk();
		NetProtocol.Turn_data turnData = BookManager.instance.GetTurnData(_bookTurn);
		if(turnData.break_times_today >= TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].reset_elite_times)
		{
			Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().
				ShowDiamondNotEnough(OTManager.Get("copy_elite_trun_reset_times_out"));
			return;
		}
		JZLog.Log("turnData.break_times_today" + turnData.break_times_today);
		ShowResetEliteLevel(_bookTurn, turnData);
	}
	
	/// <summary>
	/// The dialog shows the cost of the next reset (today's count plus one). The confirm callback
	/// checks diamonds again at click time and only then sends the reset request with the turn id
	/// and type.
	/// </summary>
	void ShowResetEliteLevel(Config.BookTurn turn, NetProtocol.Turn_data turnData)
	{
		Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>()
			.SetAlertInfo(OTManager.Get("copy_reset_elite_level_tips", BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1).ToString(), turnData.break_times_today.ToString()), 
		              () => 
		              {
			if(PlayerManager.me.playerDiamond >= BookManager.instance.GetEliteBreakDiamond(turnData.break_times_today + 1)){
				ProtocolManager.Send((int)NetProtocol.PackageType.RESET_ELITE_WIPE_TIMES, new NetProtocol.Reset_Elite_Wipe_TimeUp(){turn_id = turn.id, type = (byte)turn.type});
			}
			else
			{
				Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough();
			}
		});
	}

	/// <summary>
	/// Does nothing until a turn has been shown.
	/// </summary>
	public void UpdateLevelPanel()
	{
		if (_bookTurn != null)
			UpdateLevelPanel(_bookTurn);
	}

	public void UpdateLevelPanel(Config.BookTurn bookturn)
	{
		base.UpdateLevelPanel(bookturn, scale);
		_UpdateWipeStatus();
		_UpdateTrunStatus();
	}
	
	protected override void _OnCloseClick (GameObject go)
	{
		Facade.Instance.SendNotification ("HIDE_BATTLE_LEVEL_PANEL");
	}
	
	/// <summary>
	/// Stamina is checked before elite attempts. With maxTimes 3 and 3 attempts used today, a hint
	/// is shown and no formation opens.
	/// </summary>
	protected override void _OnFightClick (GameObject go)
	{

		if (PlayerManager.me.playerPhysicalStrength < _bookTurn.turn.vit) 
		{
			Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowPsNotEnough();
		}
		else
		{
			NetProtocol.Turn_data turndata = BookManager.instance.GetTurnData (_bookTurn);
			if (_bookTurn.chapter.type == DotaType.Elite && turndata != null && _bookTurn.turn.maxTimes - turndata.wipe_times_today <= 0){
				Hint.Show (OTManager.Get ("copy_turn_fight_times_out"));
				return;
			}
			// The fight starts only when the formation is confirmed, through FightDelegate.
			ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation() 
			{
				type = 1,
				onConfirm = FightDelegate,
			});
		}
	}
	
	protected override void FightDelegate()
	{
		Facade.Instance.SendNotification ("BOOK_ENTER_COPY_FIGHT", _bookTurn);
	}

	// 更新关卡展示状态 
	void _UpdateTrunStatus()
	{
		if (_bookTurn.chapter.type == DotaType.Elite)
		{
			goEliteEnterCount.SetActive(true);
		}
		else
		{
			goEliteEnterCount.SetActive(false);
		}
		txtPhyNeed.text = _bookTurn.turn.vit.ToString();
	}
	
	// 更新扫荡状态
	void _UpdateWipeStatus()
	{
		// Both wipe controls are hidden first, so every early return below leaves them hidden.
		goWipeParent.SetActive(false);	// 初始为不显示
		btnAddEliteTime.gameObject.SetActive(false);
		NetProtocol.Turn_data turndata = BookManager.instance.GetTurnData (_bookTurn);
		if (_bookTurn.type == DotaType.Elite)
		{
			txtEliteRemainTimes.gameObject.SetActive (true);
			if (turndata != null)
			{
				// Shows remaining elite attempts: maxTimes 3 with 1 used today gives "2/3". The
				// reset button appears only when the used count equals maxTimes.
				txtEliteRemainTimes.text = Mathf.Min (_bookTurn.turn.maxTimes - turndata.wipe_times_today, _bookTurn.turn.maxTimes).ToString() + "/" + _bookTurn.turn.maxTimes;
				if (_bookTurn.turn.maxTimes == turndata.wipe_times_today)
				{
					btnAddEliteTime.gameObject.SetActive(true);
				}
			}
			else
			{
				btnAddEliteTime.gameObject.SetActive(false);
				// Without server data, no attempts count as used.
				txtEliteRemainTimes.text = _bookTurn.turn.maxTimes + "/" + _bookTurn.turn.maxTimes;
			}
		}
		else
		{
			txtEliteRemainTimes.gameObject.SetActive (false);
		}

		// Only Normal and Elite turns can be wiped, and only after they earn at least
		// WIPE_STAR_LEVEL stars.
		if (_bookTurn.type != DotaType.Normal && _bookTurn.type != DotaType.Elite)
			return;

		if (turndata == null || turndata.star < WIPE_STAR_LEVEL)
			return;

		goWipeParent.SetActive(true);
		// Free wipes left are the VIP row's free_wipe_times minus the series' left_wipe_times, for
		// example 5 - 2 = 3.
		int remainWipeTimes = TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].free_wipe_times - BookManager.instance.GetSeriesData(_bookTurn.type).left_wipe_times;
		if (TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].free_wipe_times > 0)
		{
			goRemainWipeTimesParent.SetActive(true);
			txtRemainWipeTimes.text = remainWipeTimes.ToString();
		}
		else
		{
			goRemainWipeTimesParent.SetActive(false);
		}
		if (_bookTurn.type == DotaType.Elite)
		{
			// The elite label shows attempts left today, or maxTimes when none remain: with
			// maxTimes 3 and 3 used, it shows 3.
			txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", Mathf.Min(_bookTurn.turn.maxTimes - turndata.wipe_times_today == 0 ? _bookTurn.turn.maxTimes : _bookTurn.turn.maxTimes - turndata.wipe_times_today, _bookTurn.turn.maxTimes).ToString());
		}
		else
		{
			// The normal label caps at MAX_WIPE_TIME and shows 10 when the remaining count is 0: 3
			// stays 3, while 0 becomes 10.
			txtWipeCount.text = OTManager.Get("copy_turn_wipped_times", Math.Min(remainWipeTimes == 0 ? MAX_WIPE_TIME : remainWipeTimes, MAX_WIPE_TIME).ToString());
		}
		if (PlayerManager.me.playerVipLevel >= WIPE_VIP_LEVEL)
		{
			spWipe.color = Color.white;
		}
		else
		{
			spWipe.color = Color.gray;
		}
	}

	void _OnClickWipe(GameObject go)
	{
		Audio.PlayClickOk();
		// A single wipe sends a payload of the turn, a count of 1, and a trailing 1.
		Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] { _bookTurn, 1, 1});
	}

	void _OnClickWipe10(GameObject go)
	{
		Audio.PlayClickOk();
		// Reads the VIP threshold from the templates again on each click, before the check.
		WIPE10_VIP_LEVEL = Array.Find(TPLManager.instance.vipTplItems,  item => item.can_wipe_ten_times == 1).vip_level;
		if (PlayerManager.me.playerVipLevel < WIPE10_VIP_LEVEL)
		{
			Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D).GetComponent<Alert>().ShowDiamondNotEnough(OTManager.Get("copy_vip_limit", WIPE10_VIP_LEVEL.ToString()));
			return;
		}
		if (_bookTurn.type == DotaType.Normal)
		{
			int remainWipeTimes = TPLManager.instance.vipTplItems[PlayerManager.me.playerVipLevel].free_wipe_times - BookManager.instance.GetSeriesData(_bookTurn.type).left_wipe_times;
			// Uses the same count as the normal label: remaining free wipes, with 0 treated as
			// ten, capped at MAX_WIPE_TIME.
			Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] { _bookTurn, Math.Min(remainWipeTimes == 0 ? MAX_WIPE_TIME : remainWipeTimes, MAX_WIPE_TIME), 1 });
		}
		else if (_bookTurn.type == DotaType.Elite)
		{
			// The elite count is attempts left today, or maxTimes when none are left, capped at
			// maxTimes.
			int wipeTimes = _bookTurn.turn.maxTimes - BookManager.instance.GetTurnData(_bookTurn).wipe_times_today;
			Facade.Instance.SendNotification("BOOK_WIPE_COPY", new object[] { _bookTurn, Mathf.Min((wipeTimes == 0 ? _bookTurn.turn.maxTimes : wipeTimes), _bookTurn.turn.maxTimes), 1 });
		}
	}
}
