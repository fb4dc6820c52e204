/*
 * Shows the player's PVP rank and diamond reward read from PVPProxy.rankData. It fills itself as
 * soon as it is initialized and returns to the pool when the mask is clicked.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class RankRewardPanel : Panel
{
    public UILabel num;//排名

    public UILabel diamond;//钻石数量

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(this.Mask).onClick += this._OnBtnCloseClick;
        // Fills the panel at once, so PVPProxy must be registered and its rankData set before this
        // panel is taken from the pool.
        this.UpdateRankReward();
    }

    private void _OnBtnCloseClick(GameObject go)
    {
        Pool.Recycle(this.gameObject);
    }

    /// <summary>
    /// 释放资源
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.Mask).onClick -= this._OnBtnCloseClick;
    }

    public void UpdateRankReward()
    {
        num.text = OTManager.Get("PVP_pvp_rank", proxy.rankData.pvp_rankTimes.ToString());
        // Prefixes the count with "x"; for example, a pvp_diamond of 50 shows as "x50".
        diamond.text = "x" + proxy.rankData.pvp_diamond;
    }

    /// <summary>
    /// 数据代理
    /// </summary>
    public PVPProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; }
    }
}
