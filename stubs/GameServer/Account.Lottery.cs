// Stand-in for the game's server: the account's lottery state.
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public int lotteryFreeCount;			// free gold draws left today
		public int lotteryGoldFreeAt;			// when the next free gold draw comes (unix seconds)
		public int lotteryDiamondFreeAt;		// when the next free diamond draw comes
		public int lotteryWeeklyHero;
		public int[] lotteryDailyHeroes = new int[0];
		// What each lottery gives, drawn in turn: the pool's next entries make each draw.
		public List<LotteryPool> lotteryPools = new List<LotteryPool>();
	}

	public class LotteryPool
	{
		public int lotteryId;
		public int next;
		public List<lotteryItem> items = new List<lotteryItem>();
	}
}
