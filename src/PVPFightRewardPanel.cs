/*
 * Result panel shown after a battle: OK and close both exit, while replay asks for a rerun. Each
 * path returns this panel to the pool before sending a DOTA_OPERATION notification, whose type
 * string selects exit or replay. Click handlers are hooked in _Init and removed in _Dispose.
 */
using PureMVC.Patterns;
using UnityEngine;

public class PVPFightRewardPanel : Panel
{
    public UIButton btnOK;
    public UIButton btnReplay;
    public UIImageButton btnClose;
    public UILabel txtGold;
    public UILabel txtRound;
    public AudioSource audio;

    public PVPProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; }
    }


    protected override void _Init()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnReplay).onClick += _OnClickBtnReplay;
        Pool.GetComponent<UIEventListener>(btnClose).onClick += _OnClickBtnClose;
    }
    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
        Pool.GetComponent<UIEventListener>(btnReplay).onClick -= _OnClickBtnReplay;
        Pool.GetComponent<UIEventListener>(btnClose).onClick -= _OnClickBtnClose;
    }

    void _OnClickBtnReplay(GameObject go)
    {
        Pool.Recycle(gameObject);
        Facade.Instance.SendNotification("DOTA_OPERATION", null, "DOTA_REPLAY");
    }

    void _OnClickBtnOK(GameObject go)
    {
        _Exit();
    }

    void _playAudio(bool isWin)
    {
        if (isWin)
        {
            AudioClip clip = Resourcer.GetAudio("FightVictory");
        }

    }

    public void SetResult()
    {
    }

    void _OnClickBtnClose(GameObject go)
    {
        _Exit();
    }

    /// <summary>
    /// Shared by OK and close, so both leave the battle the same way; the panel goes back to the
    /// pool before the exit notification is sent.
    /// </summary>
    void _Exit()
    {
        Pool.Recycle(gameObject);
        Facade.Instance.SendNotification("DOTA_OPERATION", null, "DOTA_EXIT");
    }
}
