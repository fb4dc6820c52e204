/*
 * Asks the player to confirm paying diamonds for a name change, showing the cost in a localized
 * notice. On confirmation it sends MOTIFY_PLAYERNAME with the name stored in PlayerProxy and the
 * current icon, then hides both this panel and the name panel.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class PlayerMotifyNameChargePanel : Panel
{
    /// <summary>
    /// 修改玩家名称需要消耗的钻石
    /// </summary>
    private const int MOTIFYNAMENEEDDIAMONDCOUNT = 100;

    public UILabel txtChargeNotice;

    public UIButton btnOk;

    public UIButton btnClose;

    /// <summary>
    /// 数据代理
    /// </summary>
    public PlayerProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(PlayerProxy.NAME) as PlayerProxy; }
    }

    protected override void _Init()
    {
        // The cost constant is passed into the localized text as its argument, so the displayed
        // amount follows MOTIFYNAMENEEDDIAMONDCOUNT.
        txtChargeNotice.text = OTManager.Get("motify_name_need_diamond", MOTIFYNAMENEEDDIAMONDCOUNT.ToString());
        Pool.GetComponent<UIEventListener>(btnOk).onClick += _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
    }

    private void _OnClickBtnClose(GameObject go)
    {
        Facade.Instance.SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL);
    }

    private void _OnClickBtnOK(GameObject go)
    {
        // Type 1 marks a name change; PlayerProxy shows the name-success hint for replies of type
        // 1. The current icon is sent so that the icon stays as it is.
        Facade.Instance.SendNotification(PlayerNote.MOTIFY_PLAYERNAME, new Motify_Player_Info_Up() { name = proxy.playerInputNewName, type = 1,icon = PlayerManager.me.playerIcon });
        // Hides the charge panel first and then the name panel, so both close on a single confirm.
        Facade.Instance.SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERNAME_CHARGE_PANEL);
        Facade.Instance.SendNotification(PlayerNote.HIDE_MOTIFY_PLAYERNAME_PANEL);
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOk).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
    }
}
