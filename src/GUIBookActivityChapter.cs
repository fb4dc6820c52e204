/*
 * Shows one page of activity chapters in a book UI. SetChapters picks this page's slice of the
 * chapter list. It then tints each level button by whether today is one of the chapter's open
 * weekdays and writes each title. Clicks are wired only while the object is enabled. Clicking a
 * level on a closed day plays a sound and opens a notice panel with the chapter's first turn
 * description, open days and name; a click on an open day does nothing here.
 */
using Config;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class GUIBookActivityChapter : MonoBehaviour
{
    #region Inspector
    [Serializable]
    public class ActivityLevel
    {
        public UILabel txtTitle;
        public UIButton btnActivity;
    }

    /// <summary>
    /// Chapters shown on this page. Index i matches btnLevelList[i], so btnLevelList needs at least
    /// as many entries as this list. It stays null until SetChapters assigns a range.
    /// </summary>
    List<BookChapter> _chapters;
    public List<ActivityLevel> btnLevelList;
    public List<GameObject> goLevelParent;

    #endregion

    /// <summary>
    /// Chooses which slice of the shared chapter list SetChapters takes: the first part of the list
    /// or the remainder.
    /// </summary>
    public bool isLeftPage = true;

    public BookProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(BookProxy.NAME) as BookProxy;
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < btnLevelList.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnLevelList[i].btnActivity).onClick += _OnClickBtnLevel;
        }
    }

    void OnDisable()
    {
        for (int i = 0; i < btnLevelList.Count; i++)
        {
            Pool.GetComponent<UIEventListener>(btnLevelList[i].btnActivity).onClick -= _OnClickBtnLevel;
        }
    }

    private void _OnClickBtnLevel(GameObject go)
    {
        // Maps the clicked GameObject back to its slot; slots past the chapter count are ignored.
        int index = btnLevelList.FindIndex(item => item.btnActivity.gameObject == go);
        if (index >= _chapters.Count)
            return;

        List<Week> openDayweek = _chapters[index].chapter.openDay;


        // Week values are compared to DayOfWeek by their integer value, so Week has to follow the
        // same numbering, Sunday 0 to Saturday 6.
        if (!openDayweek.Exists(item => (int)item == (int)System.DateTime.Now.DayOfWeek))
        {
            Audio.PlayClickOk();
            Pool.Get("GUI_ActivityNoticePanel", Scene.Instance.uiLayer2D).GetComponent<ActivityNoticePanel>().UpdateActivityNoticePanel(((ActivityTurn)_chapters[index].chapter.turns[0]).desc, _chapters[index].chapter.openDay, _chapters[index].chapter.name);
        }
    }

    public void SetChapters(BookChapters chapters)
    {
        var count = chapters.chapters.Count;

        if (isLeftPage)
        {
            // The left page takes up to goLevelParent.Count chapters from the start. For example,
            // 3 slots and 5 chapters gives chapters 0 to 2, and the right page then takes chapters
            // 3 and 4.
            _chapters = chapters.chapters.GetRange(0, Mathf.Min(goLevelParent.Count, count));
        }
        else
        {
            // The right page takes the rest only when there are more chapters than buttons;
            // otherwise _chapters keeps its earlier value.
            if (count > btnLevelList.Count)
                _chapters = chapters.chapters.GetRange(goLevelParent.Count, chapters.chapters.Count - goLevelParent.Count);
        }
        _Init();
    }

    private void _Init()
    {
        if (goLevelParent.Count > 0)
        {
            _SetButtonsActive(goLevelParent);
        }

        if (_chapters != null && goLevelParent.Count > 0)
        {
            for (int i = 0; i < _chapters.Count; i++)
            {
                btnLevelList[i].txtTitle.text = _chapters[i].chapter.name;
            }
        }
    }

    private void _SetButtonsActive(List<GameObject> levelParent)
    {
        if (_chapters != null && _chapters.Count > 0)
        {
            for (int i = 0; i < _chapters.Count; i++)
            {
                // Both sprites come from the same dictionary entry, keyed by activity type, so the
                // button looks the same whether or not it is disabled.
                btnLevelList[i].btnActivity.normalSprite = BookManager.instance.activityLevelNameDic[_chapters[i].chapter.activityType];
                btnLevelList[i].btnActivity.disabledSprite = BookManager.instance.activityLevelNameDic[_chapters[i].chapter.activityType];

                List<Week> openDayweek = _chapters[i].chapter.openDay;


                // Open today gives white, otherwise gray. Only the tint changes; the button stays
                // clickable so the closed-day notice can appear.
                if (openDayweek.Exists(item => (int)item == (int)System.DateTime.Now.DayOfWeek))
                {
                    btnLevelList[i].btnActivity.defaultColor = Color.white;
                    btnLevelList[i].btnActivity.tweenTarget.GetComponent<UISprite>().color = Color.white;
                }
                else
                {
                    btnLevelList[i].btnActivity.defaultColor = Color.gray;
                    btnLevelList[i].btnActivity.tweenTarget.GetComponent<UISprite>().color = Color.gray;
                }

            }

        }
        else
        {
            // With no chapters, every level slot is hidden.
            levelParent.ForEach(btn =>
            {
                btn.SetActive(false);
            });
        }
    }
}
