/*
 * Sends activity list and reward-claim requests, and turns the claim reply into a hint. The reply
 * listener is added in OnRegister and removed in OnRemove.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;

public class NewActivityProxy : Proxy 
{
    public static new string NAME = "NewActivityProxy";

    public NewActivityProxy() : base(NAME) { }

    public override void OnRegister()
    {
        ProtocolManager.instance.AddProtocolListent<PtAction<NetProtocol.ClaimActivityRewardsDown>>((int)NetProtocol.PackageType.CLAIM_ACTIVITY_REWARDS, _OnClaimRewardsDown);
    }

    public override void OnRemove()
    {
        ProtocolManager.instance.RemoveProtocolListent<PtAction<NetProtocol.ClaimActivityRewardsDown>>((int)NetProtocol.PackageType.CLAIM_ACTIVITY_REWARDS, _OnClaimRewardsDown);
    }

    public void RequestNewActivityList()
    {
        // The list request carries no payload.
        ProtocolManager.instance.SendMessage((int)NetProtocol.PackageType.GET_ACTIVITY_LIST, null);
    }

    public void RequestClaimRewards(int id, int progress)
    {
        ProtocolManager.instance.SendMessage((int)NetProtocol.PackageType.CLAIM_ACTIVITY_REWARDS, 
            new NetProtocol.ClaimActivityRewardsUp()
        {
            id = id, 
            progress = progress
        });
    }

    /// <summary>
    /// On success the hint tells whether the rewards were sent or were already claimed. On failure
    /// the result is only logged and the player sees nothing.
    /// </summary>
    private void _OnClaimRewardsDown(int errCode, NetProtocol.ClaimActivityRewardsDown down)
    {
        if (errCode == ErrorCode.SUCCESS)
        {
            JZLog.Log("success to claimed rewards!");

            if (down.result == NetProtocol.ClaimActivityRewardsResult.RESULT_SENT)
            {
                Hint.Show(OTManager.Get("new_activity_rewards_have_been_sent"));
            }
            else
            {
                Hint.Show(OTManager.Get("new_activity_rewards_have_claimed"));
            }
        }
        else
            JZLog.Log("failed to claim rewards!");
    }
}
