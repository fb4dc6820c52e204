/*
 * Monthly sign-in calendar. It shows the signed-day count and the month, then sizes the PhalanxBox
 * to the number of daily templates. Each slot receives its template plus get_times and works out
 * its own state. The two buttons send notifications that SignMediator turns into closing this
 * panel or opening the reward rules panel.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetProtocol;

public class SignInPanel : Panel
{
    /// <summary>
    /// Days per row, used to size the grid.
    /// </summary>
    private const int MAXCULUMN = 5;

    public PhalanxBox phalanx;
    public UILabel txtSignTimeCount;
    public UILabel txtCurrentMounth;
    public UIButton btnSignRewardInfo;


    public UIButton btnClose;
   
    public SignInProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(SignInProxy.NAME) as SignInProxy;
        }
    }


    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnSignRewardInfo).onClick += _OnClickSignRewardInfo;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickCloseBtn;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnSignRewardInfo).onClick -= _OnClickSignRewardInfo;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickCloseBtn;
    }

    protected override void _Opened()
    {
        base._Opened();
    }

    /// <summary>
    /// push show all panel
    /// </summary>
    /// <param name="go"></param>
    private void _OnClickCloseBtn(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification(SignInNotes.HIDE_SIGNIN_PANEL);
    }

    private void _OnClickSignRewardInfo(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification(SignInNotes.SHOW_SIGNINREWARD_PANEL);
    }


    public void UpdateSignInPanel()
    {
        txtSignTimeCount.text = proxy.dailySignData.get_times.ToString();
        txtCurrentMounth.text = proxy.dailySignData.month.ToString();
        int dayTotalCount = proxy.dailySignData.daily_sign_tpl_list.Length;
        // The first argument is ceil(days / 5). The second is MAXCULUMN once there are at least
        // five days, otherwise 0. The third is the day count, so 28 days gives (6, 5, 28).
        phalanx.Reset(Mathf.CeilToInt(dayTotalCount / 5f), (dayTotalCount >= MAXCULUMN) ? MAXCULUMN : 0, dayTotalCount);
        for (int index = 0; index < dayTotalCount; index++)
        {
            // Slots are filled in list order, so slot i shows template i; this needs the box to
            // hold at least dayTotalCount items after Reset.
            phalanx.items[index].GetComponent<SignInRewardItem>().UpdateSignInRewardItem(proxy.dailySignData.daily_sign_tpl_list[index], proxy.dailySignData.get_times);
        }
    }
}
