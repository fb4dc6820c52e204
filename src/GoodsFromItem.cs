/*
 * One row in a goods source list, standing for a dungeon turn that drops the goods. UpdateItem
 * looks up the turn, writes its chapter number, mode and name, and decides from chapter and turn
 * progress and the player's level whether the turn is open, keeping the result in isOk. A click on
 * the row then either opens that turn in the book module or shows a not-open hint.
 */
using UnityEngine;
using JZWLEngine;
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using Config;

public class GoodsFromItem : MonoBehaviour
{
    public UILabel desc;
    public UISprite imgItem;
    public UILabel name;
    public UILabel sum;
    public UISprite bg;
    private BookTurn bt;
    private string _lezalnoVelpen;
    private string _notOpen;
    private string _normal;
    private string _elite;
    private bool isOk;
    // Use this for initialization
    void Awake()
    {
        _lezalnoVelpen = OTManager.Get("Hero_level_not_open");
        _notOpen = OTManager.Get("Hero_not_open");
        _normal = OTManager.Get("Hero_normal");
        _elite = OTManager.Get("Hero_elite");

        Pool.GetComponent<UIEventListener>(bg).onClick += _OnBtnGotobornClick;
	}

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(bg).onClick -= _OnBtnGotobornClick;
    }

    private void _OnBtnGotobornClick(GameObject go)
    {
        if (isOk)
        {
            // The level limit is tested again when the row is clicked, with its own hint naming
            // the required level.
            if (PlayerManager.me.playerLevel < bt.chapter.chapter.levelLimit)
            {
                Hint.Show(OTManager.Get("copy_open_limit", bt.chapter.chapter.levelLimit.ToString()));
                return;
            }

            BookModule.EnterIn(true);
            // The notification carries the turn id and a null second element.
            Facade.Instance.SendNotification("GOTO_TURN_CONTENT", new object[] { bt.id, null });
            Audio.PlayClickOk();
        }
        else
        {
            Hint.Show(_lezalnoVelpen);
        }
    }

    public void UpdateItem(int p)
    {
        bt = BookManager.instance.GetBookTurn(p);
        // An unknown id leaves the labels and isOk from the previous call.
        if (bt!=null)
        {
            // The chapter number is the 1-based position of the turn's chapter in BookManager's
            // list; a chapter that is not found gives 0.
            desc.text = OTManager.Get("Hero_goods_des", (1 + BookManager.instance.chapter.FindIndex(e=>e.id == bt.chapter.id)).ToString(),
                bt.type == DotaType.Normal ? _normal : _elite);
            name.text = bt.turn.sname;


            if (bt.type == DotaType.Elite)
            {
                if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsLastTurnPassed(bt) && BookManager.instance.IsRelatedNormalChapterPassed(bt.chapter) && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
                {
                    NetProtocol.Turn_data data = BookManager.instance.GetTurnData(bt);

                    // Runs left today, capped at maxTimes; with no turn data all runs are left.
                    // Example: maxTimes 3 and 1 wipe today give 2, while zero or less uses the
                    // other text with 0.
                    int timesLeft = data == null ? bt.turn.maxTimes : Mathf.Min(bt.turn.maxTimes - data.wipe_times_today, bt.turn.maxTimes);

                    if (timesLeft > 0)
                    {
                        sum.text = OTManager.Get("has_item_count_des_common", timesLeft.ToString(), bt.turn.maxTimes.ToString());
                    }
                    else
                    {
                        sum.text = OTManager.Get("has_item_count_des", "0", bt.turn.maxTimes.ToString());
                    }
                    // The row stays clickable even when no runs are left.
                    isOk = true;
                    return;
                }
                sum.text = _notOpen;
                isOk = false;
            }
            else
            {
                // Normal turns need the previous chapter and turn passed plus the level limit, and
                // they show no count.
                if (BookManager.instance.IsPreChapterPassed(bt.chapter) && BookManager.instance.IsPreTurnPassed(bt) && PlayerManager.me.playerLevel >= bt.chapter.chapter.levelLimit)
                {
                    sum.text = string.Empty;
                    isOk = true;
                    return;
                }
                sum.text = _notOpen;
                isOk = false;
            }
        }
    }
}
