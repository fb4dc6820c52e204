/*
 * Shows the soul box result grid and runs a highlight that hops from item to item every 0.1 s for
 * about fRotationTime seconds. Both buttons play the close sound and send HIDE_SOULBOX.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;


public class SoulBoxPanel : Panel 
{
	public PhalanxBox phalanxBox;
	public UIButton btnAgain;
	public UIButton btnEnter;
	public GameObject m_objAllButton;
	public Vector2 vec2InitPosition;
	public Vector2 vec2Spacing;
	public float fOffset;
	public float fRotationTime = 10;
	
	private List<LotteryGoodsItem> _lotteryGoodsItemList = new List<LotteryGoodsItem>();


	protected override void _Init ()
	{
		phalanxBox.Reset(3,2,6); 
		Vector3 offset = new Vector3(fOffset,0,0);
		// Moves items 2 and 3 apart by fOffset: item 2 to the left, item 3 to the right.
		phalanxBox.items[2].transform.localPosition -= offset;
		phalanxBox.items[3].transform.localPosition += offset;
		UpdateSoulBox();

		Pool.GetComponent<UIEventListener>(btnEnter).onClick += _OnClickEnter;
		Pool.GetComponent<UIEventListener>(btnAgain).onClick += _OnClickAgain;
	}

	void _OnClickAgain(GameObject go)
	{
		Audio.PlayClip("Close");
		Facade.Instance.SendNotification("HIDE_SOULBOX");
	}

	void _OnClickEnter(GameObject go)
	{
		Audio.PlayClip("Close");
		Facade.Instance.SendNotification("HIDE_SOULBOX");
	}

	public void UpdateSoulBox()
	{
		_lotteryGoodsItemList = new List<LotteryGoodsItem>();
		int maxNum = phalanxBox.items.Count;
		for(int index = 0; index < maxNum; index++){
			LotteryGoodsItem lotteryGoodsItem = phalanxBox.items[index].GetComponent<LotteryGoodsItem>();
			// A missing component is logged but still added, which keeps list indices aligned with
			// the grid items.
			if(lotteryGoodsItem == null){
				JZLog.LogError("Lottery Goods Item no find !!!!!");	
			}
			_lotteryGoodsItemList.Add(lotteryGoodsItem);
		}

		// Restarting cancels a running highlight before starting again.
		StopCoroutine("StartMove");
		StartCoroutine("StartMove");
			

	}

	IEnumerator StartMove(){
		float rotationTime = 0;
		int index = 0;
		int maxNum = _lotteryGoodsItemList.Count;
		// With the default 10 s this takes roughly 100 steps; the first step lights item 1 rather
		// than item 0, and an empty list skips the loop.
		while(rotationTime<fRotationTime && maxNum>0){
			_lotteryGoodsItemList[index].ShowEffect(false);
			index = ++index % maxNum;
			_lotteryGoodsItemList[index].ShowEffect(true);
			rotationTime+=0.1f;
			yield return new WaitForSeconds(0.1f); 
		}
	}

	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener>(btnEnter).onClick -= _OnClickEnter;
		Pool.GetComponent<UIEventListener>(btnAgain).onClick -= _OnClickAgain;
	}

}
