/*
 * Sets one reward cell's icon sprite and count label from the strings PVPRewardItem supplies.
 */
using UnityEngine;
/// <summary>
/// 排行奖励
/// </summary>
public class PVPRewardListInfo : MonoBehaviour
{
    

    public UISprite pngReward;

    public UILabel txtReawrdcount;

    public void UpdateRewardList(string rewardIcon, string count) 
    {
        pngReward.spriteName = rewardIcon;
        txtReawrdcount.text = count;
    }
}
