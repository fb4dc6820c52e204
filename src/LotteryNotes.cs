/*
 * Notification names for the lottery module. GET_LOTTERY_DATA and BUY_LOTTERY_GOODS are bound to
 * LotteryCmd, and each of the other ten is handled by LotteryMediator.
 */
using UnityEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class LotteryNotes
{
    public const string SHOW_LOTTERY = "SHOW_LOTTERY";
    public const string HIDE_LOTTERY = "HIDE_LOTTERY";
    public const string UPDATE_LOTTERY = "UPDATE_LOTTERY";
    public const string SHOW_LOTTERYGOODS = "SHOW_LOTTERYGOODS";
    public const string HIDE_LOTTERYGOODS = "HIDE_LOTTERYGOODS";
    public const string SHOW_SOULBOX = "SHOW_SOULBOX";
    public const string HIDE_SOULBOX = "HIDE_SOULBOX";

    public const string GET_LOTTERY_DATA = "GET_LOTTERY_DATA";
    public const string BUY_LOTTERY_GOODS = "BUY_LOTTERY_GOODS";//抽奖

    /// <summary>
    /// Sent by the result panel's again button; the mediator turns it into BUY_LOTTERY_GOODS after
    /// recycling that panel.
    /// </summary>
    public const string BUY_LOTTERY_GOODS_AGAIN = "BUY_LOTTERY_GOODS_AGAIN";
    public const string SHOW_GOLD_LOTTERY = "SHOW_GOLD_LOTTERY";

    public const string CENTER_ON_CLICK_LOTTERY = "CENTER_ON_CLICK_LOTTERY";
}
