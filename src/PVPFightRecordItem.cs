/*
 * Fills one row of the fight-record list from the proxy's record array at a given index and
 * handles the row's two buttons. The parent panel calls UpdatePVPFightRecordItem with each row's
 * index. The record id and index saved there are what the click handlers use later. Select asks
 * for that record's replay by notification, while share opens a pooled panel and leaves the index
 * in the proxy for the share methods to use.
 */
using JZWLEngine.Managers;
using PureMVC.Patterns;
using UnityEngine;

public class PVPFightRecordItem : MonoBehaviour
{
    public UISprite pngFightResult;

    public UISprite pngPlayerIcon;

    public UILabel txtPlayerName;

    public UILabel txtPlayerlevel;

    public UILabel txtPlayerFightTime;

    public UILabel txtPlayerRankChange;

    public UISprite pngPlayerRankChange;

    public UIButton btnSelectRecord;

    public UIButton btnShare;

    const string WIN = "Victory";
    const string LOSE = "Failed";
    const string RANK_DOWN = "Arrow_Down";
    const string RANK_UP = "Arrow_Up";
    private const  int SECONDOFDAY = 86400;
    private const  int SECONDOFHOUR = 3600;
    private const  int SECONDOFMINUTE = 60;

    /// <summary>
    /// Both are set only in UpdatePVPFightRecordItem; until it runs, the handlers send id 0 and
    /// index 0.
    /// </summary>
    private long _fightRecordId;
    private int _index;

    public PVPProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(PVPProxy.NAME) as PVPProxy; }
    }

    void Awake()
    {
        Pool.GetComponent<UIEventListener>(btnSelectRecord).onClick += _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnShare).onClick += _OnClickShare;

    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(btnSelectRecord).onClick -= _OnClickFightRecord;
        Pool.GetComponent<UIEventListener>(btnShare).onClick -= _OnClickShare;
    }

    void _OnClickShare(GameObject go)
    {
        Audio.PlayClickOk();
        Pool.Get("GUI_SeletcWorldOrGuildPanel", Scene.Instance.uiLayer2D).GetComponent<WorldOrGuildPanel>().GetFightId(_fightRecordId);
        // PVPProxy.ShareWorldPVPRecord and ShareGuildPVPRecord read proxy.index to pick which
        // record's name, level and icon to send.
        proxy.index = _index;

    }

    void _OnClickFightRecord(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("REQUEST_PVP_RECORD", _fightRecordId);
    }

    public void UpdatePVPFightRecordItem(int index)
    {
        _fightRecordId = proxy.get_Fight_RecordDown[index].fightRecordId;
        pngFightResult.spriteName = proxy.get_Fight_RecordDown[index].win_or_lose == 1 ? WIN : LOSE;
        pngPlayerIcon.spriteName = proxy.get_Fight_RecordDown[index].player_icon.ToString();
        txtPlayerName.text = proxy.get_Fight_RecordDown[index].player_name;
        txtPlayerlevel.text = proxy.get_Fight_RecordDown[index].player_level.ToString();
        _index = index;
        // A zero change hides both the number and the arrow; otherwise the arrow points up for a
        // win and down for a loss.
        if (proxy.get_Fight_RecordDown[index].rank_change == 0)
        {
            txtPlayerRankChange.gameObject.SetActive(false);
            pngPlayerRankChange.gameObject.SetActive(false);
        }
        else
        {
            txtPlayerRankChange.gameObject.SetActive(true);

            txtPlayerRankChange.text = proxy.get_Fight_RecordDown[index].rank_change.ToString();
            pngPlayerRankChange.gameObject.SetActive(true);
            pngPlayerRankChange.spriteName = proxy.get_Fight_RecordDown[index].win_or_lose==1?RANK_UP:RANK_DOWN;
        }

        // Negative intervals are clamped to 0, then the value is bucketed by the seconds
        // constants: 7200 gives 120 minutes and 2 hours but 0 days, so the hours text with "2" is
        // shown, and anything under 60 shows the first text.
        int day = (int)TimeManager.instance.GetTimeInterval(proxy.get_Fight_RecordDown[index].fight_time);
        day = day >= 0 ? day : 0;
        if ( day/ SECONDOFMINUTE <= 0)
        {
            txtPlayerFightTime.text =
                OTManager.Get("pvp_time1");
        }
        else if ( day/ SECONDOFHOUR <= 0)
        {
            txtPlayerFightTime.text =
                OTManager.Get("PVP_pvp_time2", (day / SECONDOFMINUTE).ToString());
        }
        else if ( day/ SECONDOFDAY <= 0)
        {
            txtPlayerFightTime.text =
                OTManager.Get("PVP_pvp_time3", (day / SECONDOFHOUR).ToString());
        }
        else
        {
            txtPlayerFightTime.text =
                OTManager.Get("PVP_pvp_time4", (day / SECONDOFDAY).ToString());
        }

    }

}
