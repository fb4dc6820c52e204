/*
 * PureMVC proxy holding the book navigation state: the current chapter, the selected page (a
 * chapter entry or a single turn), and the last-visited turn and replay flags. Commands call its
 * methods, which update that state through BookManager lookups and then send notifications such as
 * BOOK_UPDATE, SHOW_NEXT_CHAPTER or GOTO_TURN for views to react to. OnRegister seeds the current
 * chapter with BookManager's first chapter and subscribes to BookManager's UPDATE_CHAPTER event,
 * forwarding it as a notification of the same name; OnRemove unsubscribes.
 */
using System;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using UnityEngine;
using NetProtocol;
using JZWLEngine.Managers;
public class BookProxy : Proxy{
    public static new string NAME = "BookProxy";
    public const int CHAPTER_PAGE_COUNT = 12;

    /// <summary>
    /// Selected page, assigned either an entry of BookManager.chapters or a Config.BookTurn, and
    /// exposed read-only through page.
    /// </summary>
    private Config.BookItem _page;

    public Config.BookItem page{        
        get{
            return _page;
        }
    }
    public int lastTurnId;
    public DotaType lastDotaType;
    public BattleChapterPanel.ArrowType lastArrowType;
    public bool isShowAgain = false;
    public bool isShowLast = false;

    private Config.BookChapter _currentChapter;
    public Config.BookChapter currentChapter
    {
        get
        {
            return _currentChapter;
        }
        // Assigning here sends no notification, unlike GoToPage.
        set
        {
            if(value != _currentChapter)
            {
                _currentChapter = value;
            }
        }
    }
    public DotaType type;
    public BookProxy() : base(NAME){
        
    }
    public override void OnRegister(){
        _currentChapter = BookManager.instance.chapter[0];
        EventManager.instance.AddEventListener<System.Action>(BookManager.instance,"UPDATE_CHAPTER",_OnUpdateChapter);
    }
    public override void OnRemove(){
        EventManager.instance.RemoveEventListener<System.Action>(BookManager.instance,"UPDATE_CHAPTER",_OnUpdateChapter);
    }
    private void _OnUpdateActivityChapter(params object[] args)
    {
        SendNotification("BOOK_UPDATE");
    }
    /// <summary>
    /// A null chapter leaves the current chapter unchanged and sends nothing; otherwise the
    /// direction flag picks which notification is sent.
    /// </summary>
    public void GoToPage(Config.BookChapter chapter,bool isShowNext){
        if(chapter != null)
        {
            _currentChapter = chapter;
            if(isShowNext == true)
            {
                SendNotification("SHOW_NEXT_CHAPTER");
            }
            else
            {
                SendNotification("SHOW_PRE_CHAPTER");
            }
        }
    }
    /// <summary>
    /// Same null rule as above, but the new chapter travels as the notification body.
    /// </summary>
    public void GoToPage(Config.BookChapter chapter)
    {
        if(chapter != null)
        {
            _currentChapter = chapter;
            SendNotification("GOTO_APPOINT_CHAPTER",_currentChapter);
        }
    }

    /// <summary>
    /// Chains GetNextPage into GoToPage, so the current chapter advances only when BookManager
    /// returns a next chapter.
    /// </summary>
    public void PageNext(){
        Config.BookChapter nextChapter =GetNextPage();
        GoToPage(nextChapter,true);
    }
    /// <summary>
    /// Side effect: replaces the current chapter with BookManager's current one for the given type.
    /// </summary>
    public Config.BookChapter GetCurrentChapter(DotaType type)
    {
        _currentChapter = BookManager.instance.GetCurrentChapter(type);
        return _currentChapter;
    }
    public Config.BookChapter GetNextPage()
    {
        return BookManager.instance.GetNextPage(_currentChapter);
    }

    public void PagePre(){
        Config.BookChapter preChapter = GetPrePage();
        GoToPage(preChapter,false);
    }
    public Config.BookChapter GetPrePage()
    {
        return BookManager.instance.GetPrePage(_currentChapter);
    }

    /// <summary>
    /// With gotoCurrentChapter, the page follows the player's progress: a Normal page per 24
    /// entries of turn_data and an Elite page per 8, clamped to the last page of that type. For
    /// example, 50 Normal entries give 50/24 = 2, the third Normal page. Other types with series
    /// data keep the previous page, and without series data or the flag the first page of the type
    /// is used.
    /// </summary>
    public void GotoCopy(DotaType type , bool gotoCurrentChapter = false){
        if(gotoCurrentChapter)
        {
            var seriesData = BookManager.instance.GetSeriesData(type);
            if(seriesData != null)
            {
                int chapterCount = BookManager.instance.chapters.FindAll(c => c.type == type).Count;
                if(type == DotaType.Normal)
                {
                    _page =BookManager.instance.chapters.FindAll(c => c.type == type)[Mathf.Clamp(seriesData.turn_data.Count/24,0,chapterCount-1)] ;
                }
                else if(type == DotaType.Elite)
                {
                    _page =BookManager.instance.chapters.FindAll(c => c.type == type)[Mathf.Clamp(seriesData.turn_data.Count/8,0,chapterCount-1)] ;
                }
            }
            else
            {
                _page = BookManager.instance.chapters.Find (c => c.type == type);
            }
        }
        else
        {
            _page = BookManager.instance.chapters.Find (c => c.type == type);
        }
        SendNotification("SHOW_BATTLE_PANEL",type);
    }
    public void GotoCopy(DotaType type,Config.BookChapter chapter){
        // Picks the entry of the given type whose chapters list contains the chapter; page becomes
        // null if none matches.
        _page = BookManager.instance.chapters.Find (item => item.chapters.Contains (chapter) && item.type == type);
        SendNotification("BOOK_UPDATE");
    }
    /// <summary>
    /// BOOK_UPDATE is sent even when the chapter is null or has no turns and the page is left
    /// unchanged.
    /// </summary>
    public void GotoChapterFirstTurn(Config.BookChapter chapter)
    {
        if(chapter != null && chapter.turns.Count > 0)
        {
            _page = chapter.turns[0];
        }
        SendNotification("BOOK_UPDATE");
    }

    /// <summary>
    /// Unlike GotoChapterFirstTurn, nothing is sent when BookManager finds no current turn.
    /// </summary>
    public void GotoChapterCurrentTurn(Config.BookChapter chapter)
    {
        Config.BookTurn turn = BookManager.instance.GetChapterCurrentTurn(chapter);
        if(turn != null)
        {
            _page = turn;
            SendNotification("BOOK_UPDATE");
        }
    }

    /// <summary>
    /// The flags are stored on the proxy before GOTO_TURN is sent, so they are already set when its
    /// handlers run; the body is an object array of turn id and callback.
    /// </summary>
    public void GotoTurn(int turnId ,bool ifShowAgain = false ,bool ifShowLast = false, BattlePanel.IsShowAgain isShowAgainCallback = null)
    {
        isShowAgain = ifShowAgain;
        isShowLast = ifShowLast;
        SendNotification("GOTO_TURN",new object[]{turnId,isShowAgainCallback});
    }
    /// <summary>
    /// Looks the turn up twice and, as a side effect, makes its chapter the current chapter.
    /// </summary>
    public Config.BookTurn GetBookTurn(int id)
    {
        _currentChapter = BookManager.instance.GetBookTurn(id).chapter;
        return BookManager.instance.GetBookTurn(id);
    }
    public void GotoTurn(Config.BookTurn turn)
    {
        if(turn != null)
        {
            _page = turn;
            SendNotification("BOOK_UPDATE");
        }
    }

    #warning just for guide
    /// <summary>
    /// Sends protocol 27004 with no body; no reply listener is registered here.
    /// </summary>
    public void SendToGetToday()
    {
        ProtocolManager.Send(27004, null);
    }

    #region Update Chapter
    private void _OnUpdateChapter(){
        SendNotification("UPDATE_CHAPTER");
    }
    #endregion
}
