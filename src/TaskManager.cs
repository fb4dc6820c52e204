/*
 * Singleton store of task and activity-point progress sent by the server. Init subscribes to
 * protocol 31001 and to protocol 31003. Each 31001 batch replaces or appends entries in updateTask
 * by id and then dispatches UPDATE_TASK. A 31003 reply with a zero error code replaces the summary
 * held in sums. Tasks are filtered by type through the task template, and the CanGoto overloads
 * check PvE prerequisites and level limits to decide whether a task's go-to target can be entered.
 */
using System;
using System.Collections.Generic;

using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;
using NetProtocol;

public class TaskManager
{
    //需要和协议的定义保持一致
    public const int ACTIVITY = 1;//活跃度
    public const int TASK = 2;//任务


    /// <summary>
    /// Status values compared with Update_achievementDown.status. FINISHED is the status that makes
    /// CanTaskOperate and CanActivityOperate return true.
    /// </summary>
    public const byte GOING = 1;
    public const byte FINISHED = 2;
    public const byte GOT = 3;

    public const int MAX_ACHIEVEMENT_COUNT = 100;

    public const string UPDATE_TASK = "UPDATE_TASK";
    public const string GET_TASK = "GET_TASK";


    public Dian_achievementDown sums = new Dian_achievementDown();

    private List<Update_achievementDown> _updateTask = new List<Update_achievementDown>();
    public List<Update_achievementDown> updateTask { get { return _updateTask; } }

    /// <summary>
    /// 实例
    /// </summary>
    private static TaskManager _instance = new TaskManager();
    public static TaskManager instance { get { return _instance; } }
    /// <summary>
    /// The constructor throws once an instance exists. The static field initializer runs it while
    /// _instance is still null, so that is the only construction that succeeds.
    /// </summary>
    public TaskManager()
    {
        if (_instance != null)
        {
            throw new UnityEngine.UnityException("Error: Please use instance to get AchievementManager.");
        }
    }
    public void Init()
    {
        InitTpl();
        //监听更新下发成就列表
        ProtocolManager.AddListener<PtAction<Update_achievementDown[]>>(31001, _OnUpdateTasks);
        ProtocolManager.AddListener(31003, _OnUpdateSumTasks);
    }

    public void InitTpl() {
    }

    private void _OnUpdateTasks(int errCode, Update_achievementDown[] down)
    {
        foreach (var item in down)
        {
            // An entry with the same id is removed and the new one appended, so ids stay unique
            // and an updated task moves to the end of the list.
            if (_updateTask.Exists(m => m.id == item.id))
            {
                _updateTask.RemoveAt(_updateTask.FindIndex(m => m.id == item.id));
                _updateTask.Add(item);
            }
            else
            {
                _updateTask.Add(item);
            }
        }
        EventManager.Dispatch(this, UPDATE_TASK);
    }
    //是否可完成状态
    public bool CanTaskOperate()
    {
        return GetTaskByType(TASK).Exists(item=> item.status == FINISHED);
    }

    //是否可完成状态
    public bool CanActivityOperate() { 
        return GetTaskByType(ACTIVITY).Exists(item => item.status == FINISHED);
    }

    /// <param name="type">1:活跃度 2:成就</param>
    public List<Update_achievementDown> GetTaskByType(int type)
    {
        // A task is kept when the template has a row with its id and the requested type. A task
        // with no template row appears under no type.
        return _updateTask.FindAll(item =>
        {
            return System.Array.Exists(TPLManager.instance.taskTplItems, task => task.task_id == item.id && task.type == type);
        });
    }
    public Tasklist GetTaskEntity(int id) {
        return Array.Find(TPLManager.instance.taskTplItems, e => e.task_id == id);
    }

    /// <summary>
    /// 汇总任务数据
    /// </summary>
    /// <param name="args"></param>
    private void _OnUpdateSumTasks(params object[] args)
    {
        // args[0] is the error code and args[1] the summary body. On a non-zero code, sums keeps
        // its previous value.
        if ((int)args[0] == 0)
        {
            sums = args[1] as Dian_achievementDown;
        }
    }

    public bool CanGoto(Update_achievementDown down) {
        return CanGoto(down.id);
    }

    //id 是任务的id
    public bool CanGoto(int id)
    {
        var entity = GetTaskEntity(id);
        // Only the first goto_type entry is used. The task's event_params string is passed on as
        // the turn id.
        return CanGoto((GotoCmd.Type)entity.goto_type[0], entity.event_params);
    }

    /// <summary>
    /// Only CommonPve and ElitePve are checked. Every other type returns true, as does a CommonPve
    /// whose turn is not found.
    /// </summary>
    public bool CanGoto(GotoCmd.Type type, string param) {
        if (type == GotoCmd.Type.CommonPve)
        {
            //前置需是否满足
            var turn = BookManager.instance.GetBookTurn(int.Parse(param));
            if (turn != null)
            {
                // A found CommonPve turn needs its previous turn passed and a player level at
                // least the chapter's levelLimit. For example, limit 20 at level 19 returns false.
                if (BookManager.instance.IsPreTurnPassed(turn))
                {
                    if (PlayerManager.me.playerLevel < turn.chapter.chapter.levelLimit)
                    {
                        return false;
                    }
                }
                else {
                    return false;         
                }
            }
        }

        if (type == GotoCmd.Type.ElitePve)
        {
            //前置需是否满足
            var turn = BookManager.instance.GetBookTurn(int.Parse(param));
            if (turn != null)
            {
                // ElitePve needs its normal chapter and its previous turn passed, plus the level
                // limit.
                if (BookManager.instance.IsRelatedNormalChapterPassed(turn.chapter) && BookManager.instance.IsPreTurnPassed(turn))
                {
                    if (PlayerManager.me.playerLevel < turn.chapter.chapter.levelLimit)
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else {
                // When the elite turn is not found, the check uses the first elite chapter
                // instead. The player must meet its level limit, and the last turn of the first
                // normal chapter must have at least one star.
                var eliteChapter = BookManager.instance.GetChapter(DotaType.Elite,0);
                var normalChapter = BookManager.instance.GetChapter(DotaType.Normal, 0);
                if (eliteChapter.chapter.levelLimit > PlayerManager.me.playerLevel)
                {
                    return false;
                }
                else
                {
                    var lastTurn = BookManager.instance.GetTurnData(normalChapter.turns[normalChapter.turns.Count - 1]);
                    if (lastTurn == null || lastTurn.star <= 0)
                    {
                        return false;
                    }
                }
            }
        }
        return true;
    }
}
