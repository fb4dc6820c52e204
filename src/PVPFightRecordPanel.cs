/*
 * Shows the fight-record list. On init it hooks the close button and asks for record data by
 * notification. UpdatePVPFightRecordPanel then sizes the phalanx to the proxy's record array and
 * fills each item by index.
 */
using JZWLEngine.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class PVPFightRecordPanel : Panel
{
    public UIButton btnClose;
    public Phalanx phalanx;

    public PVPProxy proxy { get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; } }

    protected override void _Init()
    {
        JZLog.Log("初始化PVPFightRecordPanel");
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnBtnCloseClick;

        Facade.Instance.SendNotification("GET_PVP_RECORD_PANEL_INFO");
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnBtnCloseClick;
    }

    public void UpdatePVPFightRecordPanel()
    {
        int _num = proxy.get_Fight_RecordDown.Length;
        phalanx.Reset(_num, 1, _num);
        // Item i shows record i, so rows follow the proxy's newest-first sort.
        for (int i = 0; i < _num; i++)
        {
            phalanx.items[i].GetComponent<PVPFightRecordItem>().UpdatePVPFightRecordItem(i);

        }

    }

    void _OnBtnCloseClick(GameObject go)
    {
        Audio.PlayClickClose();
        Facade.Instance.SendNotification("HIDE_PVP_FIGHT_RECORD_PANEL");

    }
}
