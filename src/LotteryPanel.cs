/*
 * Runs the lottery shop carousel. On open it requests lottery data and pushes a town UI state that
 * _Dispose pops. While the shared IsDrag flag is set, it rescales every item by its distance from
 * the view's center and makes only the nearest one buyable. The flag clears half a second after
 * centering finishes. UpdateLottery pushes the manager's goods list into the item cards by index.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using System.Collections.Generic;
/// <summary>
/// 抽奖商店
/// </summary>
public class LotteryPanel : Panel
{
	public UIButton btnClose;
	public UIButton btnWebClose;
	public GameObject m_objBg;
	public UICenterOnChild 	m_UICenterOnChild;
	public List<LotteryItem> m_LotteryItemList;
	public float m_fItemSpacing;
	public float m_fOffsetScale;
	public Vector3 m_vec3Offset;
	private UIPanel 		m_ScollViewPanel;
	private Transform 		m_Transform;
	/// <summary>
	/// True until the first Update, which runs one scale pass so the items are sized before any
	/// drag.
	/// </summary>
	private bool			m_bOpen = true;
	/// <summary>
	/// Init panel
	/// </summary>
	protected override void _Init()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += new UIEventListener.VoidDelegate(_OnClickClose);
		Pool.GetComponent<UIEventListener>(m_objBg).onDrag += _OnDrag;
		m_ScollViewPanel = NGUITools.FindInParents<UIPanel>(m_UICenterOnChild.gameObject);
		m_Transform = m_UICenterOnChild.gameObject.transform;
		m_UICenterOnChild.onMoveFinished += new UICenterOnChild.OnMoveFinished(_OnMoveFinished);
		SetOffset(false);
		m_bOpen = true;
		LotteryGoodsManager.Instance.IsDrag = false;
		Facade.Instance.SendNotification("GET_LOTTERY_DATA");
		Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);

		if(btnWebClose){
			btnWebClose.gameObject.SetActive(false);
		}
		btnClose.gameObject.SetActive(true);
	}

	void _OnMoveFinished(){
		// Restarting by name cancels a pending reset, so IsDrag clears 0.5 s after the last
		// finished move.
		StopCoroutine("ResetDragState");
		StartCoroutine("ResetDragState");
	}

	IEnumerator ResetDragState(){
		yield return new WaitForSeconds(0.5f);
		LotteryGoodsManager.Instance.IsDrag = false;
	}

	void _OnDrag( GameObject go, Vector2 delta )
	{
		if(LotteryGoodsManager.Instance.IsDrag == false)
		{
			LotteryGoodsManager.Instance.IsDrag = true;
		}
	}

	void _OnClickClose(GameObject go)
	{
		Audio.PlayClip("Close");
		Facade.Instance.SendNotification("HIDE_LOTTERY");
	}
	/// <summary>
	/// Dispose panel
	/// </summary>
	protected override void _Dispose()
	{
			
		Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);

		Pool.GetComponent<UIEventListener>(btnClose).onClick -= new UIEventListener.VoidDelegate(_OnClickClose);
		Pool.GetComponent<UIEventListener>(m_objBg).onDrag -= _OnDrag;
		m_UICenterOnChild.onMoveFinished -= new UICenterOnChild.OnMoveFinished(_OnMoveFinished);
	}

	void Update()
	{
		if(m_bOpen)
		{
			UpdateScale();
			SetOffset(true);
			m_bOpen = false;
		}
		
		if(LotteryGoodsManager.Instance.IsDrag == true)
		{
			if(LotteryGoodsManager.Instance.IsFirstMove)
			{
				SetOffset(false);
				LotteryGoodsManager.Instance.IsFirstMove = false;
			}
			UpdateScale();
		}
	}

	/// <summary>
	/// Converts the scroll panel's world corners into the centered object's local space and returns
	/// the midpoint of the opposite corners 0 and 2.
	/// </summary>
	public Vector3 GetPanelCenter()
	{
		Vector3[] corners = m_ScollViewPanel.worldCorners;
		
		for(int  i= 0; i < 4; i++)
		{
			Vector3 v = corners[i];
			v = m_Transform.InverseTransformPoint(v);
			corners[i] = v;
		}

		return Vector3.Lerp(corners[0],corners[2],0.5f);
	}

	/// <summary>
	/// Needs at least one item, because index 0 is made clickable when no other item is nearer.
	/// </summary>
	public void UpdateScale()
	{
		Vector3 vec3PanelCenter = GetPanelCenter();
		int nLotteryCount = m_LotteryItemList.Count;
		int nSelectIndex = 0;
		int nMinDistance = -1;
		for(int i = 0; i < nLotteryCount; i++)
		{
			m_LotteryItemList[i].CanClick = false;
           Vector3 vec3Item = m_LotteryItemList[i].gameObject.transform.localPosition;
			
			float relativeDistance = vec3Item.x - vec3PanelCenter.x;
			
			if(i == 0)
			{
				nMinDistance = (int)Mathf.Abs(relativeDistance);
			}
			else
			{
				// Distances are compared after truncation to int, and a tie keeps the earlier
				// item.
				if(nMinDistance > (int)Mathf.Abs(relativeDistance))
				{
					nMinDistance = (int)Mathf.Abs(relativeDistance);
					nSelectIndex = i;
				}
			}
	
			// Example: with 4 items and spacing 300, an item 300 units from center gets scale 1 -
			// 300/1200 = 0.75.
			float dir =  1 - (Mathf.Abs(relativeDistance) / (nLotteryCount * m_fItemSpacing));
			m_LotteryItemList[i].gameObject.transform.localScale = new Vector3(dir,dir,dir);	
		}
		m_LotteryItemList[nSelectIndex].CanClick = true;
	}

	public void SetOffset(bool offset)
	{
	}

	public void UpdateLottery()
	{
		

		List<LotteryGoods> lotteryGoodsList = LotteryGoodsManager.Instance.LotteryGoodsList;
		int nMaxShow = lotteryGoodsList.Count;

		// Requires m_LotteryItemList to hold at least as many cards as there are goods; any extra
		// cards keep their old data.
		for(int i=0 ; i <nMaxShow; i++)
		{
			LotteryItem item = m_LotteryItemList[i];
			item.ItemData = lotteryGoodsList[i];
		}
	}

}
