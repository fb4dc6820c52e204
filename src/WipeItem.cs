/*
 * Shows one wipe result row. It sets a numbered title, takes experience from the reward of type 2
 * and coin from type 1, and shows the other rewards as icons merged by item_id.
 */
using UnityEngine;
using System.Collections.Generic;
using JZWLEngine.Managers;

public class WipeItem : MonoBehaviour
{
    public UILabel txtTitle;
    public Phalanx phalanxItem;
    public UILabel txtExp;
    public UILabel txtCoin;
    public GameObject goNoRewardNotice;

    public void UpdateContent(List<NetProtocol.Wipe_reward> reward, int index)
    {
        txtTitle.text = OTManager.Get("copy_wipe_item_title", new string[] { index.ToString() });
        txtExp.text = OTManager.Get("copy_wipe_exp_str") + reward.Find(r => r.type == 2).count;
        txtCoin.text = OTManager.Get("copy_colon") + reward.Find(r => r.type == 1).count;

        // Everything except the experience and coin entries is kept for the icon row.
        List<NetProtocol.Wipe_reward> others = reward.FindAll(r => r.type != 2 && r.type != 1);
        List<NetProtocol.Wipe_reward> merged = new List<NetProtocol.Wipe_reward>();
        // Sums counts per item: [A×2, B×1, A×3] becomes [A×5, B×1]. The first entry of each item
        // is added to merged and then summed into directly, so the caller's list sees that entry's
        // count change.
        foreach (NetProtocol.Wipe_reward other in others)
        {
            NetProtocol.Wipe_reward same = merged.Find(item => item.item_id == other.item_id);
            if (same != null)
            {
                same.count += other.count;
            }
            else
            {
                merged.Add(other);
            }
        }

        // One row sized exactly to the merged list; the empty-list case is handled just below.
        phalanxItem.Reset(1, merged.Count, merged.Count);
        for (int i = 0; i < merged.Count; i++)
        {
            phalanxItem.Get<ImageIcon>(i).UpdateContent(merged[i].item_id, merged[i].count);
        }
        if (merged.Count == 0)
        {
            goNoRewardNotice.SetActive(true);
        }
    }
}
