/*
 * Routes two lottery notifications to LotteryProxy. A data request passes straight through. A
 * purchase passes the notification body, a boxed int goods id, to BuyLotteryGoods.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;

public class LotteryCmd : SimpleCommand
{
    public static string NAME = "LotteryCmd";
    public override void Execute(INotification notification)
    {
        LotteryProxy lp = Facade.RetrieveProxy(LotteryProxy.NAME) as LotteryProxy;
        switch (notification.Name)
        {
            case LotteryNotes.GET_LOTTERY_DATA:
                //获取抽奖数据
                lp.GetLotteryData();
                break;
            case LotteryNotes.BUY_LOTTERY_GOODS:
                // The cast throws if the body is null or not an int.
                int goodsID = (int)notification.Body;
                lp.BuyLotteryGoods(goodsID);
                break;
            default:
                break;
        }
    }
}
