/*
 * Drives one row of the task list. UpdateTask fills the row from a server task record and its
 * template. A click on the button or background either claims a finished task or jumps to where
 * the task is done. A claim stores the row title and a reward list on TaskProxy and sends
 * GET_TASK. TaskProxy clears the name when the reply arrives, and until then the row starts no
 * second claim. The current record is kept in _achi, which the handlers and the IsShowAgain
 * callback read when they run.
 */
using System;
using System.Collections.Generic;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Patterns;
using UnityEngine;

public class Taskitems : MonoBehaviour
{
    #region 字段
    public UISprite bg;
    public UILabel achName;
    public UILabel content;
    public UILabel surplusSum;
    public UILabel state;
    public UISprite get;
    public UISprite goods;
    public UISprite bggood;
    public UISprite ston;
    public GameObject coin;
    public GameObject exp;
    public GameObject diamond;
    public GameObject list;
    public UILabel labelCoinNum;
    public UILabel labelDiamondNum;
    public UILabel labelAwardNum;
    public UILabel labelExpNum;
    public UILabel labelReadBtn;
    public UILabel btn;
    public UIButton btnRead;
    public UISprite imgItem;
    /// <summary>
    /// Starting position of the exp widget, recorded in Awake; each UpdateTask offsets from it, so
    /// repeated refreshes do not drift.
    /// </summary>
    private Vector3 pos;
    /// <summary>
    /// Record status codes: PROGRESS shows a not-finished hint, UNREAD allows a claim, and
    /// TaskPanel leaves out READ records.
    /// </summary>
    public const int STATUS_PROGRESS = 1;
    public const int STATUS_UNREAD = 2;
    public const int STATUS_READ = 3;
    /// <summary>
    /// Item id given to the experience entry in the reward list passed to AlertPanel.
    /// </summary>
    public const int EXP_ID = 83;
    #endregion

    #region 构造方法
    private void Awake()
    {
        Pool.GetComponent<UIEventListener>(btnRead).onClick += _OnClickRead;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onClick += _OnClickBg;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onPress += _OnPressBg;

        pos = exp.transform.localPosition;
    }
    #endregion

    void _OnUpdateTaskCompelent()
    {
    }

    public void OnClickRead()
    {
        _OnClickRead(gameObject);
    }

    private void _OnClickRead(GameObject go)
    {
        // Claim path. Experience goes in first, then goods only when both the goods id and the
        // count are positive; for example, award_exp 50, award_goods 77 and award_sum 100 give
        // [(83, 50), (77, 100)].
        if (_achi.status == STATUS_UNREAD)
        {
            if (proxy.name == string.Empty)
            {
                Tasklist task = TaskManager.instance.GetTaskEntity(_achi.id);
                List<KeyValuePair<int, int>> awardList = new List<KeyValuePair<int, int>>();
                if (task.award_exp > 0)
                    awardList.Add(new KeyValuePair<int, int>(EXP_ID, task.award_exp));//现在任务表中经验的类型都是写死的exp
                if (task.award_goods > 0 && task.award_sum > 0)
                    awardList.Add(new KeyValuePair<int, int>(task.award_goods, task.award_sum));
                // Both values must be set before GET_TASK is sent, because the reply handler reads
                // them to build the popup.
                proxy.name = achName.text;
                proxy.awardList = awardList;
                Facade.Instance.SendNotification(TaskNotes.GET_TASK, _achi.id);
            }
        }
        else
        {
            Tasklist task = TaskManager.instance.GetTaskEntity(_achi.id);

            //如果是打开界面后才能领取的
            if (task.unshow_type == 1)
            {
                object[] body; // 0=任务跳转类型， 1=跳转参数

                // Only tasks with unshow_type 1 jump. The two PVE kinds also carry an IsShowAgain
                // wrapping _isShow, which GotoCmd reads as element 2; other kinds send two
                // elements.
                if (task.goto_type[0] == (int)GotoCmd.Type.CommonPve || task.goto_type[0] == (int)GotoCmd.Type.ElitePve)
                    body = new object[] { task.goto_type, task.event_params, new BattlePanel.IsShowAgain(_isShow) };
                else
                    body = new object[] { task.goto_type, task.event_params };

                Facade.Instance.SendNotification(TaskNotes.TASK_GOTO, body);
                // isStart is set after the jump notification has been handled.
                proxy.isStart = task.type;
            }
        }
    }

    /// <summary>
    /// Returns true for every status except UNREAD.
    /// </summary>
    bool _isShow() 
    {
        JZLog.Log("tasks status============>" + _achi.status);
        return _achi.status != STATUS_UNREAD; 
    }

    /// <summary>
    /// An UNREAD record is claimed as if the button were clicked, and PROGRESS only shows a hint.
    /// Any other status does nothing, so a background click never jumps.
    /// </summary>
    private void _OnClickBg(GameObject go)
    {
        if (_achi.status == STATUS_UNREAD)
        {
            _OnClickRead(go);
        }
        else if (_achi.status == STATUS_PROGRESS)
        {
            Hint.Show(OTManager.Get("task_not_finish"));
        }
    }

    private void _OnPressBg(GameObject go, bool state)
    {
        // The row shrinks to 95% while pressed and returns to full size on release.
        if (state) transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
        else transform.localScale = Vector3.one;
    }

    NetProtocol.Update_achievementDown _achi;
    public void UpdateTask(NetProtocol.Update_achievementDown task)
    {
        // A row can be refreshed with another task, so both are shown again before the checks
        // below may hide them.
        btnRead.gameObject.SetActive(true);
        surplusSum.gameObject.SetActive(true);

        if (_achi != task)
            _achi = task;

        // With a null task, or one with no template, only _achi and the two visibility resets
        // above change.
        if (task != null)
        {
            // 任务 
            Tasklist item = TaskManager.instance.GetTaskEntity(task.id);
            if (item != null)
            {
                // 图标
                imgItem.spriteName = item.iocn.ToString();
                // 标题
                achName.text = item.name;
                // 文字描述
                content.text = item.desc;
                // Horizontal offset of the exp widget from pos.x: 50 plus the width of the shown
                // goods label, or 0 with no goods reward. For example, a coin label 40 wide puts
                // exp at pos.x + 90.
                float baseposition = 50;




                // 如果任务奖励有道具
                if (item.award_sum > 0)
                {
                    // 金币
                    if (item.award_goods == 77)
                    {
                        diamond.SetActive(false);
                        list.SetActive(false);
                        coin.SetActive(true);
                        labelCoinNum.text = "x" + item.award_sum.ToString();
                        baseposition += labelCoinNum.width;
                    }
                    // 钻石
                    else if (item.award_goods == 78)
                    {
                        coin.SetActive(false);
                        list.SetActive(false);
                        diamond.SetActive(true);
                        labelDiamondNum.text = "x" + item.award_sum.ToString();
                        baseposition += labelDiamondNum.width;
                    }
                    // 背包内道具
                    else
                    {
                        coin.SetActive(false);
                        diamond.SetActive(false);
                        list.SetActive(true);
                        // Goods with a part get a chip sprite plus the part marker; others show
                        // their plain icon on a BG01 background tinted by quality.
                        labelAwardNum.text = "x" + item.award_sum.ToString();
                        // 如果是背包物品
                        if (!string.IsNullOrEmpty(ItemManager.instance.GetGoodsEntity(item.award_goods).part))
                        {
                            UIUtil.SetChipSprite(goods, bggood, ItemManager.instance.GetGoodsEntity(item.award_goods).icon, ItemManager.instance.GetGoodsEntity(item.award_goods).quality);
                            ston.gameObject.SetActive(true);
                            ston.spriteName = ItemManager.instance.GetGoodsEntity(item.award_goods).part;
                        }
                        else
                        {
                            goods.spriteName = ItemManager.instance.GetGoodsEntity(item.award_goods).icon;
                            goods.type = UISprite.Type.Sliced;
                            bggood.spriteName = "BG01";
                            bggood.color = ItemManager.instance.GetEquipColor(ItemManager.instance.GetGoodsEntity(item.award_goods).quality);
                            ston.gameObject.SetActive(false);
                        }
                        baseposition += labelAwardNum.width;
                    }

                }
                else
                {
                    // 奖励没有道具
                    baseposition = 0;
                    coin.SetActive(false);
                    diamond.SetActive(false);
                    list.SetActive(false);
                }



                // 经验数量刷新
                if (item.award_exp > 0)
                {
                    exp.SetActive(true);
                    labelExpNum.text = "x" + item.award_exp.ToString();
                    exp.transform.localPosition = new Vector3(pos.x + baseposition, pos.y, 0);
                }
                else
                {
                    exp.SetActive(false);
                }

                // 完成状况
                state.gameObject.SetActive(false);
                get.gameObject.SetActive(false);

                // 如果是每日任务。增加描述
                if (item.event_value.Length > 1)
                {
                    // Templates with more than one event_value show the not_reach_time text
                    // instead of progress; an UNREAD one shows the get mark instead.
                    state.gameObject.SetActive(true);
                    state.text = OTManager.Get("not_reach_time");
                    surplusSum.gameObject.SetActive(false);
                    if (task.status == STATUS_UNREAD)
                    {
                        get.gameObject.SetActive(true);
                        state.gameObject.SetActive(false);
                    }

                }
                // 如果任务不是每日任务,增加进度提示 (任务id 150后是成就任务。长度不一样)
                else if (item.task_id <= 150)
                {
                    // Templates with task_id up to 150 measure progress by player level; later
                    // ones use the record's progress. For example, progress 3 with event_value[0]
                    // 10 shows "3/10".
                    surplusSum.text = string.Format("{0}/{1}", PlayerManager.me.playerLevel,item.event_value[0]);
                }
                else
                {
                    surplusSum.text = string.Format("{0}/{1}", task.progress, item.event_value[0]);
                }



                // Tasks with unshow_type 1 keep the button: it reads receive when UNREAD,
                // otherwise go to, and task 3200 replaces its progress text. Other tasks show the
                // button only when UNREAD.
                if (item.unshow_type == 1)
                {
                    if (task.status == STATUS_UNREAD)
                    {
                        labelReadBtn.text = OTManager.Get("recevice");
                        get.gameObject.SetActive(true);
                    }
                    else
                    {
                        if (item.task_id == 3200)
                        {
                            surplusSum.text = string.Format(OTManager.Get("not_buy"));
                        }
                        labelReadBtn.text = OTManager.Get("goto");
                    }
                }
                else
                {
                    if (task.status == STATUS_UNREAD)
                    {
                        get.gameObject.SetActive(true);
                        labelReadBtn.text = OTManager.Get("recevice");
                    }
                    else
                    {
                        btnRead.gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fetched from the facade on every read, so it follows whichever TaskProxy is registered at
    /// that time.
    /// </summary>
    public TaskProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy; }
    }

    void OnDestroy()
    {
        // Removes the handlers added in Awake.
        Pool.GetComponent<UIEventListener>(bg.gameObject).onClick -= _OnClickBg;
        Pool.GetComponent<UIEventListener>(bg.gameObject).onPress -= _OnPressBg;
        Pool.GetComponent<UIEventListener>(btnRead).onClick -= _OnClickRead;

        EventManager.RemoveListener<Action>(TaskManager.instance, "GET_TASK", _OnUpdateTaskCompelent);
    }
}
