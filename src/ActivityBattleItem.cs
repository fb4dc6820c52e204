/*
 * A clickable entry for one activity chapter in the activity battle list. UpdateActivityBattleItem
 * stores the chapter list and index, sets the button sprite, and greys the button out when today
 * is not one of the chapter's open days. A click on an open chapter asks ActivityProxy for its
 * level data and raises the details-panel notification. A click on a closed chapter shows a notice
 * panel with the first turn's description, the open days and the chapter name.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;
using Config;

public class ActivityBattleItem : MonoBehaviour
{
    public UIButton btnItem;
    private List<BookChapter> _chapter;
    private int _index;

    

    public ActivityProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(ActivityProxy.NAME) as ActivityProxy; }
    }

    private void OnEnable() {
        // The click handler is attached on every enable and detached on disable and destroy, so it
        // is never added twice while the object stays active.
        Pool.GetComponent<UIEventListener>(btnItem.gameObject).onClick += _OnClickBattleItem;
    }
    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnItem.gameObject).onClick -= _OnClickBattleItem;
    }
    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(btnItem.gameObject).onClick -= _OnClickBattleItem;
        _chapter = null;
    }

    private void _OnClickBattleItem(GameObject go)
    {
        Audio.PlayClickOk();
        // Each openDay (a Week value) is cast to int and compared with BookManager's today, which
        // is the same test UpdateActivityBattleItem uses to choose the button colour.
        if (_chapter[_index].chapter.openDay.Exists(item => ((int)item == BookManager.instance.today)))
        {
            // The chapter id is narrowed to a byte, because that is the type of the request's
            // type_id.
            proxy.SendToGetActivityLevelData((byte)_chapter[_index].id);
            Facade.Instance.SendNotification(ActivityNotes.SHOW_ACTIVITY_DETAILS_PANEL, _chapter[_index]);
        }
        else
        {
            // The first turn must be an ActivityTurn to supply the description.
            Pool.Get("GUI_ActivityNoticePanel", Scene.Instance.uiLayer2D).GetComponent<ActivityNoticePanel>().UpdateActivityNoticePanel((_chapter[_index].chapter.turns[0] as ActivityTurn).desc, _chapter[_index].chapter.openDay, _chapter[_index].chapter.name);           
        }
    }

    public void UpdateActivityBattleItem(string name, string icon, List<BookChapter> bookChapter, int index)
    {
        _chapter = bookChapter;
        _index = index;
        UIUtil.SetButtonSpriteName(btnItem, icon);
        if (_chapter[_index].chapter.openDay.Contains((Week)BookManager.instance.today))
        {
            UIUtil.SetButtonColor(btnItem, Color.white);
        }
        else
        {
            UIUtil.SetButtonColor(btnItem, UIUtil.GrayColor);
        }
    }

    
}
