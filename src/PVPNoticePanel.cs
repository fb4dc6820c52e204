/*
 * Confirmation dialog for buying more challenges. When opened, it fills the prompt with the buy
 * cost, and its buttons send notifications either to hide it or to start the purchase.
 */
using UnityEngine;
using PureMVC.Patterns;

public class PVPNoticePanel : Panel
{
    public UIImageButton btnClose;
    public UIImageButton btnEnsure;
    public UILabel txtNotice;

    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnEnsure).onClick += _OnBtnEnsureClick;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
        Pool.GetComponent<UIEventListener>(btnEnsure).onClick -= _OnBtnEnsureClick;
    }

    protected override void _Opened()
    {
        base._Opened();
        // Uses the same text key and arguments as PVPProxy.SendEnsureRecharge, so both prompts
        // show the BUYNEEDDIAMOND cost.
        txtNotice.text = JZWLEngine.Managers.OTManager.Get("PVP_buy_challenge_time_notice", PVPProxy.BUYNEEDDIAMOND.ToString(), "5");
    }
    

    private void _OnBtnCloseClick(GameObject go)
    {
        Facade.Instance.SendNotification("HIDE_PVP_NOTICE_PANEL");
    }

    private void _OnBtnEnsureClick(GameObject go)
    {
        Facade.Instance.SendNotification("PVP_TIME_RECHARGE");
    }
}
