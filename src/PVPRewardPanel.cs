/*
 * Shows the PVP reward panel, whose close button plays the close sound and sends
 * HIDE_PVP_REWARD_PANEL. The panel does not recycle itself; whichever listener handles that
 * notification closes it.
 */
using UnityEngine;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class PVPRewardPanel : Panel
{
    public UIButton btnClose;

    /// <summary>
    /// 释放资源
    /// </summary>
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick -= this._OnBtnCloseClick;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(this.btnClose).onClick += this._OnBtnCloseClick;
    }

    private void _OnBtnCloseClick(GameObject go)
    {
        Audio.PlayClickClose();
        // Closing goes through the facade rather than Pool.Recycle, so the object that tracks this
        // panel can clear its reference.
        Facade.Instance.SendNotification(PVPNote.HIDE_PVP_REWARD_PANEL);
    }

    public void UpdatePVPReward()
    {
        

    }

    /// <summary>
    /// 数据代理
    /// </summary>
    public PVPProxy proxy
    {
        // Looks the proxy up in the facade on every read, so it is null until a PVPProxy is
        // registered under PVPProxy.NAME.
        get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; }
    }
}
