/*
 * Pops up a notice for one activity level, filled by UpdateActivityNoticePanel: its description,
 * the weekdays it opens and its rewards. Clicking the mask returns the panel to the pool.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using Config;
using System.Collections.Generic;
using System.Text;

public class ActivityNoticePanel : Panel {
	/// <summary>
	/// Values start at 1, so they run from 1 to 7.
	/// </summary>
	public enum WeekToChinese{
		一=1,
		二,
		三,
		四,
		五,
		六,
		日
	}
	public UILabel txtDes;
	public UILabel txtOpenDay;
	public UILabel txtLevelName;
	public Phalanx phalanx;
	public StringBuilder _strBuilder;


	public ActivityProxy proxy { get { return Facade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy;} }
	protected override void _Init ()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick+=_OnMaskClick;
	}

	protected override void _Dispose ()
	{
		Pool.GetComponent<UIEventListener>(Mask).onClick-=_OnMaskClick;
	}

	private void _OnMaskClick(GameObject go)
	{
		Pool.Recycle(gameObject);
	}

	public void UpdateActivityNoticePanel(string des,List<Week> openDay,string levelName)
	{
		txtLevelName.text=levelName;
		txtDes.text=des;
		_strBuilder=new StringBuilder();
		for (int i=0;i<openDay.Count;i++)
		{
			// Week values are 1-based, so day 1 reads dayDes[0]. For example, days 1 and 3 give
			// dayDes[0] + "," + dayDes[2] + " ".
			_strBuilder.Append(BookManager.instance.all_chapters.Find(item=>item.type == DotaType.Activity).dayDes[((int)openDay[i])-1].ToString());
			if (i != openDay.Count-1)
			{
				_strBuilder.Append(",");
			}
			else
			{
				_strBuilder.Append(" ");
			}
		}
		txtOpenDay.text=OTManager.Get("activity_level_open_day_notice",_strBuilder.ToString());

		// Rewards are item ids looked up by level name. The strip is sized to their count, and
		// each slot gets the matching goods entity.
		List<int> rewards=proxy.GetActivityReward(levelName);
		phalanx.Reset(1,rewards.Count,rewards.Count);
		for (int i=0;i <phalanx.maxItemCount;i++)
		{
			phalanx.items[i].GetComponent<ActivityItem>().UpdateActivityItem(ItemManager.instance.GetGoodsEntity(rewards[i]));
		}
	}
}
