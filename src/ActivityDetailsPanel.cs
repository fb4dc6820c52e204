/*
 * Shows one activity chapter: its title, a difficulty label and a button per turn, the entries
 * left and a cooldown countdown. UpdateActivityDetailsPanel must run first, because it stores
 * _bookChapter and _down, which the click handler, UpdateActivityCdTime and the TimeCount
 * coroutine all read. A book manager update event replays both update methods with the stored
 * chapter. TimeCount lowers _down.remain_time itself each second. Every refresh stops it before
 * any restart, so two copies never tick together.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;
using Config;
using System.Collections.Generic;
using NetProtocol;
using JZWLEngine.Managers;

public class ActivityDetailsPanel : Panel
{

	public UILabel txtTile;
	public GameObject goTimeParent;
	public UILabel txtTime;
	public UILabel txtEnterCount;
	public List <UIButton> btnLevel;
	public List <UILabel>txtDifficulty;
	/// <summary>
	/// Holds one label per difficulty, filled lazily from the keys "activity_difficulty0" to
	/// "activity_difficulty3". txtDifficulty may hold at most four labels.
	/// </summary>
	string[] difficultyStr=new string[4];
	string levelLock=string.Empty;
	private int _index;
	private BookChapter _bookChapter;
	public Get_copy_active_dataDown _down;

	protected override void _Init ()
	{
		levelLock=OTManager.Get("activity_level_lock");
		btnLevel.ForEach(item=>{Pool.GetComponent<UIEventListener>(item).onClick+=_OnLevelClick;});
		Pool.GetComponent<UIEventListener>(Mask).onClick += _OnMaskClick;
		EventManager.AddListener(BookManager.instance,"UPDATE_ACTIVITY_TIME_DATA",_OnUpdateActivityChapter);
	}

	protected override void _Dispose ()
	{
		StopCoroutine("TimeCount");
		btnLevel.ForEach(item=>{Pool.GetComponent<UIEventListener>(item).onClick-=_OnLevelClick;});
		Pool.GetComponent<UIEventListener>(Mask).onClick-=_OnMaskClick;
		_bookChapter=null;
		EventManager.RemoveListener(BookManager.instance,"UPDATE_ACTIVITY_TIME_DATA",_OnUpdateActivityChapter);
	}

	private void _OnUpdateActivityChapter(params object[] args)
	{
		Debug.Log("_OnUpdateActivityChapter");
		UpdateActivityDetailsPanel(_bookChapter);
		UpdateActivityCdTime();
	}

	private void _OnMaskClick(GameObject go)
	{
		Facade.Instance.SendNotification ("HIDE_ACTIVITY_DETAILS_PANEL");
	}
	
	private void _OnLevelClick(GameObject go)
	{
		// A button's position in btnLevel is the index of the turn it opens. The checks run in
		// order: entries used up, cooldown still running, then player level.
		int index=btnLevel.FindIndex(item=>item.gameObject == go);
		if (_down.times >= ((ActivityTurn)_bookChapter.turns[btnLevel.FindIndex(item=>item==go.GetComponent<UIButton>())].turn).maxTimes)
		{
			Hint.Show(OTManager.Get("activity_fight_time_end"));
			return;
		}
		if (_down.remain_time > 0)
		{
			Hint.Show(OTManager.Get("activity_fight_time_cd"));
			return ;
		}
		Audio.PlayClickOk();
		if (_bookChapter.chapter.turns[index] != null && PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[index]).heroLevelLimit)
		{
			Audio.PlayClickOk();
			Facade.Instance.SendNotification("SHOW_ACTIVITY_LEVEL_PANEL",_bookChapter.turns[index],"BOOK_GOTO_CHAPTER_FIXED");
		}
		else
		{
			Hint.Show(OTManager.Get("activity_level_enter_limit",((ActivityTurn)_bookChapter.chapter.turns[index]).heroLevelLimit.ToString()));
		}
	}


	public void UpdateActivityCdTime()
	{
		_down=BookManager.instance.activityLevelData[_bookChapter.id];
		StopCoroutine("TimeCount");
		if (_down != null)
		{
			// Entries left come from turn 0's maxTimes; for example, maxTimes 3 with 1 used shows
			// 2. With no data, the full maxTimes is shown.
			txtEnterCount.text=OTManager.Get("activity_left_time_count",(((ActivityTurn)_bookChapter.chapter.turns[0]).maxTimes-_down.times).ToString());
		}
		else
		{
			txtEnterCount.text=OTManager.Get("activity_left_time_count",(((ActivityTurn)_bookChapter.chapter.turns[0]).maxTimes).ToString());
		}
		if (BookManager.instance.activityLevelData[_bookChapter.id].remain_time > 0 && _down.times <_bookChapter.chapter.turns[0].maxTimes)
		{
			goTimeParent.SetActive(true);
			// Unity cannot start a coroutine on an inactive object, so the countdown starts only
			// when this object and its root are active.
			if(gameObject.activeSelf && transform.root.gameObject.activeSelf)
			{
				txtTime.text=TimeManager.instance.ChangeTime(_down.remain_time);
				StartCoroutine("TimeCount");

			}

		}
		else
		{
			goTimeParent.SetActive(false);
			txtTime.text=string.Empty;
		}
	}

	public void UpdateActivityDetailsPanel(BookChapter bookChapter)
	{

		_bookChapter=bookChapter;
		txtTile.text=_bookChapter.chapter.name;
		_down=BookManager.instance.activityLevelData[_bookChapter.id];
		ActivityTurn activityTurn=_bookChapter.chapter.turns[0] as ActivityTurn;
		levelLock=OTManager.Get("activity_level_lock");
		if (string.IsNullOrEmpty(difficultyStr[0]))
		{
			for(int i=0; i< difficultyStr.Length;i++)
			{
				difficultyStr[i]=OTManager.Get("activity_difficulty"+i);
			}
		}
		for (int i=0;i < txtDifficulty.Count;i++)
		{
			// Turns above the player's level show the lock text instead of the difficulty name.
			if (PlayerManager.me.playerLevel < ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit)
			{
				txtDifficulty[i].text=levelLock;
			}
			else
			{
				txtDifficulty[i].text=difficultyStr[i];
			}
		}

		StopCoroutine("TimeCount");

		if (_down != null)
		{
			txtEnterCount.text=OTManager.Get("activity_left_time_count",(activityTurn.maxTimes-_down.times).ToString());
		}
		else
		{
			txtEnterCount.text=OTManager.Get("activity_left_time_count",(activityTurn.maxTimes).ToString());
			// With no server data there is no cooldown, so the timer is cleared and hidden.
			txtTime.text=string.Empty;
			goTimeParent.SetActive(false);
		}

		for (int i=0;i < btnLevel.Count ;i++)
		{
			if (_bookChapter.chapter.turns[i] != null && PlayerManager.me.playerLevel >= ((ActivityTurn)_bookChapter.chapter.turns[i]).heroLevelLimit)
			{
				btnLevel[i].isEnabled=true;

				btnLevel[i].defaultColor=Color.white;
				btnLevel[i].tweenTarget.GetComponent<UISprite>().color=Color.white;
			}
			else
			{
				// Locked buttons are only grayed, and isEnabled is not cleared. A click therefore
				// still reaches _OnLevelClick, which shows the level-limit hint.
				btnLevel[i].defaultColor=Color.gray;
				btnLevel[i].tweenTarget.GetComponent<UISprite>().color=Color.gray;
			}
		}
	}

	/// <summary>
	/// Ticks once a second while txtTime is active. With remain_time 2 it shows 2, 1 and 0, then at
	/// −1 hides the timer and ends.
	/// </summary>
	IEnumerator TimeCount()
	{
		while(true)
		{
			if (txtTime.gameObject.activeSelf == false)
			{
				yield break;
			}
			if(_down.remain_time >= 0)
			{
				txtTime.text=TimeManager.instance.ChangeTime(_down.remain_time);
				yield return new WaitForSeconds(1);
				_down.remain_time--;
			}
			else
			{
				goTimeParent.SetActive(false);
				yield break;
			}
		}
	}
}
