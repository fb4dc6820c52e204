// Stand-in for the game's server: activity battles' rewards and costs, and the new activities'
// reward tiers (today's day, the activity copies' data and the activity list are in Account.cs).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Account
	{
		public List<ActiveCopyRow> activeCopyRows = new List<ActiveCopyRow>();
		public List<ActivityRewardRow> activityRewards = new List<ActivityRewardRow>();
		public ActiveCopyRow activeFight;		// the activity fight started and not yet over
	}

	public class ActiveCopyRow
	{
		public int copyId;
		public int vit;
		public List<Copy_active_fight_startDown> rewards = new List<Copy_active_fight_startDown>();
	}

	public class ActivityRewardRow
	{
		public int id;
		public int progress;
		public List<GoodsArray> items = new List<GoodsArray>();
	}
}
