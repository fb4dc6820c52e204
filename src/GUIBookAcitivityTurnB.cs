/*
 * Fills the B side of an activity turn page and handles its fight button. SetTurn stores the page
 * as a BookTurn and refreshes the button by player level, the stamina cost, the challenge count, a
 * cooldown countdown and the reward icons. A fight click checks cooldown, the remaining tries and
 * stamina, and then opens the formation module with a mode chosen from the chapter's activity
 * type. The click listener is added on enable and removed in _Dispose. The countdown coroutine is
 * started by name so that StopCoroutine("TimeCount") can stop it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine.Managers;

/// <summary>
/// 活动副本关卡B面
/// </summary>
public class GUIBookAcitivityTurnB : MonoBehaviour
{
    const int INIT_LEVEL = 2;
    public UIButton btnFight;

    public UILabel txtPhyStrength;

    public Phalanx phalanx;

    private Config.BookTurn _turn;

    public UILabel txtTime;
    public UILabel txtChallengeCount;
    public UILabel txtLevelLimit;

    /// <summary>
    /// Activity progress for the current chapter, taken from BookManager and also read by the fight
    /// checks.
    /// </summary>
    public NetProtocol.Get_copy_active_dataDown down;

    int _initCount = 0;



    void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(btnFight).onClick += _OnClickFight;
    }

    void FightDelegate()
    {
    }

    void _OnClickFight(GameObject go)
    {
        // The checks run in order: cooldown, remaining tries, then stamina. Only a click that
        // passes the first two plays the OK sound.
        if (down.remain_time > 0)
        {
            Hint.Show(OTManager.Get("copy_turn_fight_cooldown"));
            return;
        }
        if (down.times >= (_turn.turn as ActivityTurn).maxTimes)
        {
            Hint.Show(OTManager.Get("copy_turn_fight_times_out"));
            return;
        }

        Audio.PlayClickOk();
        // With too little stamina, an alert offers the stamina exchange and the fight does not
        // start.
        if (PlayerManager.me.playerPhysicalStrength < _turn.turn.vit)
        {
            Pool.Get("GUI_Alert", Scene.Instance.uiLayer2D)
                .GetComponent<Alert>()
                .SetAlertInfo(
                OTManager.Get("copy_lack_of_physical_power_and_buy")
                , () =>
                {
                    PureMVC.Patterns.Facade.Instance.SendNotification("PHY_STRENGTH_EXCHANGE");
                });
            return;
        }

        byte selectMod = 0;
        // Caverns, Ragnarok, Curse, Galaxyroad and Valkyrie map to modes 4, 5, 7, 9 and 10. Any
        // other type gives 0, and the formation module is not opened.
        switch (_turn.chapter.chapter.activityType)
        {
            case ActivityType.Caverns:
                selectMod = 4;
                break;
            case ActivityType.Ragnarok:
                selectMod = 5;
                break;
            case ActivityType.Curse:
                selectMod = 7;
                break;
            case ActivityType.Galaxyroad:
                selectMod = 9;
                break;
            case ActivityType.Valkyrie:
                selectMod = 10;
                break;
            default:
                {
                    selectMod = 0;
                    break;
                }
        }

        if (selectMod > 0)
        {
            ModuleManager.instance.AddAdditionalModule(typeof(FormationModule), new MutualFormation()
            {
                type = selectMod,
                onConfirm = FightDelegate
            });
        }
    }

    public void SetTurn(Config.BookItem page)
    {
        _turn = page as Config.BookTurn;
        _Init();
    }


    /// <summary>
    /// 初始化方法
    /// </summary>
    void _Init()
    {
        

        // The button is enabled only at or above the turn's hero level limit.
        if (PlayerManager.me.playerLevel >= (_turn.turn as ActivityTurn).heroLevelLimit)
        {
            btnFight.isEnabled = true;
        }
        else
        {
            btnFight.isEnabled = false;
        }
        // Any running countdown is stopped before one may be started again, so at most one runs.
        StopCoroutine("TimeCount");
        int count = 0;
        if (_turn != null)
        {
            txtPhyStrength.text = OTManager.Get("copy_physical_power_costed", new string[] { "[72ff00]", _turn.turn.vit.ToString() });

            down = BookManager.instance.activityLevelData[_turn.chapter.id];
            if(down != null)
            {
                // Remaining over maximum tries: maxTimes 5 with 2 used shows "3/5".
                txtChallengeCount.text = ((_turn.turn as ActivityTurn).maxTimes - down.times).ToString() + "/" + (_turn.turn as ActivityTurn).maxTimes.ToString();

                // A countdown runs only while time remains and tries are left. Unity cannot start
                // a coroutine on an inactive object, hence the active checks.
                if (BookManager.instance.activityLevelData[_turn.chapter.id].remain_time > 0 && down.times < (_turn.turn as ActivityTurn).maxTimes)
                {
                    if (gameObject.activeSelf && transform.root.gameObject.activeSelf)
                    {
                        txtTime.gameObject.SetActive(true);
                        StartCoroutine("TimeCount");
                    }
                }
                else
                {
                    txtTime.text = string.Empty;
                }
            }
            else
            {
                // With no progress data, every try is shown as remaining and there is no timer.
                txtChallengeCount.text = (_turn.turn as ActivityTurn).maxTimes.ToString() + "/" + (_turn.turn as ActivityTurn).maxTimes.ToString();
                txtTime.text = string.Empty;
            }

            txtLevelLimit.text = OTManager.Get("copy_turn_level_limit", new string[] { (_turn.turn as ActivityTurn).heroLevelLimit.ToString() });

            // Rewards are capped at the phalanx capacity: 6 rewards with a maximum of 4 shows the
            // first 4.
            count = Mathf.Min(phalanx.maxItemCount, _turn.turn.itemRewards.Count);
            phalanx.Reset(1, count, phalanx.maxItemCount);
            for (int i = 0; i < count; i++)
            {
                phalanx.Get<ImageIcon>(i).UpdateContent(_turn.turn.itemRewards[i].itemId,0);
            }
        }
    }

    IEnumerator TimeCount()
    {
        while(true)
        {
            // Hiding the label elsewhere ends the countdown on its next pass.
            if (!txtTime.gameObject.activeSelf)
            {
                yield break;
            }

            // Counts down once per second on the shared data. At -1 the label is hidden until
            // another countdown starts.
            if (down.remain_time >= 0)
            {
                txtTime.text = TimeManager.instance.ChangeTime(down.remain_time);
                yield return new WaitForSeconds(1);
                down.remain_time--;
            }
            else
            {
                txtTime.gameObject.SetActive(false);
                yield break;
            }
        }
    }

    void OnDisable()
    {
        _Dispose();
    }
    void OnDestroy()
    {
        _Dispose();
    }
    void _Dispose()
    {
        // Matches the subscription in OnEnable, and also stops the countdown and resets the turn
        // state.
        Pool.GetComponent<UIEventListener>(btnFight).onClick -= _OnClickFight;
        _turn = null;
        _initCount = 0;
        StopCoroutine("TimeCount");
    }
}
