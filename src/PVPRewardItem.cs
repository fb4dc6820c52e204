/*
 * Shows the PVP rank rewards: the tier matching the player's own rank, and the item lists of the
 * first six tiers. Start runs the steps in a fixed order, because GetRewardInfo sets
 * useRewardIndex and UpdateMyRewardItem reads it. Reward data comes from
 * TPLManager.pvpRewardTplItems. Each item icon is looked up through ItemManager by rewardItemId
 * and passed with its count to a PVPRewardListInfo cell.
 */
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using JZWLEngine.Managers;
using JZWLEngine;
using UnityEngine;

public class PVPRewardItem : MonoBehaviour
{
    #region UI Elements

    public UILabel txtPVPRewardInfo1;

    public UILabel txtPVPRewardInfo2;

    public Phalanx myRewardList;

    public Phalanx[] AllRewardList;

    #endregion

    #region Const Area
    /// <summary>
    /// Number of tier rows filled by UpdateAllRewardList. pvpRewardTplItems and AllRewardList must
    /// each hold at least six entries, or the indexing throws.
    /// </summary>
    private const int MAX_REWARD_LIST_COUNT = 6;
    #endregion

    /// <summary>
    /// Index of the tier whose inclusive minRank to maxRank range contains the player's rank. It
    /// stays 0 when no tier matches, so the first tier is then shown.
    /// </summary>
    private int useRewardIndex;
    /// <summary>
    /// 通过继承INotifier的IProxy类进行数据交互
    /// obtain the proxy at proper time
    /// </summary>
    public PVPProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy;
        }
    }    

    void Awake()
    {

    }

    void Start()
    {
        GetRewardInfo();

        UpdateMyRewardItem();

        UpdateAllRewardList();
    }

    /// <summary>
    /// 获取自己的奖励排名信息   
    /// </summary>
    private void GetRewardInfo() 
    {
        // The first matching tier wins; for example, rank 7 selects a tier spanning 4 to 10.
        for (int i = 0; i < TPLManager.instance.pvpRewardTplItems.Length; i++)
        {
            if (proxy.pvp_player_down.pvp_rank >= TPLManager.instance.pvpRewardTplItems[i].minRank && proxy.pvp_player_down.pvp_rank <= TPLManager.instance.pvpRewardTplItems[i].maxRank)
            {
                useRewardIndex = i;
                break;
            }
        }
        string rankStr;
        // A tier spanning several ranks is shown as a range such as "4-10", while a single-rank
        // tier shows only "1".
        if (TPLManager.instance.pvpRewardTplItems[useRewardIndex].maxRank - TPLManager.instance.pvpRewardTplItems[useRewardIndex].minRank >= 1)
        {
            rankStr = TPLManager.instance.pvpRewardTplItems[useRewardIndex].minRank + "-" + TPLManager.instance.pvpRewardTplItems[useRewardIndex].maxRank;
        }
        else
        {
            rankStr = TPLManager.instance.pvpRewardTplItems[useRewardIndex].minRank.ToString();
        }
        txtPVPRewardInfo1.text = OTManager.Get("PVP_pvp_reward1", rankStr);
        txtPVPRewardInfo2.text = OTManager.Get("PVP_pvp_reward2");
    }

    public void UpdateMyRewardItem() 
    {
        int count = 0;
        count = TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo.Length;
        myRewardList.Reset(1, count, count);
        int goodsid;
        for (int i = 0; i < count; i++)
        {
            JZLog.Log(TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo[i].rewardItemId);
            goodsid = TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo[i].rewardItemId;
            myRewardList.items[i].GetComponent<PVPRewardListInfo>().UpdateRewardList(ItemManager.instance.GetGoodsEntity(goodsid).icon, TPLManager.instance.pvpRewardTplItems[useRewardIndex].rewardInfo[i].rewardItemCount.ToString());
        }     
    }

    public void UpdateAllRewardList() 
    {
        int count = 0;
        int goodsid;
        for (int i = 0; i < MAX_REWARD_LIST_COUNT; i++)
        {
            count = TPLManager.instance.pvpRewardTplItems[i].rewardInfo.Length;
            AllRewardList[i].Reset(1, count, count);
            for (int j = 0; j < count; j++)
            {
                goodsid = TPLManager.instance.pvpRewardTplItems[i].rewardInfo[j].rewardItemId;
                AllRewardList[i].items[j].GetComponent<PVPRewardListInfo>().UpdateRewardList(ItemManager.instance.GetGoodsEntity(goodsid).icon, TPLManager.instance.pvpRewardTplItems[i].rewardInfo[j].rewardItemCount.ToString());
            }
        }
    }
}
