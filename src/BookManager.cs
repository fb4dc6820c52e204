/*
 * Keeps the player's dungeon book: a fixed tree of chapter groups, chapters and turns built from
 * the TURN resource, plus per-series progress that server messages fill in. Init builds the tree
 * through InitTpl, gives each turn a numeric id from BuildID, and registers the protocol, player
 * and template listeners. Progress lives in _seriesData as Turn_data records keyed by those ids.
 * The query methods match turns to records by id and treat a star count above zero as passed.
 * Changes are announced through the UPDATE_CHAPTER, UPDATE_ACTIVITY_TIME_DATA and
 * BOOK_ACTIVITY_UPDATE events.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;
using Config;
using PureMVC.Interfaces;

public class BookManager
{
    public const string UPDATE_CHAPTER = "UPDATE_CHAPTER";
    public const string EVNET_UPDATE_ACTIVITY_TIME_DATA = "UPDATE_ACTIVITY_TIME_DATA";
    /// <summary>
    /// _chapters holds one group per series type, _chapter every chapter and _turns every turn,
    /// both flat and in build order; the index-based queries below depend on that order.
    /// </summary>
    private List<BookChapters> _chapters;
    private List<BookChapter> _chapter;
    private List<BookTurn> _turns;
    private List<BookItem> _pages = new List<BookItem>();
    private List<SeriesData> _seriesData = new List<SeriesData>();
    private List<TurnChapters> _all_chapters;
    public const string RAGNAROK_ICON = "gods dusk";
    public const string CURSE_ICON = "cursed town";
    public const string CAVERNS_ICON = "caverns of time";
    public const string GALAXYROAD_ICON = "the milky way";
    public const string VALKYRIE_ICON = "girls fighting";
    public byte type;
    public int left_wipe_times;
    public Turn_data[] turn_data;
    public int progressdungeonId;
    /// <summary>
    /// The day number from message 27004, cast to Week; it stays 0 until that message arrives.
    /// </summary>
    private int _today;
    public Dictionary<ActivityType, string> activityLevelNameDic;
    /// <summary>
    /// The latest activity dungeon data, keyed by type_id; each message replaces the whole entry.
    /// </summary>
    public Dictionary<int, Get_copy_active_dataDown> activityLevelData;
    public EliteBreakTplItem[] eliteBreakItems;
    /// <summary>
    /// Diamond cost per break count, filled on demand by GetEliteBreakDiamond and emptied whenever
    /// the template reloads.
    /// </summary>
    public Dictionary<int, int> eliteBreakDic;
    private AllTurnChapters _allTurnChapters;
    /// <summary>
    /// Set when an update brings a turn with no record yet: type 1 writes IsPassNormalId and any
    /// other type writes IsPassEliteId.
    /// </summary>
    public int IsPassEliteId;
    public int IsPassNormalId;


    #region public
    public void Init()
    {
        activityLevelNameDic = new Dictionary<ActivityType, string>();
        activityLevelNameDic.Add(ActivityType.Caverns, CAVERNS_ICON);
        activityLevelNameDic.Add(ActivityType.Curse, CURSE_ICON);
        activityLevelNameDic.Add(ActivityType.Ragnarok, RAGNAROK_ICON);
        activityLevelNameDic.Add(ActivityType.Galaxyroad, GALAXYROAD_ICON);
        activityLevelNameDic.Add(ActivityType.Valkyrie, VALKYRIE_ICON);
        activityLevelData = new Dictionary<int, Get_copy_active_dataDown>();
        // The tree is built before the listeners are added, because the 27004 handler re-sorts
        // _chapters and _chapter.
        InitTpl();

        ProtocolManager.AddListener<PtAction<Get_copy_dataDown>>(12900,
            _OnGetChaptersComplete);
        ProtocolManager.AddListener<PtAction<Update_copy_dataDown>>(12901,
            _OnUpdateChapterComplete);
        EventManager.AddListener<Action>(PlayerManager.instance, "UPDATE_PLAYER", _OnPlayerInfoUpdate, false, false);
        ProtocolManager.AddListener<PtAction<Get_copy_active_dayDown>>(27004, _OnActivityDayDown);
        ProtocolManager.AddListener<PtAction<Get_copy_active_dataDown>>(27000, _OnActivityLevelDown);
        ProtocolManager.AddListener<PtAction<Update_copy_active_dataDown>>(27001, _OnActivityLevelUpdate);

        // Registers a template-reload hook so the elite break cache is reset and refilled from the
        // new template.
        TPLManager.instance.AddAfterTplUpdate(TPLManager.instance.eliteBreakTplItems.GetType().ToString(), UpdateEliteBreakTpl);
    }

    /// <summary>
    /// Rebuilds all three lists from scratch, so new BookChapter and BookTurn objects replace any
    /// built by an earlier call.
    /// </summary>
    public void InitTpl()
    {
        UpdateEliteBreakTpl();

        _allTurnChapters = Resourcer.Get<AllTurnChapters>("TURN", "AllTurnChapters");
        _all_chapters = _allTurnChapters.allChapters;

        _chapters = new List<BookChapters>();
        _chapter = new List<BookChapter>();
        _turns = new List<BookTurn>();
        _all_chapters.ForEach(cs =>
        {
            BookChapters bcs = null;
            List<BookItem> list = new List<BookItem>();
            bcs = new BookChapters
            {
                type = cs.type
            };
            _chapters.Add(bcs);
            for (int chapterOrder = 0; chapterOrder < cs.chapters.Count; chapterOrder++)
            {
                TurnChapter tc = cs.chapters[chapterOrder];
                BookChapter chapter = new BookChapter
                {
                    id = chapterOrder + 1,
                    chapter = tc,
                    type = cs.type
                };
                bcs.chapters.Add(chapter);
                _chapter.Add(chapter);
                for (int turnOrder = 0; turnOrder < tc.turns.Count; turnOrder++)
                {
                    BookTurn bt = new BookTurn
                    {
                        id = BuildID((int)cs.type, chapterOrder, turnOrder),
                        turn = tc.turns[turnOrder],
                        chapter = chapter,
                        type = cs.type
                    };
                    chapter.turns.Add(bt);
                    _turns.Add(bt);
                    list.Add(bt);
                }
            }
        });
        // Moves the activity chapters open on the stored day to the front.
        _SortActivityBook((Week)_today);
    }

    /// <summary>
    /// Only empties the cache; costs are read again from the template when they are asked for.
    /// </summary>
    private void UpdateEliteBreakTpl()
    {
        eliteBreakDic = new Dictionary<int, int>();
    }

    /// <summary>
    /// Returns the first turn with no record or zero stars. If every turn has stars it returns the
    /// last turn, and null for an empty chapter. The series data must already be loaded.
    /// </summary>
    public BookTurn GetChapterCurrentTurn(BookChapter chapter)
    {
        SeriesData seriesData = BookManager.instance.GetSeriesData(chapter.type);
        foreach (BookTurn turn in chapter.turns)
        {
            BookTurn bt = turn;
            var match = seriesData.turn_data.Find(t => bt.id == t.turn_id );
            if (match == null || match.star <= 0)
            {
                return bt;
            }
        }
        return chapter.turns.Count > 0 ? chapter.turns[chapter.turns.Count - 1] : null;
    }

    /// <summary>
    /// Gives the position among chapters of the same type whose id matches, or -1 if there is none.
    /// </summary>
    public int GetChapterIndex(BookChapter c)
    {
        return _chapter.FindAll(item => item.type == c.type).FindIndex(item => item.id == c.id);
    }

    /// <summary>
    /// Scans the series records in order and returns the index of the first record that is null or
    /// has no stars; otherwise it returns the chapter's last turn index, or -1 for an empty
    /// chapter.
    /// </summary>
    public int GetChapterCurrentTurnIndex(BookChapter chapter)
    {
        SeriesData seriesData = BookManager.instance.GetSeriesData(chapter.type);
        for (int i = 0; i < seriesData.turn_data.Count; i ++)
        {
            if (seriesData.turn_data[i] == null || seriesData.turn_data[i].star <= 0)
            {
                return i;
            }
        }
        return chapter.turns.Count > 0 ? chapter.turns.Count - 1 : -1;
    }

    /// <summary>
    /// Returns false when the series is unknown or has no records yet.
    /// </summary>
    public bool IsTurnPassed(BookTurn bt)
    {
        SeriesData seriesData = BookManager.instance.GetSeriesData(bt.type);
        if (seriesData != null && seriesData.turn_data.Count > 0)
        {
            var match = seriesData.turn_data.Find(t => t.turn_id == bt.id);
            return match != null && match.star > 0;
        }
        return false;
    }

    /// <summary>
    /// Elite turns are offset by the normal turn count, as the index is taken from the flat turn
    /// list; at or below the offset the answer is true, under it false.
    /// </summary>
    public bool IsPreTurnPassed(BookTurn bt)
    {
        // Works on positions in the flat turn list. A normal turn at 0 counts as unlocked, and a
        // later one needs the turn before it to have stars. For elite turns, N is the number of
        // normal turns: with N = 10, the turn at index 10 returns true and the one at 12 checks
        // index 11. A turn not found in the list returns false.
        int index = BookManager.instance.turns.IndexOf(bt);
        
        if (bt.type == DotaType.Elite)
        {           
            if (index - BookManager.instance.turns.FindAll(item => item.type == DotaType.Normal).Count > 0)//如果当前位置的上一个为普通章节最后一个或更后的节，则拿上一节的节判断
            {
                return IsTurnPassed(BookManager.instance.turns[index - 1]);
            }
            else if (index - BookManager.instance.turns.FindAll(item => item.type == DotaType.Normal).Count > -1) //如果当前位置的上一个或更前的节为普通章节最后一个节，则判断普通章节为最后一个节是否通过
            {
                return true;
            }
        }
        else
        {
            if (index > 0)
            {
                return IsTurnPassed(BookManager.instance.turns[index - 1]);
            }
            else if (index > -1)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsLastTurnPassed(BookTurn bt)//当前节的上一节是否通过
    {
        // Uses the position inside the turn's own chapter, so the first turn of every chapter
        // counts as unlocked.
        int index = bt.chapter.turns.IndexOf(bt);      

        if (index <= 0) return true;

        Turn_data td = BookManager.instance.GetTurnData(bt.chapter.turns[index - 1]);
        return td != null && td.star > 0;
    }

    //指定精英是否对应普通章节是否通过
    public bool IsRelatedNormalChapterPassed(BookChapter bc)
    {
        int eliteIndex = GetChapterIndex(bc);
        return IsRelatedNormalChapterPassed(eliteIndex);
    }

    //指定精英章节下标对应普通章节是否已经通过
    public bool IsRelatedNormalChapterPassed(int eliteIndex)
    {
        // Pairs the elite chapter index with the normal chapter at the same position; that chapter
        // counts as passed when its last turn has stars. An index past the normal chapter count
        // throws from the list indexer.
        BookChapter nc = _chapter.FindAll(item => item.type == DotaType.Normal)[eliteIndex];
        Turn_data td = GetTurnData(nc.turns[nc.turns.Count - 1]);
        return td != null && td.star > 0;
    }

    public BookChapter GetChapter(DotaType type, int index)
    {
        // The index is the position among chapters of that type, which is one less than the
        // chapter id.
        List<BookChapter> lbc = chapter.FindAll(cs => cs.type == type);
        return lbc[index];
    }

    /// <summary>
    /// The template must hold an item whose break_num equals time; once found, its diamond value is
    /// cached for later calls.
    /// </summary>
    public int GetEliteBreakDiamond(int time)
    {
        if (!eliteBreakDic.ContainsKey(time))
        {
            eliteBreakDic.Add(time, System.Array.Find(TPLManager.instance.eliteBreakTplItems, item => item.break_num == time).diamond);
        }

        return eliteBreakDic[time];
    }

    #endregion


    #region private

    /// <summary>
    /// Copies the update into the Get_copy_active_dataDown shape so both activity messages share
    /// one dictionary; unlike the full-data handler, it dispatches no event.
    /// </summary>
    private void _OnActivityLevelUpdate(int errCode, Update_copy_active_dataDown down = null)
    {
        if (errCode == 0)
        {
            Get_copy_active_dataDown downData = new Get_copy_active_dataDown();
            downData.type_id = down.type_id;
            downData.remain_time = down.remain_time;
            downData.times = down.times;
            if (!activityLevelData.ContainsKey(down.type_id))
            {
                activityLevelData.Add(downData.type_id, downData);
            }
            else
            {
                activityLevelData[downData.type_id] = downData;
            }
        }
        else
        {
            JZLog.Log("获取" + errCode);
        }
    }

    private void _OnActivityLevelDown(int errCode, Get_copy_active_dataDown down = null)
    {
        if (errCode == 0)
        {
            if (!activityLevelData.ContainsKey(down.type_id))
            {
                activityLevelData.Add(down.type_id, down);
            }
            else
            {
                activityLevelData[down.type_id] = down;
            }
            EventManager.Dispatch(instance, "UPDATE_ACTIVITY_TIME_DATA");
        }
        else
        {
            JZLog.Log("获取" + errCode);
        }
    }

    private void _OnActivityDayDown(int errCode, Get_copy_active_dayDown down = null)
    {
        if (errCode == 0)
        {
            // The day is stored so that a later InitTpl call sorts for the same day.
            _today = down.day;
            _SortActivityBook((Week)_today, true);
        }
    }

    /// <summary>
    /// The comparer only separates chapters open on the given day from the rest. The result is
    /// written back in pages of six, so activity chapter i goes to group i / 6, slot i % 6; for
    /// example, i = 7 lands in group 1, slot 1. Each activity group must hold six chapters.
    /// </summary>
    public void _SortActivityBook(Week week, bool isUpdateActivityBook = false)
    {
        List<BookChapters> lbc = _chapters.FindAll(cs => cs.type == DotaType.Activity);
        List<BookChapter> activityChapters = _chapter.FindAll(c => c.type == DotaType.Activity);
        activityChapters.Sort((l, r) =>
        {
            bool lRightDay = l.chapter.openDay.Contains(week);
            bool rRightDay = r.chapter.openDay.Contains(week);
            if (lRightDay && !rRightDay) return -1;
            if (!lRightDay && rRightDay) return 1;
            return 0;
        });
        for (int i = 0; i < activityChapters.Count; i++)
        {
            lbc[i / 6].chapters[i % 6] = activityChapters[i];
        }
        if(isUpdateActivityBook)
            EventManager.Dispatch(instance, "BOOK_ACTIVITY_UPDATE");
    }

    public static int BuildID(int type, int seriesOrder, int turnOrder)
    {
        // Type, chapter and turn each take their own decimal field, so ids stay unique while
        // chapters have fewer than 1000 turns.
        return _UpToNearMax(type) * 1000000 + (seriesOrder + 1) * 1000 + turnOrder + 1;
    }

    /// <summary>
    /// Scales n by tens while the next step stays below max; for example, 2 gives 200 and 12 gives
    /// 120.
    /// </summary>
    private static int _UpToNearMax(int n, int max = 1000)
    {
        int p = n;
        while (p * 10 < max)
        {
            p *= 10;
        }

        return p;
    }

    private void _OnUpdateChapterComplete(int errCode, Update_copy_dataDown down = null)
    {
        // Needs the series to exist already, which a 12900 message for that type provides.
        SeriesData seriesData = _seriesData.Find(s => s.type == down.type);

        Turn_data td = seriesData.turn_data.Find(t => t.turn_id == down.turn_id);
        if (td == null)
        {
            td = new Turn_data();
            seriesData.turn_data.Add(td);
            if (down.type == 1)
            {
                BookManager.instance.IsPassNormalId = down.turn_id;
            }
            else
            {
                BookManager.instance.IsPassEliteId = down.turn_id;
            }
        }        
        // The fields are overwritten for both new and existing records, so a replay keeps the
        // server's latest star count.
        td.turn_id = down.turn_id;
        td.star = down.star;
        td.wipe_times_today = down.wipe_times_today;
        td.break_times_today = down.break_times_today;
        EventManager.Dispatch(instance, UPDATE_CHAPTER);
    }

    private void _OnGetChaptersComplete(int errCode, Get_copy_dataDown down = null)
    {
        if (errCode == 0)
        {
            if (_seriesData.Exists(item => item.type == down.type))
            {
                SeriesData sd = _seriesData.Find(item => item.type == down.type);
                sd.left_wipe_times = down.left_wipe_times;
                // The record list is replaced with a copy, so edits later made by
                // _OnUpdateChapterComplete leave the protocol array alone.
                sd.turn_data = new List<Turn_data>(down.turn_data);
            }
            else
            {
                _seriesData.Add(new SeriesData
                {
                    type = down.type,
                    left_wipe_times = down.left_wipe_times,
                    turn_data = new List<Turn_data>(down.turn_data)
                });
            }
            // Every series gets the incoming left_wipe_times, so the wipe count is effectively
            // shared across series.
            _seriesData.ForEach((item) =>
            {
                item.left_wipe_times = down.left_wipe_times;
            });

            EventManager.Dispatch(instance, BookManager.UPDATE_CHAPTER);
        }
        else
        {
            JZLog.Log("Error: Get BattleMap Information Error.");
        }
    }

    public BookChapter GetNextPage(BookChapter page)
    {
        // Steps through the chapter's own series group by list position and returns null past the
        // last chapter.
        int curIndex = _chapters.Find(item => item.type == page.type).chapters.FindIndex(item => item.id == page.id);
        int nextIndex = curIndex + 1;
        if (nextIndex < _chapters.Find(item => item.type == page.type).chapters.Count)
        {
            return _chapters.Find(item => item.type == page.type).chapters[nextIndex];
        }
        else return null;
    }

    public BookChapter GetPrePage(BookChapter page)
    {
        // Returns null before the first chapter of the series.
        int curIndex = _chapters.Find(item => item.type == page.type).chapters.FindIndex(item => item.id == page.id);
        int nextIndex = curIndex - 1;
        if (nextIndex < 0)
        {
            return null;
        }
        else return _chapters.Find(item => item.type == page.type).chapters[nextIndex];
    }
    #endregion

    #region 基础数据

    public List<SeriesData> seriesData
    {
        get { return _seriesData; }
    }

    public SeriesData GetSeriesData(DotaType type)
    {
        // The cast is needed because SeriesData.type holds the server's byte value of DotaType.
        return _seriesData.Find(s => s.type == (byte)type);
    }

    public Turn_data GetTurnData(BookTurn turn)
    {
        SeriesData SeriesData = GetSeriesData(turn.type);
        if (SeriesData != null)
        {
            return SeriesData.turn_data.Find(t => t.turn_id == turn.id);
        }
        return null;
    }

    public Turn_data GetTurnData(DotaType type, int id)
    {
        SeriesData SeriesData = GetSeriesData(type);
        if (SeriesData != null)
        {
            return SeriesData.turn_data.Find(t => t.turn_id == id);
        }
        return null;
    }

    public BookTurn GetBookTurn(int id)
    {
        // A linear search on BuildID ids; it returns null when no turn matches.
        return _turns.Find(t => t.id == id);
    }

    public BookChapter FindChapter(DotaType type, int id)
    {
        return instance.chapter.Find(c => c.type == type && c.id == id);
    }

    public bool IsPreChapterPassed(BookChapter chapter)//判断上一个章节是否全部通关
    {
        // Mirrors IsPreTurnPassed at chapter level, where N is the number of normal chapters in
        // all_chapters; the first elite chapter is always unlocked and the first normal chapter is
        // always open.
        int index = BookManager.instance.chapter.IndexOf(chapter);
        if (chapter.type == DotaType.Elite)
        {
            if (index - BookManager.instance.all_chapters.Find(item => item.type == DotaType.Normal).chapters.Count > 0)//如果当前位置的上一个为普通章节最后一个或更后的节，则拿上一节的节判断
            {
                return IsChapterPassed(BookManager.instance.chapter[index - 1]);
            }
            else if (index - BookManager.instance.all_chapters.Find(item => item.type == DotaType.Normal).chapters.Count > -1) //如果当前位置的上一个或更前的节为普通章节最后一个节，则判断普通章节为最后一个节是否通过
            {
                return true;
            }
        }
        else
        {
            if (index > 0)
            {
                return IsChapterPassed(BookManager.instance.chapter[index - 1]);
            }
            else if (index > -1)
            {
                return true;
            }
        }

        return false;
    }

    public bool IsChapterPassed(BookChapter chapter)
    {
        SeriesData seriesData = BookManager.instance.GetSeriesData(chapter.type);
        if (seriesData != null && seriesData.turn_data.Count > 0)
        {
            // A chapter is passed when its last turn has stars; an empty chapter throws here.
            var match = seriesData.turn_data.Find(t => (t.turn_id == chapter.turns[chapter.turns.Count - 1].id));
            return match != null && match.star > 0;
        }
        return false;
    }

    public bool IsChapterPassed(DotaType type, int id)
    {
        BookChapter chapter = instance.FindChapter(type, id);
        // Returns false when no chapter matches the type and id.
        return chapter != null && IsChapterPassed(chapter);
    }

    public bool IsChapterFirstTurnPassed(BookChapter chapter)
    {
        SeriesData seriesData = BookManager.instance.GetSeriesData(chapter.type);
        if (seriesData != null)
        {
            // Checks only the chapter's first turn; an empty chapter throws.
            var match = seriesData.turn_data.Find(t => t.turn_id == chapter.turns[0].id);
            return match != null && match.star > 0;
        }
        return false;

    }
    #endregion

    /// <summary>
    /// Forwards player updates as the PureMVC BOOK_UPDATE notification.
    /// </summary>
    private void _OnPlayerInfoUpdate()
    {
        IFacade facade = Facade.Instance;
        facade.SendNotification("BOOK_UPDATE");
    }
    #region 属性
    public List<BookChapters> chapters
    {
        get { return _chapters; }
    }
    public List<BookChapter> chapter
    {
        get { return _chapter; }
    }
    public List<BookTurn> turns
    {
        get { return _turns; }
    }
    public List<TurnChapters> all_chapters
    {
        get { return _all_chapters; }
    }
    public List<BookItem> pages
    {
        get { return _pages; }
    }
    public int today
    {
        get { return _today; }
    }
    #endregion
    #region 单件
    public BookManager()
    {
        // The static field initializer creates the only allowed instance; any later construction
        // throws.
        if (_instance != null)
        {
            throw new UnityException("Error: Please use instance to get BattleMapManager.");
        }
    }
    private static BookManager _instance = new BookManager();
    public static BookManager instance
    {
        get { return _instance; }
    }
    #endregion

    /// <summary>
    /// Adds up the chapter turn counts until the total passes the number of progress records, or
    /// the last chapter is reached, and picks that chapter. Example: with chapters of 5, 5 and 5
    /// turns and 7 records, the total reaches 10 at the second chapter, so that one is picked. A
    /// normal chapter above the player's level falls back to the one before it. An elite chapter
    /// also needs its paired normal chapter passed. With no series data, the first chapter of the
    /// type is returned.
    /// </summary>
    public BookChapter GetCurrentChapter(DotaType type)
    {
        SeriesData seriesData = BookManager.instance.GetSeriesData(type);
        if (seriesData != null)
        {
            int _turnCount = 0;
            List<BookChapter> cl_chapter = _chapter.FindAll(item => item.type == type);
            if (type == DotaType.Normal)
            {
                for (int i = 0; i < cl_chapter.Count; i ++)
                {
                    _turnCount += cl_chapter[i].turns.Count;
                    if (_turnCount > seriesData.turn_data.Count || i == cl_chapter.Count - 1)
                    {
                        if (cl_chapter[i].chapter.levelLimit > PlayerManager.me.playerLevel)
                        {
                            return cl_chapter[i - 1];
                        }
                        else return cl_chapter[i];
                    }
                }
            }
            else if (type == DotaType.Elite)
            {
                for (int i = 0; i < cl_chapter.Count; i ++)
                {
                    _turnCount += cl_chapter[i].turns.Count;
                    if (_turnCount> seriesData.turn_data.Count || i == cl_chapter.Count - 1)
                    {
                        if (cl_chapter[i].chapter.levelLimit <= PlayerManager.me.playerLevel && IsRelatedNormalChapterPassed(cl_chapter[i]))
                        {
                            return cl_chapter[i];
                        }
                        else return cl_chapter[i - 1];
                    }
                }
            }
            
        }
        return _chapter.FindAll(item => item.type == type)[0];
    }
}

/// <summary>
/// Progress for one series: type holds the DotaType byte, and turn_data holds one record per
/// reached turn.
/// </summary>
public class SeriesData
{
    public byte type;
    public int left_wipe_times;
    public List<Turn_data> turn_data;
}

public class ActivityData
{
    public byte type;
    public int left_time;
    public int max_time;
}
