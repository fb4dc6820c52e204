/*
 * PureMVC command run when a hero dies. In Normal, Elite and Activity dungeons, for a hero the
 * local player doesn't own that has an entry in the proxy's per-hero data, it spawns pooled coin
 * and goods reward drops at the hero's screen position under the dota UI. It then zeroes the
 * pending counts, so a repeated notification for the same hero spawns nothing more.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SomeOneDieCmd : SimpleCommand
{
    /// <summary>
    /// Grows with each coin drop made by this command object and is passed as shiftCount.
    /// </summary>
    int coinIndex;
    public override void Execute(INotification notification)
    {
        Hero d_hero = notification.Body as Hero;

        DotaProxy d_proxy = Facade.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        if (d_proxy.type == DotaType.Normal || d_proxy.type == DotaType.Elite || d_proxy.type == DotaType.Activity)
        {
            if (!d_hero.isRealMine)
            {
                if (d_proxy.heroDotaDynamicData.ContainsKey(d_hero.dynamicData.id))
                {
                    DotaMediator d_mediator = Facade.RetrieveMediator(DotaMediator.NAME) as DotaMediator;
                    if (d_proxy.heroDotaDynamicData[d_hero.dynamicData.id].dropCoin > 0)
                    {
                        // WorldToScreenPoint gives pixels from the bottom-left corner; subtracting
                        // half the screen size turns them into offsets from the centre, so on a
                        // 1920x1080 screen the point (1200, 300) becomes (240, -240).
                        Vector3 d_pos = Camera.main.WorldToScreenPoint(d_hero.BottomFXPosition);

                        d_pos.x-= UnityEngine.Screen.width/2;
                        d_pos.y-= UnityEngine.Screen.height / 2;

                        GameObject d_object = Pool.Get("GUI_DotaCoinReward", d_mediator.dotaUI.gameObject.transform, d_pos, Quaternion.identity);
                        ItemRewardDroper d_rewardDroper = d_object.GetComponent<ItemRewardDroper>();

                        coinIndex++;
                        d_rewardDroper.shiftCount = coinIndex;
                        d_rewardDroper.pickupedPos = d_mediator.dotaUI.coinPickupPos.localPosition;
                        d_rewardDroper.type = PickUpType.Gold;
                        // rewardCount is set after Drop(), and the proxy's dropCoin is zeroed
                        // right afterwards.
                        d_rewardDroper.Drop();
                        d_rewardDroper.rewardCount = d_proxy.heroDotaDynamicData[d_hero.dynamicData.id].dropCoin;
                        d_proxy.heroDotaDynamicData[d_hero.dynamicData.id].dropCoin = 0;
                    }
                    if (d_proxy.heroDotaDynamicData[d_hero.dynamicData.id].dropCount > 0)
                    {
                        Vector3 d_pos = Camera.main.WorldToScreenPoint(d_hero.BottomFXPosition);
                        d_pos.x-=UnityEngine.Screen.width/2;
                        d_pos.y-=UnityEngine.Screen.height/2;

                        // Only the goods path zeroes the depth; the coin path keeps the z value
                        // from WorldToScreenPoint.
                        d_pos.z = 0;

                        // Spawns one goods object per unit of dropCount, with shiftCount running
                        // 0, 1, 2 and so on.
                        for (int i = 0; i < d_proxy.heroDotaDynamicData[d_hero.dynamicData.id].dropCount; i++)
                        {
                            GameObject d_object = Pool.Get("GUI_DotaGoodReward", d_mediator.dotaUI.gameObject.transform, d_pos, Quaternion.identity);
                            ItemRewardDroper d_rewardDroper = d_object.GetComponent<ItemRewardDroper>();

                            d_rewardDroper.shiftCount = i;
                            d_rewardDroper.pickupedPos = d_mediator.dotaUI.itemPickupPos.localPosition;
                            d_rewardDroper.type = PickUpType.Goods;
                            // Every goods drop uses the same fixed icon size and sprite name.
                            d_rewardDroper.rewardIcon.SetDimensions(70, 56);
                            d_rewardDroper.rewardIcon.spriteName = "crusade_box_gold_closed";
                            d_rewardDroper.Drop();
                        }
                        // Reset only after the loop, so all drops are spawned from the original
                        // count.
                        d_proxy.heroDotaDynamicData[d_hero.dynamicData.id].dropCount = 0;
                    }
                }
            }
        }

    }
}
