/*
 * Sends lottery requests to the server and handles purchase replies. OnRegister listens for
 * message 23002. A reply with error code 0 plays a sound, stores the draw in
 * LotteryGoodsDownManager and sends SHOW_LOTTERYGOODS, so the mediator opens the result panel that
 * reads the stored draw. Nonzero error codes do nothing here.
 */
using JZWLEngine.Managers;

using NetProtocol;

using PureMVC.Patterns;
using JZWLEngine.Net.Protocol;

public class LotteryProxy : Proxy
{
    /// <summary>
    /// The new modifier hides the base Proxy's NAME member.
    /// </summary>
    public static new string NAME = "LotteryProxy";

    public LotteryProxy()
        : base(NAME)
    {
    }

    public override void OnRegister()
    {
        ProtocolManager.AddListener<PtAction<BuyLotteryGoodsResult>>(23002, _OnBuyComplete);
    }

    public override void OnRemove()
    {
        // Removing with the same id and handler as OnRegister detaches the listener.
        ProtocolManager.RemoveListener<PtAction<BuyLotteryGoodsResult>>(23002, _OnBuyComplete);
    }
    void _OnBuyComplete(int errCode, BuyLotteryGoodsResult down = null)
    {
        if (0 == errCode)
        {
            Audio.PlayClip("OpenReward");
            int goodsCount = down.Item.Length;
            // Stored before SHOW_LOTTERYGOODS so that the panel's later read sees this draw.
            LotteryGoodsDownManager.Instance.UpdateData(down);
            if (down.lotteryId == 10)
            {
                SendNotification(LotteryNotes.SHOW_LOTTERYGOODS, null);
            }
            else
            {
                SendNotification(LotteryNotes.SHOW_LOTTERYGOODS, null);

            }
        }

    }

    #region 发送协议信息
    public void GetLotteryData() //获取
    {
        // Requests lottery data with message 23001 and no payload.
        ProtocolManager.instance.SendMessage(23001, null);
    }

    public void BuyLotteryGoods(int GoodsId) //购买
    {
        // The reply to this purchase arrives through the 23002 listener.
        ProtocolManager.instance.SendMessage(23002, new LotteryUp { goodsId = GoodsId });
    }
    #endregion
}
