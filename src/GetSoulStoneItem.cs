/*
 * Shows one soul stone source row for a single book turn and lets the player jump to that turn.
 * UpdateItem looks the turn up in BookManager, fills the labels and sets isOk, which the click
 * handler later reads to decide between navigating and showing a hint. Elite turns need the
 * previous chapter passed, the previous turn passed (checked by this class's own IsPreTurnPassed),
 * the normal chapter cleared and the level limit met. Normal turns skip the cleared-chapter check.
 * The click listener is added in Start and removed in OnDestroy.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class GetSoulStoneItem : MonoBehaviour 
{
	public UILabel desc;
	public UISprite imgItem;
	public UILabel name;
	public UILabel sum;

	public HeroProxy proxy
	{
		get
		{
			return Facade.Instance.RetrieveProxy(HeroProxy.NAME) as HeroProxy;
		}
	}

	private Turn_data td;
	private Config.BookTurn bt;
	bool isOk;

	void Start() {
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnBtnGotobornClick;	
	}

	void OnDestroy() {
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnBtnGotobornClick;
	}

	void _OnBtnGotobornClick(GameObject go) {
		if (isOk) {
			// The level is checked again at click time, since isOk only reflects the state when
			// UpdateItem last ran.
			if (PlayerManager.me.playerLevel < bt.chapter.chapter.levelLimit) {
				Hint.Show(OTManager.Get("Hero_open_limit", new string[] {bt.chapter.chapter.levelLimit.ToString()}));
				return;
			}
			BookModule.EnterIn(true);
			Facade.Instance.SendNotification("GOTO_TURN_CONTENT", new object[]{bt.id, null});
			Audio.PlayClickOk();
		} else {
			Hint.Show(OTManager.Get("Hero_level_not_open"));
		}
	}

	public void UpdateItem(int p) {
		bt = BookManager.instance.GetBookTurn(p);
		if (bt != null) {
			// The chapter number shown is the 1-based position of the turn's chapter in
			// BookManager's chapter list; a chapter not found gives FindIndex -1, shown as 0.
			desc.text = OTManager.Get("Hero_goods_des", new string[] {(BookManager.instance.chapter.FindIndex((e) => {
							return e.id == bt.chapter.id;
						}) + 1).ToString(), bt.type == DotaType.Normal ? OTManager.Get("Hero_normal") : OTManager.Get("Hero_elite")});
			name.text = bt.turn.sname;
			if (bt.type == DotaType.Elite) {
				if (BookManager.instance.IsPreChapterPassed(bt.chapter)
				  && IsPreTurnPassed(bt)
				  && BookManager.instance.IsChapterPassed(DotaType.Normal, bt.chapter.id)
				  && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
				{
					Turn_data t = BookManager.instance.GetTurnData(bt);
					// Remaining runs are maxTimes minus today's wipe count, capped at maxTimes,
					// and are the full maxTimes when no turn data exists. For example, maxTimes 3
					// with 1 wipe gives 2.
					int num = t != null ? Mathf.Min(bt.turn.maxTimes - t.wipe_times_today, bt.turn.maxTimes) : bt.turn.maxTimes;
					// A zero or negative count uses the other text key and shows a literal "0".
					if (num > 0) {
						sum.text = OTManager.Get("Hero_has_item_count_des_common", new string[] {num.ToString(), bt.turn.maxTimes.ToString()});
					} else {
						sum.text = OTManager.Get("Hero_has_item_count_des", new string[] {"0", bt.turn.maxTimes.ToString()});
					}
					isOk = true;
				}
				else
				{
					sum.text = OTManager.Get("Hero_not_open");
					isOk = false;
				}
			} else {
				if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt)
				  && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit) {
					sum.text = string.Empty;
					isOk = true;
				} else {
					sum.text = OTManager.Get("Hero_not_open");
					isOk = false;
				}
			}
		}
	}

	/// <summary>
	/// A turn counts as passed only when the series data for its type holds an entry with the same
	/// turn id and at least one star; missing or empty series data gives false.
	/// </summary>
	public bool IsTurnPassed(Config.BookTurn bt)
	{
		SeriesData sd = BookManager.instance.GetSeriesData(bt.type);
		if (sd != null && sd.turn_data.Count > 0)
		{
			Turn_data td = sd.turn_data.Find(t => t.turn_id == bt.id);
			return td != null && td.star > 0;
		}

		return false;
	}

	//当前关卡是否开启
	public bool IsPreTurnPassed(Config.BookTurn bt)
	{
		// An elite turn's position is its index minus the number of normal turns. At offset 0 it
		// is open with no predecessor, and above 0 the previous entry in turns must be passed. A
		// normal turn uses its raw index the same way. A turn not in the list (index -1) falls
		// through to false.
		int index = BookManager.instance.turns.IndexOf(bt);
		//精英回合
		if(bt.type == DotaType.Elite)
		{
			int normalchapterCount = BookManager.instance.turns.FindAll(item => item.type == DotaType.Normal).Count;
			//打过普通
			if ((index - normalchapterCount) > 0) {
				return IsTurnPassed(BookManager.instance.turns[index-1]);
			} else if ((index - normalchapterCount) > -1) {
				return true;
			}
		} else {
			//前一关卡打过
			if (index > 0) {
				return IsTurnPassed(BookManager.instance.turns[index-1]);
			} else if (index > -1) {
				return true;
			}
		}
		
		return false;
	}
}
