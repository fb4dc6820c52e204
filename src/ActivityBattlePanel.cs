/*
 * Shows the activity chapters as a horizontally centered strip with left and right arrow buttons,
 * and closes through notifications. UpdateActivityBattlePanel fills the strip and sets
 * _activityCount. The arrow handlers and onMoveFinished use that count to keep the centered index
 * between 1 and count − 2, and to show or hide each arrow at the ends. _Init and _Dispose pair up:
 * the town UI state pushed on open is popped on close, and every listener added is removed.
 */
using UnityEngine;
using PureMVC.Patterns;
using Config;
using JZWLEngine.Managers;
using JZWLEngine.Managers.Helper;

public class ActivityBattlePanel : Panel
{

	private BookChapters bookChapters;
	public Phalanx phalanx;
	public UIButton btnRight;
	public UIButton btnLeft;
	public UICenterOnChild uiCenterOnChild;
	public UIButton btnClose;
    public UIButton btnWebClose;
	int _centerIndex;
	int _activityCount;
	/// <summary>
	/// Highest item index, floored at 0 so an empty list gives 0 instead of −1. The usable center
	/// range ends one below it.
	/// </summary>
	private int _activityLastIndex
	{
		get{ return Mathf.Max(0,_activityCount - 1);}
	}

	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickMask;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick  += _OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnRight).onClick += _OnClickBtnRight;
		Facade.Instance.SendNotification( "PUSH_TOWNUI_STATE",TownBaseUI.State.Bar_Menu_DisableTask);
		// Starts at the first allowed center, which is why the left arrow starts hidden.
		_centerIndex=1;
		btnLeft.gameObject.SetActive(false);
		uiCenterOnChild.onMoveFinished+=onMoveFinished;
		EventManager.AddListener(BookManager.instance,"BOOK_ACTIVITY_UPDATE",_UpdateActivityBattlePanel);

        if (btnWebClose)
        {
            btnWebClose.gameObject.SetActive(false);
        }

        btnClose.gameObject.SetActive(true);
	}

	private void _UpdateActivityBattlePanel(params object[] args)
	{
		UpdateActivityBattlePanel();
	}

	public void onMoveFinished()
	{
		// FindIndex gives −1 when the centered object is not in the list, and the clamp below
		// turns that into 1. With 5 activities the last index is 4, so centers stay in 1..3. The
		// upper clamp runs second, so it wins when the two bounds cross.
		_centerIndex=phalanx.items.FindIndex(item=>item==uiCenterOnChild.centeredObject);
		if (_centerIndex < 1)
		{
			_centerIndex=1;
			uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
		}

		if (_centerIndex > _activityLastIndex - 1)
		{
			_centerIndex=_activityLastIndex - 1;
			uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
		}



		// At 1 only the right arrow shows, at the top bound only the left one, and in between
		// both.
		if (_centerIndex == 1)
		{
			btnLeft.gameObject.SetActive(false);
			btnRight.gameObject.SetActive(true);
		}
		else if (_centerIndex == _activityLastIndex - 1)
		{
			btnLeft.gameObject.SetActive(true);
			btnRight.gameObject.SetActive(false);
		}
		else if (_centerIndex < _activityLastIndex - 1 && _centerIndex > 1)
		{
			btnLeft.gameObject.SetActive(true);
			btnRight.gameObject.SetActive(true);
		}
	}



	protected override void _Dispose ()
	{
		Facade.Instance.SendNotification( "POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
		bookChapters=null;
		Pool.GetComponent<UIEventListener>(btnClose).onClick-=_OnClickMask;
		Pool.GetComponent<UIEventListener>(btnLeft).onClick -=_OnClickBtnLeft;
		Pool.GetComponent<UIEventListener>(btnRight).onClick -= _OnClickBtnRight;
		uiCenterOnChild.onMoveFinished-=onMoveFinished;
		EventManager.RemoveListener(BookManager.instance,"BOOK_ACTIVITY_UPDATE",_UpdateActivityBattlePanel);
	}

	private void _OnClickBtnLeft(GameObject go)
	{
		_centerIndex=phalanx.items.FindIndex(item=>item==uiCenterOnChild.centeredObject);
		// The arrows are set from the decremented index before it is clamped back to at least 1.
		_centerIndex--;
		btnLeft.gameObject.SetActive(true);

		if (_centerIndex == 1)
		{
			btnLeft.gameObject.SetActive(false);
		}
		else if(_centerIndex < _activityLastIndex - 1)
		{
			btnRight.gameObject.SetActive(true);
		}

		if (_centerIndex < 1)
		{
			_centerIndex=1;
		}
		uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
	}

	private void _OnClickBtnRight(GameObject go)
	{
		_centerIndex=phalanx.items.FindIndex(item=>item==uiCenterOnChild.centeredObject);
		// Mirrors the left handler: the arrows are set from the incremented index, then the index
		// is clamped to the top bound before centering.
		_centerIndex++;
		btnRight.gameObject.SetActive(true);


		if (_centerIndex == _activityLastIndex - 1)
		{
			btnRight.gameObject.SetActive(false);
		}
		else if (_centerIndex > 1)
		{
			btnLeft.gameObject.SetActive(true);
		}

		if (_centerIndex > _activityLastIndex - 1)
		{
			_centerIndex=_activityLastIndex - 1;
		}
		uiCenterOnChild.CenterOn(phalanx.items[_centerIndex].transform);
	}

	private void _OnClickMask(GameObject go)
	{
		Facade.Instance.SendNotification("HIDE_ACTIVITY_BATTLE_PANEL");
		Facade.Instance.SendNotification("TASK_HIDE_TARGET_PANEL", GotoCmd.Type.Activity);
	}

	public void UpdateActivityBattlePanel()
	{
		// Takes the first chapter group of type Activity, and each of its chapters becomes one
		// strip item. Each item gets its name, the level name looked up by its activity type, the
		// whole chapter list and its own index.
		bookChapters=BookManager.instance.chapters.Find(c=>c.type==DotaType.Activity);
		_activityCount=bookChapters.chapters.Count;
		phalanx.Reset(1,_activityCount,_activityCount);
		for (int i=0;i< _activityCount;i++)
		{
			phalanx.items[i].GetComponent<ActivityBattleItem>().UpdateActivityBattleItem(bookChapters.chapters[i].chapter.name,BookManager.instance.activityLevelNameDic[bookChapters.chapters[i].chapter.activityType],bookChapters.chapters,i);
		}
	}
}
