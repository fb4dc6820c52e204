/*
 * Declares command 23002, which names BuyLotteryGoodsResult as its type. Alongside it are
 * LotteryUp and the item and hero element classes that the result's two arrays hold.
 */
using JZWLEngine.Net.Protocol;

namespace NetProtocol
{
	[CmdAttribute(23002, typeof(BuyLotteryGoodsResult), "购买抽奖物品", true)]
	public class BuyLotteryGoodsCmd : Command
	{
		public BuyLotteryGoodsCmd()
		{
		}
	}

	public class LotteryUp
	{
		public int goodsId;

		public byte isToturialLottery;
	}

	public class BuyLotteryGoodsResult
	{
		public int lotteryId;

		public lotteryItem[] Item;

		public lotteryHeroItem[] hero;
	}

	public class lotteryHeroItem
	{
		public int heroId;
	}

	public class lotteryItem
	{
		public int goodid;

		public short count;
	}
}
