/*
 * Shows the announcements whose time window contains the current time in a paged list. setData
 * counts the active templates, sizes page from that count, then fills each page item from the
 * active templates sorted by pic_position. Opening the panel pushes a town UI state, and the close
 * button asks for the panel to be hidden and pops that same state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;

public class AnnouncementPanel: Panel
{
  public Phalanx page;
  public UIButton close;

  protected override void _Init()
  {
    Pool.GetComponent<UIEventListener>(close).onClick += OnClickClose;
      Facade.Instance.SendNotification("PUSH_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
  }
    private void OnClickClose(GameObject go)
  {
    Facade.Instance.SendNotification("HIDE_ANNOUNCEMENT_PANEL");
    Audio.PlayClickClose();
     Facade.Instance.SendNotification("POP_TOWNUI_STATE", TownBaseUI.State.Bar_Menu_DisableTask);
  }

  protected override void _Dispose()
  {
    Pool.GetComponent<UIEventListener>(close).onClick -= OnClickClose;
  }

  public void setData()
  {
    // The count and the sorted list come from the same time test, so item i maps to the i-th
    // active announcement. For example, three templates with two active at pic_position 3 and 1
    // give a count of 2 and items showing 1, then 3.
    int count = _JudgeCount(AnnouncementManager.instance.annouTpl);
    page.Reset(AnnouncementManager.instance.annouTpl.Count, 1,count);
    List<AnnouncementTplItem> annouTpl = _SortValue(AnnouncementManager.instance.annouTpl);
    // The loop indexes annouTpl by page item index, so page must not produce more items than there
    // are active announcements.
    for (int i = 0; i < page.items.Count; i++)
    {
        page.items[i].GetComponent<AnnouncementIcon>().UpdateItem(annouTpl[i]);
    }
  }

  /// <summary>
  /// Both bounds are exclusive, so at exactly beginTime or endTime the announcement counts as
  /// inactive. A string that Convert.ToDateTime can't parse throws FormatException.
  /// </summary>
  private bool _JudgeTime(string beginTime,string endTime)
  {
        DateTime stratTime = Convert.ToDateTime(beginTime);
        DateTime endT = Convert.ToDateTime(endTime);
        DateTime currentTime = System.DateTime.Now;
        if (currentTime > stratTime && currentTime < endT)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

  private int _JudgeCount(List<AnnouncementTplItem> annouList)
  {
        int count = 0;
        for(int i = 0; i < annouList.Count; i++)
        {
            if (_JudgeTime(annouList[i].begintime, annouList[i].endtime))
            {
                count++;
            }
        }
        return count;
    }

  private List<AnnouncementTplItem> _SortValue(List<AnnouncementTplItem> annouList)
  {
        List<AnnouncementTplItem> annouShow = new List<AnnouncementTplItem>();
        for (int i = 0; i < annouList.Count; i++)
        {
            if (_JudgeTime(annouList[i].begintime, annouList[i].endtime))
            {
                annouShow.Add(annouList[i]);
            }
        }
        //数组排序
        annouShow.Sort((AnnouncementTplItem a, AnnouncementTplItem b) => {
            if (a.pic_position > b.pic_position)
            {
                return 1;
            }
            else if (a.pic_position == b.pic_position)
            {
                return 0;
            }
            else
            {
                return -1;
            } });
        return annouShow;
    }

}
