/*
 * Shows an enemy guild's summary: UpdateContent writes each GuildEnemyGuildInfo field into its own
 * label, turning numbers into text with ToString. Clicking the Mask plays the close sound and
 * closes the panel; _Init attaches that handler after base setup and _Dispose detaches it after
 * base teardown.
 */
using UnityEngine;
using PureMVC.Patterns;

public class GuildEnemyGuildInfoPanel : Panel
{
    public UILabel guildIdLabel;
    public UILabel guildNameLabel;
    public UILabel guildOwnerNameLabel;
    public UILabel guildMemberNumLabel;
    public UILabel guildPowerLabel;
    public UILabel guildRankLabel;
    public UILabel guildRateLabel;

    /// <summary>
    /// info must not be null; numbers get no formatting, so a power of 12345 shows as "12345".
    /// </summary>
    public void UpdateContent(GuildEnemyGuildInfo info)
    {
        guildIdLabel.text = info.guildId.ToString();
        guildNameLabel.text = info.guildName;
        guildOwnerNameLabel.text = info.guildOwnerName;
        guildMemberNumLabel.text = info.guildMemberNum.ToString();
        guildPowerLabel.text = info.guildPower.ToString();
        guildRankLabel.text = info.guildRank.ToString();
        guildRateLabel.text = info.guildRate.ToString();
    }

    protected override void _Init()
    {
        base._Init();
        _AddButtonEvents();
    }

    protected override void _Dispose()
    {
        base._Dispose();
        _RemoveButtonEvents();
    }

    void _OnClickMask(GameObject go)
    {
        Audio.PlayClickClose();
        ToClosePanel();
    }

    void _AddButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick += _OnClickMask;
    }

    void _RemoveButtonEvents()
    {
        Pool.GetComponent<UIEventListener>(Mask).onClick -= _OnClickMask;
    }
}
