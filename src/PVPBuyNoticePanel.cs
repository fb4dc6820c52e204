/*
 * Shows the proxy's current notice text, then returns its own object to the pool after the given
 * number of seconds through Invoke.
 */
using PureMVC.Patterns;
using UnityEngine;

public class PVPBuyNoticePanel : Panel
{

    public UILabel txtNotice;

    public PVPProxy proxy { get{return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; } }

    public void ShowNotice(float time)
    {
        txtNotice.text = proxy.notice;

        Invoke("_DestorySelf", time);
    }

    void _DestorySelf()
    {
        JZLog.Log("删除自身");
        Pool.Recycle(gameObject);
    }
}
