/*
 * Opens and closes the lottery panels in response to notifications, keeping at most one instance
 * each of the main, result and soul box panels. Show cases take a panel from the pool only when
 * its field is null. Hide cases close or recycle the panel and clear the field.
 * BUY_LOTTERY_GOODS_AGAIN recycles the result panel and re-sends the id as BUY_LOTTERY_GOODS,
 * which LotteryCmd turns into a purchase request.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections.Generic;
using UnityEngine;

public class LotteryMediator : Mediator
{
    /// <summary>
    /// The new modifier hides the base Mediator's Name member.
    /// </summary>
    public static new string Name = "LotteryMediator";
    LotteryPanel _UI;
    LotteryGoodsPanel _UILotteryGoods;
    SoulBoxPanel _UISoulBox;
  
    public LotteryMediator()
        : base(Name)
    {
    }

    public override void OnRegister()
    {
    }

    public override void OnRemove()
    {
    }

    /// <summary>
    /// Only these ten notification names reach HandleNotification.
    /// </summary>
    public override IList<string> ListNotificationInterests()
    {
        List<string> IntList = new List<string>();
        IntList.Add(LotteryNotes.SHOW_LOTTERY);
        IntList.Add(LotteryNotes.HIDE_LOTTERY);
        IntList.Add(LotteryNotes.UPDATE_LOTTERY);
        IntList.Add(LotteryNotes.SHOW_GOLD_LOTTERY);

        IntList.Add(LotteryNotes.SHOW_LOTTERYGOODS);
        IntList.Add(LotteryNotes.HIDE_LOTTERYGOODS);
        IntList.Add(LotteryNotes.SHOW_SOULBOX);
        IntList.Add(LotteryNotes.HIDE_SOULBOX);

        IntList.Add(LotteryNotes.BUY_LOTTERY_GOODS_AGAIN);

        IntList.Add(LotteryNotes.CENTER_ON_CLICK_LOTTERY);

        return IntList;
    }

    public override void HandleNotification(INotification notification)
    {
        switch (notification.Name)
        {
            case LotteryNotes.SHOW_LOTTERY:
                if (_UI == null)
                {
                    // VIP level 9 or higher opens the soul variant of the panel prefab.
                    var panelPath = PlayerManager.me.playerVipLevel >= 9 ? "GUI_Lottery_Panel_Soul" : "GUI_Lottery_Panel";
                    var ui = Pool.Get(panelPath, Scene.Instance.uiLayer2D);
                    _UI = ui.GetComponent<LotteryPanel>();
                }
                break;
            case LotteryNotes.HIDE_LOTTERY:
                if (_UI != null)
                {
                    _UI.ToClosePanel();
                    // The main panel closes through its own ToClosePanel instead of being recycled
                    // here, and the task system is told to hide its box target.
                    SendNotification("TASK_HIDE_TARGET_PANEL",GotoCmd.Type.Box);
                }
                // The field is cleared in every case, so the next SHOW_LOTTERY builds a fresh
                // panel.
                _UI = null;
                break;
            case LotteryNotes.UPDATE_LOTTERY:
                if (_UI != null)
                {
                    _UI.UpdateLottery();
                }
                break;
            case LotteryNotes.SHOW_GOLD_LOTTERY:
                if (_UI != null)
                {
                    // Centres on the third entry of m_LotteryItemList and sets IsDrag.
                    _UI.m_UICenterOnChild.CenterOn(_UI.m_LotteryItemList[2].transform);
                    LotteryGoodsManager.Instance.IsDrag = true;
                }
                break;
            case LotteryNotes.CENTER_ON_CLICK_LOTTERY:
                if (_UI != null)
                {
                    // The body must be a Transform; any other body passes null to CenterOn.
                    _UI.m_UICenterOnChild.CenterOn(notification.Body as Transform);
                    LotteryGoodsManager.Instance.IsDrag = true;
                }
                break;
            case LotteryNotes.SHOW_LOTTERYGOODS:
                //抽奖物品详情
                if (_UILotteryGoods == null)
                {
                    var ui = Pool.Get("GUI_LotteryGoods_Panel", Scene.Instance.uiLayer2D);
                    _UILotteryGoods = ui.GetComponent<LotteryGoodsPanel>();

                }
                break;
            case LotteryNotes.HIDE_LOTTERYGOODS:
                if (_UILotteryGoods != null)
                {
                    Pool.Recycle(_UILotteryGoods.gameObject);
                }
                _UILotteryGoods = null;
                break;
            case LotteryNotes.SHOW_SOULBOX:
                if (_UISoulBox == null)
                {
                    var ui = Pool.Get("GUI_SoulBox_Panel", Scene.Instance.uiLayer2D);
                    _UISoulBox = ui.GetComponent<SoulBoxPanel>();

                }
                break;
            case LotteryNotes.HIDE_SOULBOX:
                if (_UISoulBox != null)
                {
                    Pool.Recycle(_UISoulBox.gameObject);
                }
                _UISoulBox = null;
                break;
            case LotteryNotes.BUY_LOTTERY_GOODS_AGAIN:
                if (_UILotteryGoods != null)
                {
                    Pool.Recycle(_UILotteryGoods.gameObject);
                }
                _UILotteryGoods = null;
                // The body must be a boxed int goods id.
                int goodsId = (int)notification.Body;
                SendNotification(LotteryNotes.BUY_LOTTERY_GOODS, goodsId);
                break;
            default:
                break;
        }
    }
}
