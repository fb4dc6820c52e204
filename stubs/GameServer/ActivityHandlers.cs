// Stand-in for the game's server: activity battles (a fight started with 27002 and ended with
// 27003: a win counts one entry of today, costs the copy's strength and gives its rewards) and the
// new activities' rewards (35003: a reached tier not yet picked is given once).
using System.Collections.Generic;
using NetProtocol;

namespace GameServer
{
	public partial class Server
	{
		const byte REWARD_COIN = 1;
		const byte REWARD_ITEM = 3;

		void _RegistActivity()
		{
			_On<Copy_active_fight_startUp, Copy_active_fight_startDown[]>(27002, up =>
			{
				_account.activeFight = _account.activeCopyRows.Find(r => r.copyId == up.copy_id) ?? new ActiveCopyRow { copyId = up.copy_id };
				return _account.activeFight.rewards.ToArray();
			});
			_On<Copy_active_fight_overUp>(27003, up =>
			{
				ActiveCopyRow fight = _account.activeFight;
				_account.activeFight = null;
				if (fight == null || up.fight_result != 1) return;
				byte typeId = (byte)(fight.copyId / 1000 % 1000);
				Get_copy_active_dataDown copy = _account.activeCopies.Find(c => c.type_id == typeId);
				if (copy == null) _account.activeCopies.Add(copy = new Get_copy_active_dataDown { type_id = typeId });
				copy.times++;
				_account.strength.physicalStrength -= fight.vit;
				_account.player.playerPhysicalStrength = _account.strength.physicalStrength;
				var changed = new List<GoodsArray>();
				foreach (Copy_active_fight_startDown r in fight.rewards)
				{
					if (r.reward_type == REWARD_COIN) _GiveGoods(GOLD_ID, r.reward_num, changed);
					else if (r.reward_type == REWARD_ITEM) _GiveGoods(r.reward_id, r.reward_num, changed);
				}
				_Push(27001, new Update_copy_active_dataDown { type_id = copy.type_id, remain_time = copy.remain_time, times = copy.times });
				_Push(64016, _account.strength);
				_PushGoodsChange(changed);
			});
			_On<ClaimActivityRewardsUp, ClaimActivityRewardsDown>(35003, up =>
			{
				UpdateActivityDown activity = _account.activities.Find(a => a.id == up.id);
				ActivityRewardRow tier = _account.activityRewards.Find(r => r.id == up.id && r.progress == up.progress);
				if (activity == null || tier == null || activity.progress < up.progress || System.Array.IndexOf(activity.pickedRewards, up.progress) >= 0)
				{
					return new ClaimActivityRewardsDown { result = (ClaimActivityRewardsResult)1 };
				}
				activity.pickedRewards = new List<int>(activity.pickedRewards) { up.progress }.ToArray();
				var changed = new List<GoodsArray>();
				foreach (GoodsArray g in tier.items) _GiveGoods(g.goodsId, g.goodsNum, changed);
				_Push(35002, new[] { activity });
				_PushGoodsChange(changed);
				return new ClaimActivityRewardsDown { result = ClaimActivityRewardsResult.RESULT_SENT };
			});
		}
	}
}
