/*
 * Lists the ranked players held in PVPProxy.player_RankDown, one PVPPlayerRankInfoItem per entry.
 * _Init subscribes the close button and builds the list at once. UpdateRankPanel can be run again
 * to rebuild it, and while player_RankDown is null it leaves the phalanx untouched.
 */
using PureMVC.Interfaces;
using PureMVC.Patterns;
using NetProtocol;
using UnityEngine;

public class PVPRankPanel : Panel
{
    #region UI Elements
    public UIButton btnClose;

    public Phalanx phalanx;
    #endregion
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

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += OnClickBtnClose;
        UpdateRankPanel();
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= OnClickBtnClose;
    }

    private void OnClickBtnClose(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(PVPNote.HIDE_PVP_RANK_PANEL);
    }

    public void UpdateRankPanel()
    {
        if (proxy.player_RankDown != null)
        {
            int count = proxy.player_RankDown.rank_player_list.Length;
            // Reset for count entries; items are then filled in the order of rank_player_list.
            phalanx.Reset(count, 1, count);

            for (int i = 0; i < count; i++)
            {
                phalanx.items[i].GetComponent<PVPPlayerRankInfoItem>().UpdatePlayerRankInfo(proxy.player_RankDown.rank_player_list[i]);
            }
        }
    }
  
}
