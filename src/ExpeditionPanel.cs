/*
 * Drives the main expedition map, where each level button is paired by index with a reward chest,
 * levels are grouped three to a stage, and each stage has one fog object. Opening the panel
 * restores the scroll view from proxy.expeditionPanelPos and sends GET_EXPEDITION_DATA.
 * UpdateExpeditionPanel rebuilds the buttons from getExpeditionDataDown's currentLevel and
 * getRewardCount, fades finished fogs and parents the currentTurn marker to the next chest to
 * claim or the next level to fight. Level and chest clicks store their list index in the proxy
 * before sending notifications, so the selection travels through shared proxy state. _Init pushes
 * a town UI state and _Dispose pops the same one.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class ExpeditionPanel : Panel {
	#region member
	public UIButton btnClose;
	public UIButton btnWebClose;
	public UIButton btnExpeditionShop;
	public UIButton btnResetExpedition;
	public UIButton btnCheckExpeditionRewardRule;
	public List<UIButton> btnReward;
	public List<UIButton> btnExpeditionLevel;
	
	public UILabel txtRemainedCount;
	
	public GameObject currentTurn;
	
	public List<GameObject> goFog;
	
	public UIScrollView uiScroView;

	/// <summary>
	/// This is the stage holding currentLevel (currentLevel / 3). The button loop walks stages 0
	/// through _stage inclusive.
	/// </summary>
	private int _stage;
	private Vector3 _firstState = new Vector3(-400f,0f,0f);
	private Vector3 _secondState = new Vector3(-825f,0f,0f);
	private Vector3 _thirdState = new Vector3(-1050f,0f,0f);
	/// <summary>
	/// This offset is assigned as InitPosition on ExpeditionCurrentTurnMove each time the marker is
	/// reparented onto a button.
	/// </summary>
	private Vector3 pointPos = new Vector3(0f,50f,0f);
	
	
	/// <summary>
	/// Both button lists need at least this many entries, because UpdateExpeditionPanel disables
	/// indices 0 to 14 unconditionally.
	/// </summary>
	public const int MAX_LEVEL_NUM = 15;
	
	const int PER_STAGE_LEVEL = 3;		// 每个阶段有几个层级. 这个游戏暂时固定3个层级.
	const int All_LEVEL = 15;					// 探险的总层级
	const int HALF_REWARD_ICON_PIX = 30;

	const string GLOD_BOX_OPEN = "crusade_box_gold_open";			// 打开的金银像素图片名称
	const string GLOD_BOX_CLOSE = "crusade_box_gold_closed";
	const string BRONZE_BOX_OPEN = "crusade_box_bronze_open";		// 打开的铜箱像素图片名称
	const string BRONZE_BOX_CLOSE = "crusade_box_bronze_closed";
	
	public ExpeditionProxy proxy
	{
		get {return Facade.Instance.RetrieveProxy(ExpeditionProxy.NAME) as ExpeditionProxy;}
	}
	
	#endregion
	
	#region implements
	protected override void _PreStart ()
	{
		// The count is cleared so that no stale value shows until UpdateExpeditionPanel fills it.
		txtRemainedCount.text = string.Empty;
	}
	
	protected override void _Init ()
	{
		uiScroView.customMovement = new Vector2();
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(btnExpeditionShop).onClick += _OnBtnExpeditionShop;
		Pool.GetComponent<UIEventListener>(btnResetExpedition).onClick += _OnBtnResetExpedition;
		Pool.GetComponent<UIEventListener>(btnCheckExpeditionRewardRule).onClick += _OnBtnCheckExpeditionRewardRule;
		// Both lists are indexed by the same i up to btnReward.Count, so btnExpeditionLevel must
		// be at least as long as btnReward.
		for(int i = 0; i < btnReward.Count;i++)
		{
			Pool.GetComponent<UIEventListener>(btnReward[i]).onClick += _OnRewardClick;
			Pool.GetComponent<UIEventListener>(btnExpeditionLevel[i]).onClick += _OnExpeditionLevelClick;
		}
		
		//to hide center the UI
		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE",TownBaseUI.State.Bar_Menu_DisableTask);
		//to hide close button
		if(btnWebClose)
		{
			btnWebClose.gameObject.SetActive(false);
		}
		btnClose.gameObject.SetActive(true);
	}
	

	/// <summary>
	/// Sends the scroll view's current local position first, then records the clicked button's
	/// index as currentSelectLevel. The selection is therefore in the proxy before
	/// GET_EXPEDITION_HERODATA is sent.
	/// </summary>
	void _OnExpeditionLevelClick (GameObject go)
	{
		Audio.PlayClickOk();
		
		//save expedition panel position
		Facade.Instance.SendNotification("SAVE_EXPEDITIONPANEL_POS",uiScroView.transform.localPosition);
		
		//set current select panel level
		proxy.currentSelectLevel = btnExpeditionLevel.IndexOf(go.GetComponent<UIButton>());
		Facade.Instance.SendNotification ("GET_EXPEDITION_HERODATA");
	}
	
	/// <summary>
	/// Decides between claiming a chest and only viewing it. With currentLevel 4 and getRewardCount
	/// 3, clicking chest 3 sends GET_EXPEDITION_REWARD and any other chest opens the reward panel.
	/// When the two counts are equal, every chest opens the panel. When currentLevel is below
	/// getRewardCount, no notification is sent.
	/// </summary>
	void _OnRewardClick (GameObject go)
	{
		Audio.PlayClickOk();
		
		//set current select reward
		proxy.currentSelectReward = btnReward.IndexOf(go.GetComponent<UIButton>());
		
		if(proxy.getExpeditionDataDown.currentLevel == proxy.getExpeditionDataDown.getRewardCount)
		{//has get reward
			Facade.Instance.SendNotification("SHOW_EXPEDITION_REWARD_PANEL");
		}else if(proxy.getExpeditionDataDown.currentLevel > proxy.getExpeditionDataDown.getRewardCount)
		{//not get reward
			if(proxy.currentSelectReward == proxy.getExpeditionDataDown.getRewardCount)
			{//click current reward
				Facade.Instance.SendNotification ("GET_EXPEDITION_REWARD");
			}else
			{
				Facade.Instance.SendNotification("SHOW_EXPEDITION_REWARD_PANEL");
			}
		}
	}
	
	/// <summary>
	/// Mirrors _Init by removing the same handlers from the same buttons.
	/// </summary>
	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(btnExpeditionShop).onClick -= _OnBtnExpeditionShop;
		Pool.GetComponent<UIEventListener>(btnResetExpedition).onClick -= _OnBtnResetExpedition;
		Pool.GetComponent<UIEventListener>(btnCheckExpeditionRewardRule).onClick -= _OnBtnCheckExpeditionRewardRule;
		for(int i = 0; i < btnReward.Count;i++)
		{
			Pool.GetComponent<UIEventListener>(btnReward[i]).onClick -= _OnRewardClick;
			Pool.GetComponent<UIEventListener>(btnExpeditionLevel[i]).onClick -= _OnExpeditionLevelClick;
		}
		
		// This pop pairs with the PUSH_TOWNUI_STATE sent in _Init.
		Facade.Instance.SendNotification("POP_TOWNUI_STATE",TownBaseUI.State.Bar_Menu_DisableTask);
	}

	/// <summary>
	/// Restores the saved position and sets clipOffset x to minus that position's x, so the clipped
	/// window stays over the same content. Fresh expedition data is then requested.
	/// </summary>
	protected override void _Opened ()
	{
		base._Opened ();
		//保证panel关闭后再打开的位置正常
		uiScroView.transform.localPosition = proxy.expeditionPanelPos;
		uiScroView.GetComponent<UIPanel>().clipOffset = new Vector2(-proxy.expeditionPanelPos.x, proxy.expeditionPanelPos.y); 
		Facade.Instance.SendNotification("GET_EXPEDITION_DATA");
	}

	void _OnBtnCheckExpeditionRewardRule (GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("SHOW_EXPEDTION_REWARD_RULE_PANEL");
	}

	void _OnBtnResetExpedition (GameObject go)
	{
		// A reset is offered only while remaindCount is positive. Otherwise a hint is shown and no
		// click sound plays.
		if(proxy.getExpeditionDataDown.remaindCount > 0)
		{
			Audio.PlayClickOk();
			Facade.Instance.SendNotification("SHOW_RESET_EXPEDITION_AFFIRM_PANEL");
		}else
		{
			Hint.Show(OTManager.Get("Expedition_reset_time_zero"));
		}
	}

	void _OnBtnExpeditionShop (GameObject go)
	{
		Audio.PlayClickOk();
		Facade.Instance.SendNotification("SHOW_SHOP",ShopCommodity.ShopType.Expedition);
	}


	void _OnBtnCloseClick (GameObject go)
	{
		Audio.PlayClickClose();
		Facade.Instance.SendNotification("HIDE_EXPEDITION_PANEL");
		Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Expedition);
	}
	#endregion
	
	#region respond notification
	//GET_EXPEDITION_DATA
	public void UpdateExpeditionPanel()
	{
		// The marker's scale is set back to one on every refresh.
		currentTurn.transform.localScale = Vector3.one;
		Debug.Log(proxy.expeditionPanelPos);
		
		//当前可挑战次数
		txtRemainedCount.text = proxy.getExpeditionDataDown.remaindCount.ToString();
		
		/*
		按照UI图:
		1. 该显示的层级按钮/奖励显示. 并且按照等级显示是否可用出战和领取
		3. 显示调整某个层级的箭头位置
		4. 按照领取情况显示宝箱图片.
		*/

		//根据服务器发来的当前通关的层数进行扇形奖励领取按钮和层数是否可点击的修改。
		_stage = proxy.getExpeditionDataDown.currentLevel / PER_STAGE_LEVEL;
		
		//change color to default color
		goFog.ForEach(item => item.GetComponent<UITexture>().color = Color.white);

		//按照当前层数，把层数显示出来.
		for (int i = 0; i < goFog.Count; ++i) 
		{
			// A stage's fog clears only when fights plus claimed chests reach twice the stage's
			// level count. For example, fog 0 needs currentLevel + getRewardCount to reach 6,
			// which means three fights and three claims; three fights and two claims give 5, so
			// the fog stays.
			if( (i + 1) * PER_STAGE_LEVEL * 2 > this.proxy.getExpeditionDataDown.currentLevel + this.proxy.getExpeditionDataDown.getRewardCount )
			{//玩家还没走完这个阶段. 迷雾保持显示. 游戏中迷雾是一阶段一个.
				goFog[i].SetActive(true);
			}
			else
			{//这个阶段已经走完. 迷雾淡出
				// Finished fogs fade through their TweenAlpha instead of being deactivated. The
				// colour reset to white above runs on every refresh.
				goFog[i].GetComponent<TweenAlpha>().PlayForward();
			}
		}
		
		//调整领取、层数按钮的状态
		if( this.proxy.getExpeditionDataDown.currentLevel > this.proxy.getExpeditionDataDown.getRewardCount )
		{//玩家领取的宝箱数少于打过的数.说明需要调整. 按照状态调整按钮是否可点击
			// For example, with currentLevel 5 and getRewardCount 4, the marker goes onto chest 4,
			// the first unclaimed one. getRewardCount is below currentLevel here, so the index
			// stays inside the list.
			currentTurn.transform.parent = btnReward[(int)this.proxy.getExpeditionDataDown.getRewardCount].transform;
			currentTurn.GetComponent<ExpeditionCurrentTurnMove>().InitPosition = pointPos;
			currentTurn.SetActive(true);
		}
		else if( this.proxy.getExpeditionDataDown.currentLevel < MAX_LEVEL_NUM )
		{//玩家领取宝箱和打关数同步.说明打到的关卡是下一关. 调整位置显示新的层数指向标记
			// For example, with currentLevel 5 and getRewardCount 5, the marker points at level 5,
			// the next fight. The MAX_LEVEL_NUM check keeps this index below 15.
			currentTurn.transform.parent = btnExpeditionLevel[(int)this.proxy.getExpeditionDataDown.currentLevel].transform;
			currentTurn.GetComponent<ExpeditionCurrentTurnMove>().InitPosition = pointPos;
			currentTurn.SetActive(true);
		}
		else
		{
			// This branch is reached once all 15 levels are fought and the chests have caught up,
			// so no marker is shown.
			currentTurn.SetActive(false);
		}
		
		// 先赋值. 所有按钮都按照不可点击来处理
		for (int i = 0; i < MAX_LEVEL_NUM; ++i) 
		{
			// Every index from 0 to 14 is disabled first, so buttons that the stage loop below
			// never reaches stay disabled.
			btnExpeditionLevel[i].isEnabled = false;
			btnReward[i].isEnabled = false;
		}
		
		// With currentLevel 4, _stage is 1 and indices 0 to 5 are shown. With currentLevel 3,
		// _stage is also 1, so the next stage's levels 3 to 5 appear. With currentLevel 15, _stage
		// is 5 and indices 15 to 17 are all skipped by the break.
		for (int i = 0; i <= _stage; ++i) 
		// 根据层数 -》 阶段. 顺序找到每3个阶段. 并且判断他们之前的状态来按照之前的认为进行处理
		{
			for (int j = 0; j < PER_STAGE_LEVEL; ++j) 
			{
				if ((i * PER_STAGE_LEVEL + j) >= All_LEVEL)// 如果等于超过了15就表示这个已经是最后的状态就跳出不需要调整了.
				{
					break;
				}
				
				// 显示出来
				btnExpeditionLevel[i * PER_STAGE_LEVEL + j].gameObject.SetActive(true);
				btnReward[i * PER_STAGE_LEVEL + j].gameObject.SetActive(true);
				
				if( ( i * PER_STAGE_LEVEL + j ) == this.proxy.getExpeditionDataDown.currentLevel )
				{// 说明这个层数是同步的. 一定可点击
					// Level 0 is always fightable. A later current level opens only once the
					// previous chest is claimed (currentLevel not above getRewardCount), and its
					// chest stays clickable either way.
					if( this.proxy.getExpeditionDataDown.currentLevel == 0 )
					{
						btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
					}
					else if( this.proxy.getExpeditionDataDown.currentLevel > this.proxy.getExpeditionDataDown.getRewardCount )
					{
						btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = false;
					}else
					{
						btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
					}
					
					btnReward[i * PER_STAGE_LEVEL + j].isEnabled = true;
				}
				else if( i * PER_STAGE_LEVEL + j < this.proxy.getExpeditionDataDown.currentLevel )
				{// 之前遇到的关卡. 一定点击的可选.
					btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = true;
					
					// Past chests are disabled and drawn open only when claims have caught up with
					// fights and at least one claim exists; the third chest of each stage (j == 2)
					// uses the gold sprite. Otherwise chests at or above getRewardCount stay
					// enabled for claiming, and those below it are disabled.
					if( this.proxy.getExpeditionDataDown.getRewardCount >= this.proxy.getExpeditionDataDown.currentLevel && this.proxy.getExpeditionDataDown.getRewardCount != 0 )
					{// 说明所有的宝箱都打开了.
						btnReward[i * PER_STAGE_LEVEL + j].isEnabled = false;

						if (j == (PER_STAGE_LEVEL - 1)) 
						{
							btnReward[i * PER_STAGE_LEVEL + j].tweenTarget.GetComponent<UISprite>().spriteName = GLOD_BOX_OPEN;
						}
						else
						{
							btnReward[i * PER_STAGE_LEVEL + j].tweenTarget.GetComponent<UISprite>().spriteName = BRONZE_BOX_OPEN;
						}
						
					}
					else if (i * PER_STAGE_LEVEL + j >= this.proxy.getExpeditionDataDown.getRewardCount ) 
					{// 宝箱需要打开
						btnReward[i * PER_STAGE_LEVEL + j].isEnabled = true;
					}
					else
					{// 否则关闭不可点击
						btnReward[i * PER_STAGE_LEVEL + j].isEnabled = false;
					}
				}
				else
				{// 之前肯没有遇到的关卡.不可点击. 宝箱作为规则提示可以点击显示出来.
					btnExpeditionLevel[i * PER_STAGE_LEVEL + j].isEnabled = false;
					btnReward[i * PER_STAGE_LEVEL + j].isEnabled = true;
				}
			}
		}
	}
	
	public void ResetPanelPosition()
	{
		// Snaps the scroll view back through UIScrollView.ResetPosition, separately from the saved
		// position that _Opened applies.
		uiScroView.ResetPosition();
	}
	#endregion
}
