/*
 * Shows one battle report row with the attacker, defender, result and plunder. When its watch
 * button is clicked, it posts GET_GUILD_FIGHT_VIDEO with the report's video timestamp as the key.
 */
using UnityEngine;
using NetProtocol;
using JZWLEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;

/// <summary>
/// 战斗战报
/// </summary>
public class GuildFightStatisticsItem : MonoBehaviour
{
    public UILabel offensiveName;
    public UILabel defendName;
    public UILabel result;
    public UILabel plunderRes;
    public UIButton watchBtn;
    private long _videoTimeStamp;
    // Use this for initialization
    void Start()
    {
        // Unsubscribed again in OnDestroy.
        Pool.GetComponent<UIEventListener>(watchBtn).onClick += _OnClickWatchBtn;
    }

    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(watchBtn).onClick -= _OnClickWatchBtn;
    }

    public void ItemData(Guild_fight_statistics data)
    {
        offensiveName.text = data.offensiveName.ToString();
        defendName.text = data.defendName.ToString();
        // A result of 1 counts as a win; any other value shows the lose text, and the plunder
        // amount gets the matching color tag.
        result.text = data.result == 1 ? OTManager.Get("win") : OTManager.Get("lose");
        string color = data.result == 1 ? "[72ff00]" : "[ff2c2c]";
        plunderRes.text = color + data.plunderRes.ToString();
        _videoTimeStamp = data.video_time_stamp;
    }

    void _OnClickWatchBtn(GameObject go)
    {
        Audio.PlayClickOk();
        Facade.Instance.SendNotification("GET_GUILD_FIGHT_VIDEO", _videoTimeStamp);
    }
}
